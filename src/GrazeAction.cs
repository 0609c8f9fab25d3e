/*
 * Grazing action for a hungry agent: planning picks the nearest Vegetation whose bAvailable is set
 * and marks it with Selected. perform turns the agent each frame and, after pauseDuration seconds,
 * consumes that vegetation and finishes. targetVeggie is set only by the procedural check, so
 * perform depends on that check having succeeded for the same plan.
 */
using UnityEngine;

public class GrazeAction : GoapAction
{

    private bool consumed = false;
    public float pauseDuration = 2f;
    private float startTime = 0;
    public int actionId = 3;


    private Vegetation targetVeggie;

    public GrazeAction()
    {
        addPrecondition("isHungry", true);
        addEffect("eatVegetation", true);
    }

    public override void reset()
    {
        consumed = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return consumed;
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
        Vegetation[] veggies = (Vegetation[]) Vegetation.FindObjectsOfType(typeof(Vegetation));

        
        Vegetation ret = null;
        float dist = 0;

        foreach (Vegetation p in veggies)
        {
            // Unavailable vegetation is skipped before the nearest test, so an unavailable plant
            // never wins even if it is closest.
            if (!p.bAvailable)
                continue;

            if (ret == null) // Take first valid object
            {
                ret = p;
                dist = (p.gameObject.transform.position - agent.transform.position).magnitude;
            }
            else
            {
                float d = (p.gameObject.transform.position - agent.transform.position).magnitude;
                if (d < dist) // if we find something closer, take that instead
                {
                    ret = p;
                    dist = d;
                }
            }
        }

        if (ret == null)
            return false;

        targetVeggie = ret;
        target = targetVeggie.gameObject;
        // Selected is called as soon as a target is chosen, before the agent has moved or eaten.
        targetVeggie.Selected();

        return (ret != null);
    }

    public override bool perform(GameObject agent)
    {
        if (startTime == 0) 
            startTime = Time.time;

        Vector3 dir = GetTargetDirection(this.targetVeggie.gameObject);
        Movement.FaceMovementDirection(dir, this.gameObject, 15f);

        // Example: with pauseDuration 2, a first perform at time 10 consumes on the first call
        // after time 12.
        if (Time.time - startTime > pauseDuration)
        {
            targetVeggie.Consume();
            consumed = true;
        }
        // Face the position we are looking for

        return true;
    }
}
