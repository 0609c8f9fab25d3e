/*
 * Escape action for a scared agent: during planning it picks the EscapeTrigger in the scene
 * nearest the agent as its target. Once in range it turns each frame and marks itself escaped
 * after pauseDuration seconds. reset clears both the done flag and the timer, so the pause
 * restarts on the next plan.
 */
using UnityEngine;

public class EscapeAction : GoapAction
{

    private bool escaped = false;
    public float pauseDuration = 2f;
    private float startTime = 0;


    private EscapeTrigger targetEscape;

    public EscapeAction()
    {
        addPrecondition("isScared", true);
        addEffect("escaped", true);
    }

    public override void reset()
    {
        escaped = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return escaped;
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
        return dist < range;
    }

    public override bool checkProceduralPrecondition(GameObject agent)
    {
        EscapeTrigger[] escape = (EscapeTrigger[])EscapeTrigger.FindObjectsOfType(typeof(EscapeTrigger));

        EscapeTrigger ret = null;
        float dist = 0;

        foreach (EscapeTrigger p in escape)
        {
            if (ret == null) // Take first valid object
            {
                ret = p;
                dist = (p.gameObject.transform.position - agent.transform.position).magnitude;
            }
            else
            {
                float d = (p.gameObject.transform.position - agent.transform.position).magnitude;
                // Only a strictly closer trigger replaces the current pick, so on equal distances
                // the one found earlier stays.
                if (d < dist) // if we find something closer, take that instead
                {
                    ret = p;
                    dist = d;
                }
            }
        }

        // Returning false here reports the action as unusable when the scene has no triggers.
        if (ret == null)
            return false;

        targetEscape = ret;
        target = targetEscape.gameObject;

        return (ret != null);
    }

    public override bool perform(GameObject agent)
    {
        // A startTime of 0 marks that the pause has not begun; the first perform call stamps the
        // current time.
        if (startTime == 0)
            startTime = Time.time;

        Vector3 dir = GetTargetDirection(this.targetEscape.gameObject);
        Movement.FaceMovementDirection(dir, this.gameObject, 15f);
        
        if (Time.time - startTime > pauseDuration)
            escaped = true;
        // Face the position we are looking for

        return true;
    }
}
