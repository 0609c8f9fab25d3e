using UnityEngine;

public class ShipTilt : MonoBehaviour {
    private PlayerTestController ptc;
	public float turnAmount;

	// Use this for initialization
	public void Start () {
        ptc = GetComponent<PlayerTestController>();
	}
	
	// Update is called once per frame
	void Update () {
        if(ptc.inputDevice == null){
            return;
        }
		// Right input tilts clockwise (negative z) and left input counter-clockwise, at turnAmount
		// degrees per second.
		if(ptc.inputDevice.Direction.X > 0 ){
			transform.Rotate(0, 0, -turnAmount * Time.deltaTime, Space.Self);
		}
		else if (ptc.inputDevice.Direction.X < 0 ){
			transform.Rotate(0, 0, turnAmount * Time.deltaTime, Space.Self);
		}
		else if (ptc.inputDevice.Direction.X == 0){
			// Eases z back toward 0 the short way round, by 5*deltaTime of the gap each frame. At 90
			// fps that is about 5.6% per frame.
			float correctAngle = Mathf.LerpAngle(transform.eulerAngles.z, 0, 5*Time.deltaTime);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, correctAngle);
		}
	}
}
