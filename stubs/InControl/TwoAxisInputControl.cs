// Replacement for the InControl input library: a stick or direction pad with X and Y and a
// pressed state per direction.
using UnityEngine;

namespace InControl
{
    public class TwoAxisInputControl
    {
        public float StateThreshold;
        float pendingX;
        float pendingY;

        public float X { get; private set; }
        public float Y { get; private set; }
        public Vector2 Value { get { return new Vector2(X, Y); } }

        public InputControl Left { get; private set; }
        public InputControl Right { get; private set; }
        public InputControl Up { get; private set; }
        public InputControl Down { get; private set; }

        public TwoAxisInputControl()
        {
            Left = new InputControl();
            Right = new InputControl();
            Up = new InputControl();
            Down = new InputControl();
        }

        /// <summary>Host side: the axes read from the next frame on.</summary>
        public void SetValue(float x, float y)
        {
            pendingX = x;
            pendingY = y;
        }

        internal void Update(float deltaTime)
        {
            Update(pendingX, pendingY, deltaTime);
        }

        /// <summary>Takes the source's axes for this frame.</summary>
        public void Filter(TwoAxisInputControl source, float deltaTime)
        {
            Update(source.X, source.Y, deltaTime);
        }

        internal void Update(float x, float y, float deltaTime)
        {
            X = x;
            Y = y;
            Left.Update(-x, StateThreshold, deltaTime);
            Right.Update(x, StateThreshold, deltaTime);
            Up.Update(y, StateThreshold, deltaTime);
            Down.Update(-y, StateThreshold, deltaTime);
        }
    }
}
