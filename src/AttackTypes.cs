/// <summary>
/// Values of the animator's "AttackType" parameter, one per combat state.
/// </summary>
public enum AttackTypes
{
    Idle,
    NormalAttack,
    ChargingUp,
    ChargingLoop,
    Shield
}
