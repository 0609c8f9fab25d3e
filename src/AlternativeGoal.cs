/*
 * Base component for goals that can interrupt an agent: it exposes assignable callbacks, a
 * priority, and two detection tests that subclasses can use, a forward view cone and a surrounding
 * radius. Start looks up the GoapAgent and EnemyActor on the same object or a parent, and Alerted
 * relies on both being found. Alerted switches bRunUpdate off and OnActionsFinished switches it
 * back on, giving subclasses a flag to pause their own per-frame logic while the agent runs the
 * plan the alert forced.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class AlternativeGoal : MonoBehaviour, IEffects {
    private Action _OnSuccess = null;
    public Action OnSuccess { get { return _OnSuccess; } set { _OnSuccess = value; } }

    private Action _OnFailed = null;
    public Action OnFailed { get { return _OnFailed; } set { _OnFailed = value; } }

    private Action _OnSelected = null;
    public Action OnSelected { get { return _OnSelected; } set { _OnSelected = value; } }

    private Action _OnDeselected = null;
    public Action OnDeselected { get { return _OnDeselected; } set { _OnDeselected = value; } }

    private Action<float> _OnValue = null;
    public Action<float> OnValue { get { return _OnValue; } set { _OnValue = value; } }

    public int priority = 0;
    public GoapAgent agent;
    public EnemyActor actor;
    public abstract bool AddGoal(HashSet<KeyValuePair<String, object>> goal);
    public abstract bool AddWorldData(HashSet<KeyValuePair<String, object>> worldData);

    public float detectionRadius = 2f;

    public float FOVAngle = 60f;
    public float FOVDistance = 5f;

    protected bool bRunUpdate = true;

    protected virtual void Start()
    {
        agent = GetComponent<GoapAgent>();
        if (agent == null)
            agent = GetComponentInParent<GoapAgent>();

        actor = GetComponent<EnemyActor>();
        if (actor == null)
            actor = GetComponentInParent<EnemyActor>();
    }
    
    public virtual void OnActionsFinished()
    {
        bRunUpdate = true;
    }

    // What to do when this goal is alerted by something else
    public virtual void Alerted()
    {
        if (OnSelected != null)
            OnSelected.Invoke();
        bRunUpdate = false;
        // Cancelling sends the agent back to its idle state, where it plans again from the current
        // world state.
        agent.cancelCurrentGoal();

        actor.alerted = true;
    }

    // Default detection method
    // Perhaps have a factory that will enable yourself to have multiple of these depending on your FOV
    public bool IsInFOV(Transform target)
    {
        Vector3 directionBetween = target.position - transform.position;
        Vector3 forward = transform.forward;

        float angle = Vector3.Angle(forward, directionBetween);

        // The cone is split around forward, so FOVAngle 60 admits targets within 30 degrees either
        // side; Vector3.Angle measures in 3D, so a height difference also widens the angle.
        if (angle < (FOVAngle / 2) && directionBetween.magnitude <= FOVDistance)
            return true;

        return false;
    }

    public bool IsInDetectionRadius(Transform target)
    {
        return (Vector3.Distance(target.position, transform.position) <= detectionRadius);
    }

    public void OnDrawGizmosSelected()
    {
        // Draw the FOV
        Gizmos.color = Color.red;

        // The two rays mark the cone edges by rotating forward by half the angle each way about
        // the vertical axis.
        Gizmos.DrawRay(transform.position, Quaternion.Euler(0, -FOVAngle / 2, 0) * transform.forward * FOVDistance);
        Gizmos.DrawRay(transform.position, Quaternion.Euler(0, FOVAngle / 2, 0) * transform.forward * FOVDistance);

        // Draw detection
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }
}
