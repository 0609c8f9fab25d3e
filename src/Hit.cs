/*
 * Singleton combat state for being hit: entering stamps knockBackTimeStamp and sets the animator's
 * hit variable, and each update returns to CombatIdle once GetKnockBackTime seconds of real time
 * have passed.
 */
using UnityEngine;

public class Hit : State<Combat>
{
    private static readonly Hit instance = new Hit();

    static Hit(){}
    private Hit(){}

    public static Hit Instance { get { return instance; } }

    public override bool Enter(Combat a)
    {
        a.knockBackTimeStamp = Time.realtimeSinceStartup;
        a.SetAnimationVariable("hit");
        return true;
    }
    public override bool Execute(Combat a)
    {
        try
        {
        }
        catch
        {
            Debug.LogWarning("COMBATSTATE_Hit: Attempt to Phase character failed");
        }
        // Real time is used here, so the knock-back length is not scaled by Time.timeScale.
        if (Time.realtimeSinceStartup - a.knockBackTimeStamp > a.GetKnockBackTime())
        {
            a.ChangeCombat(CombatIdle.Instance);
        }
        return true;
    }

    public override bool Exit(Combat a)
    {

        return true;
    }
}
