/*
 * Recovery action that makes an agent ready to attack again: it needs the agent to be at a safe
 * distance and targets the Player-tagged object. It completes only once the agent's CharacterStats
 * show full stamina and workDuration seconds have passed since it began.
 */
using UnityEngine;

public class GetStaminaAction : GoapAction
{
    private bool hasStamina = false;
    private GameObject thePlayer;
    private float startTime = 0;
    public float workDuration = 2;

    public GetStaminaAction()
    {
        addPrecondition("isAttackReady", false);
        addPrecondition("isSafeDistanceFromTarget", true);
        addEffect("isAttackReady", true);
    }

    public override void reset()
    {
        hasStamina = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return hasStamina;
    }

    public override bool requiresInRange()
    {
        return true;
    }

    public override float getRange()
    {
        return range;
    }

    /// <summary>
    /// Here being in range means being far enough away: a stationary agent always counts as in
    /// range, otherwise the distance must exceed range.
    /// </summary>
    public override bool CheckRange(float dist, bool stationary)
    {
        if (stationary)
            return true;
        else
            return (dist > range);
    }

    /// <summary>
    /// Points from the target to the agent, so movement for this action heads away from the player.
    /// </summary>
    public override Vector3 GetMovementDirection(GameObject agent)
    {
        // Default to the target
        Vector3 dir = agent.transform.position - target.transform.position;
        dir.y = 0f;

        return dir;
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
            startTime = Time.time;

        CharacterStats stats = agent.GetComponent<CharacterStats>();
        if (stats.stamina >= stats.maxStamina && Time.time - startTime > workDuration)
        {
            stats.stamina += 0.001f;
            hasStamina = true;
        }

        return true;
    }
}
