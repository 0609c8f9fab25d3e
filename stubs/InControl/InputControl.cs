// Replacement for the InControl input library: one control (button, trigger or axis). The host
// sets its value; its pressed state advances once a frame.
namespace InControl
{
    public class InputControl
    {
        /// <summary>Seconds a control is held before WasRepeated, then between repeats.</summary>
        const float FirstRepeatDelay = 0.8f;
        const float RepeatDelay = 0.1f;

        float pending;
        bool lastState;
        float heldTime;
        float nextRepeat;

        public float Value { get; private set; }
        public bool IsPressed { get; private set; }
        public bool WasPressed { get { return IsPressed && !lastState; } }
        public bool WasReleased { get { return !IsPressed && lastState; } }
        public bool WasRepeated { get; private set; }

        /// <summary>Host side: the value read from the next frame on.</summary>
        public void SetValue(float value)
        {
            pending = value;
        }

        internal void Update(float deltaTime)
        {
            Update(pending, 0, deltaTime);
        }

        /// <summary>Takes this frame's value; pressed past the threshold.</summary>
        internal void Update(float value, float threshold, float deltaTime)
        {
            Value = value;
            lastState = IsPressed;
            IsPressed = value > threshold;
            WasRepeated = false;
            if (!IsPressed) return;
            if (!lastState)
            {
                heldTime = 0;
                nextRepeat = FirstRepeatDelay;
                return;
            }
            heldTime += deltaTime;
            if (heldTime >= nextRepeat)
            {
                WasRepeated = true;
                nextRepeat += RepeatDelay;
            }
        }

        public static implicit operator bool(InputControl control) { return control.IsPressed; }
        public static implicit operator float(InputControl control) { return control.Value; }
    }
}
