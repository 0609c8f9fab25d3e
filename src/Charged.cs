/*
 * Adds no members, so it acts exactly as Severe, applying its stat override while active.
 */
using UnityEngine;

public class Charged : Severe 
{
  
}
