using UnityEngine;

//  Most important note, animation blender can play a lot of states at once!!!!
public class CombatIdle : State<Combat>
{
    private static readonly CombatIdle instance = new CombatIdle();

    static CombatIdle() { }

    private CombatIdle() { }

    public static CombatIdle Instance { get { return instance; } }

    /// <summary>
    /// Clears the animation override and finishes the action, so every return to idle ends the
    /// attack.
    /// </summary>
    public override bool Enter(Combat c)
    {
        c.ClearOverride();
        c.SetAnimationVariable("AttackType", (int)AttackTypes.Idle);
        c.CompleteAction();
        return true;
    }

    public override bool Execute(Combat c)
    {
        return true;
    }


    /// <summary>
    /// Leaving idle sets overriding, which the owner then treats as busy with an action.
    /// </summary>
    public override bool Exit(Combat c)
    {
        c.SetOverriding(true);

        return true;
    }
}
