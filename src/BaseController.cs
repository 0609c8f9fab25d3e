/*
 * Holds references to a character's Combat, Movement and CharacterStats components, with no logic.
 */
using UnityEngine;

public class BaseController : MonoBehaviour 
{
    public Combat   combat;
    public Movement movement;
    public CharacterStats stats;
}
