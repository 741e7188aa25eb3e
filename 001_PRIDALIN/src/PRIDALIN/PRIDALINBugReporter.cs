/*
 * Lazily creates one hidden component that survives scene loads and holds the bug report screen's
 * visibility flag. ShowBugReporer and CloseBugReporter set the flag before raising their events,
 * so handlers already read the new value.
 */
using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// The bug report screen's state: BugReportListener opens it, its close hides it again; each
    /// raises its event (the ad manager hides the banner meanwhile).
    /// </summary>
    public class PRIDALINBugReporter : MonoBehaviour
    {
        private static PRIDALINBugReporter instance;
        public static PRIDALINBugReporter Instance
        {
            get
            {
                // Unity's null check also counts a destroyed component as null, so a fresh holder
                // is made if the old one was destroyed.
                if (instance == null)
                {
                    GameObject holder = new GameObject("PRIDALINBugReporter");
                    // Hidden from the hierarchy and inspector, so the holder doesn't show among
                    // scene objects.
                    holder.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<PRIDALINBugReporter>();
                }
                return instance;
            }
        }

        public delegate void OnPridalinBugReportedOpen();
        public delegate void OnPridalinBugReportedClosed();

        public event OnPridalinBugReportedOpen onPridalinBugReportedOpen;
        public event OnPridalinBugReportedClosed onPridalinBugReportedClosed;

        public bool isVisible = false;

        public void ShowBugReporer()
        {
            isVisible = true;
            Debug.Log("Bug reporter opened");
            // With no subscribers the event is null, so it is checked before being raised.
            if (onPridalinBugReportedOpen != null)
            {
                onPridalinBugReportedOpen();
            }
        }

        public void CloseBugReporter()
        {
            isVisible = false;
            Debug.Log("Bug reporter closed");
            if (onPridalinBugReportedClosed != null)
            {
                onPridalinBugReportedClosed();
            }
        }
    }
}
