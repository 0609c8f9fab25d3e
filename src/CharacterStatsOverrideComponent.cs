/*
 * Wraps a CharacterStatsOverride as a component; it applies nothing itself.
 */
using UnityEngine;

[System.Serializable]
public class CharacterStatsOverrideComponent : MonoBehaviour 
{
    public CharacterStatsOverride statsOverride = new CharacterStatsOverride();
}
