using UnityEngine;
using InControl;


namespace BasicExample
{
	public class BasicExample : MonoBehaviour
	{
		void Update()
		{
			// Get a reference to the currently active device. If there is none this will
			// return a default device with no controls bound, preventing null reference exceptions.
			var inputDevice = InputManager.ActiveDevice;

			// Rotate this object around the left stick or keyboard input axes,
			// which are bound to arrow keys / WASD by default.
			transform.Rotate( Vector3.down,  500.0f * Time.deltaTime * inputDevice.LeftStickX, Space.World );
			// Full stick deflection turns 500 degrees per second about each world axis.
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY, Space.World );

			// Get color based on whether Action1 or Action2 buttons, or both, are pressed.
			// These map to the z/space bar keys on the keyboard and the A/X buttons on
			// an Xbox 360 controller by default. You can bind anything you desire.
			var colorA = inputDevice.Action1.IsPressed ? Color.red   : Color.white;
			// The 0.5 lerp blends both colors equally. For example, Action1 alone gives (1, 0.5,
			// 0.5), and both buttons give (0.5, 0.5, 0).
			var colorB = inputDevice.Action2.IsPressed ? Color.green : Color.white;

			// Set the material's color.
			GetComponent<Renderer>().material.color = Color.Lerp( colorA, colorB, 0.5f );
		}
	}
}
