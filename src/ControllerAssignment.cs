/*
 * Logs device attach, detach and active-device changes, and keeps a static list of player devices
 * that every instance shares. DeviceDetached flags a device inactive without removing it, so
 * DeviceAttached can later put a returning device back into the same slot.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

public class ControllerAssignment : MonoBehaviour {

	public static List<InputDevice> playerDevices;

	public void Awake () {
		InputManager.OnDeviceAttached += inputDevice => Debug.Log("Attached: " + inputDevice.Name);
		InputManager.OnDeviceDetached += inputDevice => Debug.Log("Detached: " + inputDevice.Name);
		InputManager.OnActiveDeviceChanged += inputDevice => Debug.Log("Switched: " + inputDevice.Name);
	}

	void DeviceAttached( InputDevice device ) {
		Debug.Log ("Attached: " + device.Name );
		
		// check to see if the device was attached to a player already
		for ( int i = 0 ; i < playerDevices.Count ; i++ )
		{
			InputDevice d = playerDevices[i];
			
			// Name and Meta together identify the returning controller, and only inactive slots
			// qualify; break keeps one device from filling two slots.
			if ( !d.active && d.Name == device.Name && d.Meta == device.Meta )
			{
				playerDevices[i] = device;
				break;
			}
		}
	}
	
	void DeviceDetached( InputDevice device ) {
		Debug.Log ("Detached: " + device.Name );
		foreach ( InputDevice d in playerDevices )
		{
			if ( d == device )
			{
				d.active = false;
				break;
			}
		}
	}
}
