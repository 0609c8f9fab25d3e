/*
 * Moves focus between Button neighbours from the active device's direction, which Button and
 * ButtonFocus read to fade and move. A null neighbour leaves the focus where it is.
 */
using UnityEngine;
using InControl;


namespace InterfaceMovement
{
	public class ButtonManager : MonoBehaviour
	{
		public Button focusedButton;

		TwoAxisInputControl filteredDirection;


		void Awake()
		{
			filteredDirection = new TwoAxisInputControl();
			// A direction counts as pressed only once the filtered axis passes 0.5, so light stick
			// drift does not move focus.
			filteredDirection.StateThreshold = 0.5f;
		}


		void Update()
		{
			var inputDevice = InputManager.ActiveDevice;

			filteredDirection.Filter( inputDevice.Direction, Time.deltaTime );

			if (filteredDirection.Left.WasRepeated)
			{
				Debug.Log("!!!");
			}

			if (filteredDirection.Up.WasPressed)
			{
				MoveFocusTo( focusedButton.up );
			}
			if (filteredDirection.Down.WasPressed)
			{
				MoveFocusTo( focusedButton.down );
			}
			if (filteredDirection.Left.WasPressed)
			{
				MoveFocusTo( focusedButton.left );
			}
			if (filteredDirection.Right.WasPressed)
			{
				MoveFocusTo( focusedButton.right );
			}
		}


		void MoveFocusTo( Button newFocusedButton )
		{
			if (newFocusedButton != null)
			{
				focusedButton = newFocusedButton;
			}
		}
	}
}
