using UnityEngine;
using System.Collections.Generic;

namespace PRIDALIN
{
    /// <summary>
    /// Button dispatch, called each frame: a press that is released over the same collider it went
    /// down on sends "Action_" + that object's name to the delegate. Input switched off through
    /// InputX sends nothing.
    /// </summary>
    public static class ButtonXExtension
    {
        static Dictionary<MonoBehaviour, Collider> pressedColliders = new Dictionary<MonoBehaviour, Collider>();

        public static void ProcessInput(MonoBehaviour eventDelegate, Camera camera)
        {
            if (!eventDelegate || !camera)
            {
                return;
            }
            if (InputX.GetMouseButtonDown(0))
            {
                pressedColliders[eventDelegate] = ColliderUnderPointer(camera);
            }
            if (InputX.GetMouseButtonUp(0))
            {
                Collider pressed;
                pressedColliders.TryGetValue(eventDelegate, out pressed);
                pressedColliders.Remove(eventDelegate);
                Collider released = ColliderUnderPointer(camera);
                if (released && released == pressed)
                {
                    eventDelegate.SendMessage("Action_" + released.name, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static Collider ColliderUnderPointer(Camera camera)
        {
            RaycastHit hit;
            if (Physics.Raycast(camera.ScreenPointToRay(InputX.mousePosition), out hit))
            {
                return hit.collider;
            }
            return null;
        }
    }
}
