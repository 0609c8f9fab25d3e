/*
 * Empty component: its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	void Start ()
	{
	}

	void Update ()
	{
	}
}
