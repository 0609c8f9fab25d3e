/*
 * Turns off vsync and caps the frame rate at 90 on wake.
 */
using UnityEngine;

[System.Serializable]
public class FrameRateLock : MonoBehaviour
{
	void Awake () 
	{
		QualitySettings.vSyncCount = 0;//VSyncOff
		Application.targetFrameRate = 90;//Cap FPS at 90

	}
	
	void Start () 
	{
	}
	

}
