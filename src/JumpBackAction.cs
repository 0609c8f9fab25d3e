/*
 * Moves the agent away from the Player-tagged target until it is farther than range, jumping once
 * at the start if it begins too close, so the agent can reach a safe distance.
 */
using UnityEngine;

public class JumpBackAction : GoapAction
{
    private bool hasJumpedBack = false;
    private GameObject thePlayer;
    private StandardEnemy controller;
    private float startTime = 0;

    public JumpBackAction()
    {
        addPrecondition("isSafeDistanceFromTarget", false);
        addEffect("isSafeDistanceFromTarget", true);
    }

    public override void reset()
    {
        hasJumpedBack = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return hasJumpedBack;
    }

    public override bool requiresInRange()
    {
        return true;
    }

    public override float getRange()
    {
       return 0f;
    }

    public override Vector3 GetMovementDirection(GameObject agent)
    {
        Vector3 dir = agent.transform.position - target.transform.position;
        dir.y = 0f;

        return dir;
    }

    public override bool CheckRange(float dist, bool stationary)
    {
        // getRange is 0, so any positive distance passes this check.
        return dist > getRange();
    }

    public override bool checkProceduralPrecondition(GameObject agent)
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        target = thePlayer;

        return (thePlayer != null);
    }

    public override bool perform(GameObject agent)
    {
        if (this.controller == null)
            this.controller = this.GetComponent<StandardEnemy>();

        // Negating the flattened direction to the target points away from it; its length is the
        // current horizontal distance.
        Vector3 dir = GetTargetDirection(agent)*-1f;
        bool inRange = dir.magnitude > range;
        
        if (startTime == 0)
        {
            startTime = Time.time;
            if (!inRange)
                controller.Jump();
        }
            
        // Example: with range 3 and the player 2 units away, the agent keeps moving away on each
        // call and finishes on the first call at more than 3 units.
        if (!inRange)
            controller.Move(dir);
        else
            hasJumpedBack = true;

        return true;
    }
}
