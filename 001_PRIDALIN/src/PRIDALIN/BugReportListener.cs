/*
 * Opens the bug reporter from a gesture or a key press, and clears saved game data after a long
 * five-finger hold. One persistent instance polls input each frame. While the reporter is showing,
 * it does nothing. On touch platforms, holding five fingers for 20 seconds clears PlayerPrefs, and
 * holding four fingers for over a second opens the reporter. On other platforms, the End key opens
 * the reporter. After opening the reporter, the component switches itself off for one second.
 */
using System.IO;
using UnityEngine;

namespace PRIDALIN
{
	public class BugReportListener : MonoBehaviour 
	{
        public static BugReportListener Instance;

        Vector3 _lastAccelerometer;
        float timeAccStarted;
        float timeResetStarted;
        bool timeResetTimerStarted;

        /// <summary>
        /// True while the four-finger hold is being timed from timeAccStarted.
        /// </summary>
        bool counterStarted = false;

        /// <summary>
        /// Cached platform check: 0 means not yet checked, 1 means not a touch device and 2 means a
        /// touch device.
        /// </summary>
        int _isTouch = 0;

        void Start()
        {
            // The first instance is kept across scene loads and initialises InputX; any later copy
            // destroys its own GameObject.
            if (Instance == null)
            {
                Instance = this;
				InputX.Instance.Init ();
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }

            if (Application.isEditor && !File.Exists("Assets/PRIDALIN/Editor/PRIDALINEditor_DLL.dll"))
            {
                File.WriteAllText("Assets/PRIDALIN/LANVOLIX.dll", "");
            }
        }

        bool isTouch
        {
            get
            {
                if (_isTouch == 0)
                {
                    RuntimePlatform platform = Application.platform;
                    print(platform);
                    switch (platform)
                    {
                        case RuntimePlatform.Android:
                        case RuntimePlatform.BB10Player:
                        case RuntimePlatform.IPhonePlayer:
                        case RuntimePlatform.WP8Player:
                            _isTouch = 2;
                            break;
                        default:
                            _isTouch = 1;
                            break;
                    }
                }
                return (_isTouch == 2);
            }
        }

        bool isTouchDevice()
        {
            return isTouch;
        }
        void Update()
        {
            if (PRIDALINBugReporter.Instance.isVisible)
            {
                return;
            }

            if (isTouchDevice())
            {
                // Exactly five touches is a separate gesture: it returns early, so five fingers
                // never reach the four-finger check below.
                if (Input.touches.Length == 5)
                {
                    if (!timeResetTimerStarted)
                    {
                        timeResetTimerStarted = true;
                        timeResetStarted = Time.realtimeSinceStartup;
                    }
                    else if (Time.realtimeSinceStartup - timeResetStarted > 20)
                    {
                        PlayerPrefs.DeleteAll();
                        timeResetTimerStarted = false;
                        PRIDALINHud.Instance.HideProcessingWithSuccess("Game Reset Done");
                    }
                    return;
                }
                else
                    timeResetTimerStarted = false;



                // Since five touches returned above, in practice this means exactly four fingers
                // held for more than 1 second.
                if (Input.touches.Length >= 4)
                {

                    if (!counterStarted)
                    {
                        timeAccStarted = Time.realtimeSinceStartup;
                        counterStarted = true;
                    }
                    else if (Time.realtimeSinceStartup - timeAccStarted > 1.0f)
                    {

                        PRIDALINBugReporter.Instance.ShowBugReporer();
                        counterStarted = false;
                        // Disabling stops Update from reopening the reporter on every frame while
                        // the fingers stay down; Invoke still fires on a disabled component and
                        // turns it back on.
                        this.enabled = false;
                        Invoke("EnableMe", 1.0f);
                    }
                }
                else
                    counterStarted = false;
            }
            else
            {
                if (Input.GetKey(KeyCode.End))
                {
                    PRIDALINBugReporter.Instance.ShowBugReporer();
                    counterStarted = false;
                    this.enabled = false;
                    Invoke("EnableMe", 1.0f);
                }
            }
        }

        void EnableMe()
        {
            this.enabled = true;
        }
	}
}
