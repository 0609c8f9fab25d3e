/// <summary>
/// The IEffects event an EffectBase listens for.
/// </summary>
public enum EffectActions
{
    Selected,
    Deselected,
    Success,
    Failed,
    Value
}
