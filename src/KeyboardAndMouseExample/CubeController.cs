/*
 * Only logs an error on start that custom profiles are deprecated.
 */
using UnityEngine;


namespace KeyboardAndMouseExample
{
	public class CubeController : MonoBehaviour
	{
		void Start()
		{
			Debug.LogError("Custom profiles are now deprecated. This example is left blank to prevent errors when importing new versions of InControl.");
		}
	}
}
