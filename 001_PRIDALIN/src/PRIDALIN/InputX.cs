using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// UnityEngine.Input with an on/off switch. While enabled is false (the HUD, popups and screen
    /// animations switch it off) the buttons read as not pressed and no touches are reported; the
    /// pointer position and the keys still read through.
    /// </summary>
    public class InputX
    {
        static InputX instance;
        public static InputX Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InputX();
                }
                return instance;
            }
        }

        public static bool enabled = true;

        static readonly Touch[] noTouches = new Touch[0];

        /// <summary>
        /// Called once at start-up: input begins switched on.
        /// </summary>
        public void Init()
        {
            enabled = true;
        }

        public static Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        public static Touch[] touches
        {
            get { return enabled ? Input.touches : noTouches; }
        }

        public static bool GetMouseButton(int button)
        {
            return enabled && Input.GetMouseButton(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return enabled && Input.GetMouseButtonDown(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return enabled && Input.GetMouseButtonUp(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Input.GetKeyUp(key);
        }
    }
}
