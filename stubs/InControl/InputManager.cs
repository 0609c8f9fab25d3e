// Replacement for the InControl input library: the attached devices and the active one. The host
// attaches and detaches devices; controls advance at the start of every frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        static InputDevice activeDevice;

        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;
        public static event Action<InputDevice> OnActiveDeviceChanged;

        static InputManager()
        {
            Host.FrameStarted += Update;
        }

        /// <summary>The indexer throws when out of range.</summary>
        public static ReadOnlyCollection<InputDevice> Devices { get { return devices.AsReadOnly(); } }

        /// <summary>The device last used; InputDevice.Null when there is none.</summary>
        public static InputDevice ActiveDevice { get { return activeDevice ?? InputDevice.Null; } }

        public static void AttachDevice(InputDevice device)
        {
            devices.Add(device);
            device.active = true;
            if (OnDeviceAttached != null) OnDeviceAttached(device);
        }

        public static void DetachDevice(InputDevice device)
        {
            devices.Remove(device);
            device.active = false;
            if (activeDevice == device) activeDevice = null;
            if (OnDeviceDetached != null) OnDeviceDetached(device);
        }

        static void Update()
        {
            foreach (InputDevice device in devices) device.Update(Time.deltaTime);
            if (activeDevice != null && activeDevice.HasInput) return;
            InputDevice used = devices.Find(d => d.HasInput);
            if (used != null && used != activeDevice)
            {
                activeDevice = used;
                if (OnActiveDeviceChanged != null) OnActiveDeviceChanged(used);
            }
        }
    }
}
