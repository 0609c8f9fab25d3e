// Replacement for the InControl input library: a gamepad. Direction follows the left stick; the
// host sets the right stick on RightStick itself.
using System.Linq;

namespace InControl
{
    public class InputDevice
    {
        /// <summary>A device with no controls bound; every control reads zero.</summary>
        internal static readonly InputDevice Null = new InputDevice("None");

        public string Name;
        public string Meta;
        public bool active;

        public InputControl Action1 = new InputControl();
        public InputControl Action2 = new InputControl();
        public InputControl Action3 = new InputControl();
        public InputControl Action4 = new InputControl();
        public InputControl LeftTrigger = new InputControl();
        public InputControl RightTrigger = new InputControl();
        public InputControl LeftStickX = new InputControl();
        public InputControl LeftStickY = new InputControl();
        public TwoAxisInputControl Direction = new TwoAxisInputControl();
        public TwoAxisInputControl RightStick = new TwoAxisInputControl();

        public InputDevice(string name)
        {
            Name = name;
            Meta = name;
        }

        InputControl[] Controls
        {
            get { return new[] { Action1, Action2, Action3, Action4, LeftTrigger, RightTrigger, LeftStickX, LeftStickY }; }
        }

        internal bool HasInput
        {
            get { return Controls.Any(c => c.Value != 0) || RightStick.Value != UnityEngine.Vector2.zero; }
        }

        internal void Update(float deltaTime)
        {
            foreach (InputControl control in Controls) control.Update(deltaTime);
            // Direction here follows the left stick axes alone, while InControl also takes the
            // D-pad into account.
            Direction.Update(LeftStickX.Value, LeftStickY.Value, deltaTime);
            RightStick.Update(deltaTime);
        }
    }
}
