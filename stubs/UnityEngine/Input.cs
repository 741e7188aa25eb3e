// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Input (mouse, keys, touches)
// as fed by EngineHost; Down/Up flags hold for the one frame that latched them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        // What the host set since the last frame, and what the current frame latched from it.
        internal static bool mouseHeld, pendingMouseDown, pendingMouseUp, mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), pendingKeysDown = new HashSet<KeyCode>(),
            pendingKeysUp = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];
        static Vector3 mouse;

        internal static void Latch()
        {
            mouseDown = pendingMouseDown; mouseUp = pendingMouseUp;
            pendingMouseDown = pendingMouseUp = false;
            keysDown.Clear(); keysDown.UnionWith(pendingKeysDown); pendingKeysDown.Clear();
            keysUp.Clear(); keysUp.UnionWith(pendingKeysUp); pendingKeysUp.Clear();
        }

        internal static void Clear()
        {
            mouseHeld = pendingMouseDown = pendingMouseUp = mouseDown = mouseUp = false;
            keysHeld.Clear(); pendingKeysDown.Clear(); pendingKeysUp.Clear(); keysDown.Clear(); keysUp.Clear();
            touchList = new Touch[0];
            mouse = Vector3.zero;
        }

        /// <summary>Pixels from the bottom left of the screen, z = 0.</summary>
        public static Vector3 mousePosition { get { return mouse; } internal set { mouse = new Vector3(value.x, value.y, 0); } }
        /// <summary>
        /// Only button 0 is tracked in this stub, so buttons 1 and 2 always give false here, unlike
        /// Unity, which reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
