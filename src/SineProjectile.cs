using UnityEngine;

public class SineProjectile : MonoBehaviour {

	public float MoveSpeed= 5f;
	
	Vector3 axis;
	Vector3 pos;
	public float frequency = 20f;
	public float magnitude = 0.5f;
	
	void Start () {
		pos = transform.position;
		axis = transform.right;  // may or may not be the axis you want
	}
	
	void Update () {
		// pos follows the straight path. The sine offset is added fresh each frame, so it never
		// accumulates.
		pos += transform.up * Time.deltaTime * MoveSpeed;
		transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
	}
}
