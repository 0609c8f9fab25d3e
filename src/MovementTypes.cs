/// <summary>
/// Values of the animator's "MoveType" parameter, one per movement state.
/// </summary>
public enum MovementTypes
{
    Idle,
    Continuous,
    Impulse
}
