/*
 * Colors and rotates one player's object from its Device, and shows faint white while Device is
 * null.
 */
using UnityEngine;
using InControl;


namespace MultiplayerBasicExample
{
	public class Player : MonoBehaviour
	{
		public InputDevice Device { get; set; }


		Renderer cachedRenderer;


		void Start()
		{
			cachedRenderer = GetComponent<Renderer>();
		}


		void Update()
		{
			if (Device == null)
			{
				cachedRenderer.material.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f );
			}
			else
			{
				cachedRenderer.material.color = GetColorFromInput();

				// Full deflection turns 500 degrees per second; X turns about world down, Y about
				// world right.
				transform.Rotate( Vector3.down,  500.0f * Time.deltaTime * Device.Direction.X, Space.World );
				transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * Device.Direction.Y, Space.World );
			}
		}


		Color GetColorFromInput()
		{
			// Buttons are tested from Action1 to Action4, so the first pressed wins: Action2 and
			// Action4 together give red.
			if (Device.Action1)
			{
				return Color.green;
			}

			if (Device.Action2)
			{
				return Color.red;
			}

			if (Device.Action3)
			{
				return Color.blue;
			}

			if (Device.Action4)
			{
				return Color.yellow;
			}

			return Color.white;
		}
	}
}
