/*
 * Extension methods on Transform that forward to the TouchDragManager singleton, so calling any of
 * them creates that manager if none exists yet.
 */
using UnityEngine;

namespace PRIDALIN
{
    public static class TouchDragExtensions
    {
        public static void AddDragListener(this Transform transform)
        {
            TouchDragManager.Instance.AddListener(transform);
        }
        public static void RemoveDragListener(this Transform transform)
        {
            TouchDragManager.Instance.RemoveListener(transform);
        }

         public static void AddToCurrentlyDraggingObject(this Transform transform)
        {
            TouchDragManager.Instance.AddToCurrentlyDraggingObject(transform);
        }   
    }

}
