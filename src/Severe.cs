/*
 * Adds its own stat override while the component is active and removes that same instance in
 * OnDisable.
 */
using UnityEngine;

public class Severe : BaseStatusEffect 
{
    public CharacterStatsOverride statsOverride = new CharacterStatsOverride();
	// Use this for initialization
	void Start () 
    {
        stats.AddOverride(statsOverride);
	}

    protected override void OnDisable()
    {
        stats.RemoveOverride(statsOverride);
        base.OnDisable();
    }
}
