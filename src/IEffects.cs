/// <summary>
/// Events that an action, box or goal raises for EffectsController to turn into effects.
/// </summary>
public interface IEffects
{
    System.Action OnSuccess { get; set; }
    System.Action OnFailed { get; set; }
    System.Action OnSelected { get; set; }
    System.Action OnDeselected { get; set; }
    System.Action<float> OnValue { get; set; }
}
