// Small working replacement for the EasyTouch plug-in (HedgehogTeam.EasyTouch): only the swipe events
// that the game listens to, detected from the pointer each frame.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 startPosition;
        public Vector2 position;
    }

    /// <summary>
    /// Placed in the scene as a script. A press notes the start; held and moved past a few pixels it
    /// raises On_Swipe every frame; the release after a swipe raises On_SwipeEnd.
    /// </summary>
    public class EasyTouch : MonoBehaviour
    {
        public static event Action<Gesture> On_Swipe;
        public static event Action<Gesture> On_SwipeEnd;
        const float swipeDistance = 10; // pixels
        bool pressed;
        bool swiping;
        Gesture gesture = new Gesture();

        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                gesture.position = Input.mousePosition;
                if (!pressed)
                {
                    pressed = true;
                    gesture.startPosition = gesture.position;
                }
                else if (swiping || (gesture.position - gesture.startPosition).magnitude > swipeDistance)
                {
                    swiping = true;
                    On_Swipe?.Invoke(gesture);
                }
            }
            else if (pressed)
            {
                pressed = false;
                if (swiping)
                {
                    swiping = false;
                    On_SwipeEnd?.Invoke(gesture);
                }
            }
        }
    }
}
