/// <summary>
/// An enemy's actor; alerted is set once one of its goals has been alerted.
/// </summary>
public abstract class EnemyActor : GoapActor
{
    public bool alerted;
}
