/*
 * Relays animation events to the parent Combat's current action, turning its action box on and
 * off; the action is cached on enable so the disable reaches the same one.
 */
using UnityEngine;

public class AnimationEventForwarding : MonoBehaviour
{
    public Combat combat;

    AttackBaseConfig action;
    void Start()
    {
        combat = GetComponentInParent<Combat>();
    }

    public void EnableActionBox()
    {
        action = combat.performingAction;
        action.EnableActionBox(true);

    }

    public void DisableActionBox()
    {
        action.EnableActionBox(false);
        action = null;
    }
}
