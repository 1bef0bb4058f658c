// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): touch start/up events, raised by the stand-in player's `tap`.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>Screen position of the touch, in pixels.</summary>
        public Vector2 position;
    }

    public class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event TouchUpHandler On_TouchUp;

        internal static void RaiseTouchStart(Vector2 screenPos) => On_TouchStart?.Invoke(new Gesture { position = screenPos });

        internal static void RaiseTouchUp(Vector2 screenPos) => On_TouchUp?.Invoke(new Gesture { position = screenPos });
    }
}
