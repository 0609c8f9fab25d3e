/*
 * Attack config that toggles a plain ActionBox object instead of an AttackBox, and that box starts
 * inactive. Initialize is overridden to do nothing, so unlike the base it neither starts a combo
 * window nor fires OnSelected. PreProcessing never chains into another action.
 */
using UnityEngine;

public class GenericAction : AttackBaseConfig 
{
    public GameObject ActionBox;
    // Use this for initialization
    public GenericAction()
    {
    }    
    void Start () 
    {
        overrideAnim = "Normal";
        if (ActionBox != null)
            ActionBox.SetActive(false);
	}	    
    public override void Initialize()
    {        
        
    }    
    public override AttackBaseConfig PreProcessing (int _actionId)
    {
        return null;

    }
    public override State<Combat> GetActionType()
    {
        return NormalAttack.Instance;
    }
    public override void PostProcessing(AttackBaseConfig receivingAction){}
    public override void EnableActionBox (bool value)
    {
        ActionBox.SetActive (value);
    }
}
