/*
 * Melee attack that targets the Player-tagged object. It triggers Combat action 1 once on the
 * first perform call, then waits pauseDuration seconds before reporting itself done; it uses the
 * base range check, so the target must be closer than range.
 */
using UnityEngine;

public class MeleeAttackAction : GoapAction {

    private bool attacked = false;
    public float pauseDuration = 2f;
    private float startTime = 0;
    public int actionId = 1;

    private GameObject thePlayer;

    public MeleeAttackAction()
    {
        addPrecondition("isAttackReady", true);
        addEffect("attackPlayer", true);
    }

    public override void reset()
    {
        attacked = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return attacked;
    }

    public override bool requiresInRange()
    {
        return true;
    }

    public override float getRange()
    {
        return range;
    }

    public override bool checkProceduralPrecondition(GameObject agent)
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        target = thePlayer;

        return (thePlayer != null);
    }
    
    public override bool perform(GameObject agent)
    {
        // The attack is issued only while startTime is still 0, so later calls during the pause
        // just wait.
        if (startTime == 0)
        {
            // Temporary: not dynamic
            agent.GetComponent<Combat>().PerformAction(actionId);
            startTime = Time.time;
        }
        if (Time.time - startTime > pauseDuration)
            attacked = true;
        return true;
    }
}
