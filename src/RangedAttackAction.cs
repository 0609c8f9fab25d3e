/*
 * Ranged attack that targets the Player-tagged object and needs it within range. On the first
 * perform call it triggers the Combat action given by actionId and turns toward the target, then
 * finishes after pauseDuration seconds.
 */
using UnityEngine;

public class RangedAttackAction : GoapAction {

    private bool attacked = false;
    public float pauseDuration = 2f;
    private float startTime = 0;
    public int actionId = 3;
    public float minimumAttackDist = 3f;
    private GameObject thePlayer;
    
    public RangedAttackAction()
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

    public override bool CheckRange(float dist, bool stationary)
    {
        if (stationary)
            return dist < range;
        else
            return dist < range;
    }

    public override bool checkProceduralPrecondition(GameObject agent)
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        target = thePlayer;

        return (thePlayer != null);
    }

    public override bool perform(GameObject agent)
    {
        if (startTime == 0)
        {
            // Temporary: not dynamic
            agent.GetComponent<Combat>().PerformAction(actionId);
            startTime = Time.time;
            // Passing this object yields the flattened vector from the agent to the target, so the
            // turn points at the player; it happens only on the first call.
            Vector3 dir = GetTargetDirection(this.gameObject);
            Movement.FaceMovementDirection(dir, this.gameObject, 15f);
        }

        // The attack is not re-issued during the wait; only the elapsed time decides when the
        // action is done.
        if (Time.time - startTime > pauseDuration)
            attacked = true;
        // Face the position we are looking for

        return true;
    }
}
