/*
 * Shows a promotional alert built from an AlertData: a title, a message and yes/no buttons whose
 * texts and colors come from the data. Show stores the data, calls SetUp to fill texts and colors
 * and, when promotional input is disabled, turns on the alert, its camera's input and the splash
 * collider, then slides the panel down. Close and Action slide it back up, turn ads back on and
 * deactivate it; Action also opens alertdata.url. CanInteract blocks both while either slide runs.
 * SetText and the hex helpers wrap a TextMesh to a width and turn '#RRGGBB' into a Color.
 */
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using System;
using System.Collections;
using UnityEngine;

namespace PRIDALIN.Promotion
{
    public class PRIDALINStartAlert : PRIDALINSingleton<PRIDALINStartAlert>
    {
        public bool DataLoaded;
        public PRIDALINPromotionElement AssignedElement;
        public TextMesh Title;
        public TextMesh Message;
        public TextMesh No;
        public TextMesh Yes;
        public Renderer TitleRenderer;
        public Renderer ButtonRenderer;
        public Renderer MainBGRenderer;
        public float MaxMessageSize;
        public Transform CommonParent;
        public Camera ThisCamera;
        /// <summary>
        /// Set to the first instance that runs Awake; MoreBtnEvent reaches the alert through it.
        /// </summary>
        public static PRIDALINStartAlert Instance;
        public AlertData alertdata;
        /// <summary>
        /// False while AnimateToShow or AnimateToHide runs, so Close and Action do nothing
        /// mid-slide.
        /// </summary>
        bool CanInteract = true;
        bool isFirstTime = true;


        /// <summary>
        /// In the editor, fills missing references by finding children by fixed names; if a child
        /// is renamed, FindChild returns null and the chained call throws.
        /// </summary>
        void OnDrawGizmos()
        {
            if (ThisCamera == null)
                ThisCamera = transform.FindChild("Camera").GetComponent<Camera>();
            if (CommonParent == null)
                CommonParent = transform.FindChild("CommonParent");
            // The text and renderer fields are filled together, and only when Title is still
            // empty.
            if (Title == null)
            {
                Title = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Title_Text").GetComponent<TextMesh>();
                Message = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Message").GetComponent<TextMesh>();
                No = transform.FindChild("CommonParent").FindChild ("Btns").FindChild("PRIDALINStartAlert_No_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                Yes = transform.FindChild("CommonParent").FindChild ("Btns").FindChild("PRIDALINStartAlert_Yes_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                TitleRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_UpperPanel").GetComponent<Renderer>();
                ButtonRenderer = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").GetComponent<Renderer>();
                MainBGRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_BG").GetComponent<Renderer>();
            }
        }
        void Awake()
        {

            // A later copy removes only this component, not its GameObject, and Instance keeps
            // pointing at the first.
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(this);
            }

        }
        /// <summary>
        /// Hidden and kept across scene loads until Show is called; the splash screen manager, which
        /// stays active, switches its collider off one second after start.
        /// </summary>
        void Start()
		{
            gameObject.SetActive(false);
			DontDestroyOnLoad (gameObject);
            PRIDALINHandling.MakeChildOfPRIDALIN(transform);
            // Hosted on the splash manager because Unity does not run coroutines on an object that
            // was just deactivated above.
            SplashScreenManager.Instance.StartCoroutine(SwitchOffSplashCollider());
		}
        IEnumerator SwitchOffSplashCollider()
        {
            yield return new WaitForSeconds(1.0f);

            SplashScreenManager.Instance.ColliderMain.SetActive(false);
        }
        IEnumerator AnimateToShow()
        {
            CanInteract = false;
            // Starts 35 units above the resting y of 0 and holds there for half a second before
            // sliding.
            Vector3 StartPoint = new Vector3(0, 35, -1.651632f);
            CommonParent.localPosition = StartPoint;
            yield return new WaitForSeconds(.5f);

            float TimeStarted = Time.time;
            while (Time.time - TimeStarted < 1.0f)
            {
				// Each frame covers 20*deltaTime of the remaining gap, so at 60 fps about a third
				// of the gap closes per frame and the panel has settled well before the one-second
				// loop ends.
				CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, new Vector3 (0, 0, -1.651632f), Time.deltaTime * 20f);
                yield return new WaitForEndOfFrame();
            }
            CanInteract = true;

        }
        public void Close()
        {
            // Ignored mid-slide; otherwise it gives up promotional input, shows ads again and
            // slides the panel out.
            if (CanInteract)
            {
                PRIDALINPromotion.Instance.DisablePromotionInteraction();
                PRIDALINAdManager.ShowAds(true);
                StartCoroutine(AnimateToHide());
            }
        }
        public void Action()
        {
            if (CanInteract)
            {
                // Close runs while CanInteract is still true; its coroutine clears CanInteract at
                // once, but the URL still opens because the check here has already passed.
                Close();
                Debug.Log("Alert yes :" + alertdata.url);
                Application.OpenURL(alertdata.url);
            }
        }
        IEnumerator AnimateToHide()
        {
            CanInteract = false;


            // Timed with real time, so the loop ends after one real second whatever Time.timeScale
            // is.
            float TimeStarted = Time.realtimeSinceStartup;

            Vector3 StartPoint = new Vector3(0, 0, -1.651632f);
            Vector3 Target = new Vector3(0, 30, -1.651632f);

            CommonParent.localPosition = StartPoint;

            while (Time.realtimeSinceStartup - TimeStarted < 1.0f)
            {
				CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition,Target, Time.deltaTime * 20.0f);
                yield return new WaitForEndOfFrame();
            }
            CanInteract = true;
            // Stays hidden until the next Show, and the splash collider is turned off again.
            gameObject.SetActive(false);
            SplashScreenManager.Instance.ColliderMain.SetActive(false);
        }
        public void SetUp(AlertData alertData)
        {
            Title.text = alertdata.gameName;
            No.text =alertData.buttonNoText;
            Yes.text =alertData.buttonYesText;
            No.name = "PRIDALINStartAlert_No_Btn";
            Yes.name = "PRIDALINStartAlert_Yes_Btn";

            Debug.Log ("Alert message : " + alertdata.backGroundMessage);

            // A message that is null or shorter than four characters gets the default text, as
            // does any failure in Replace.
            if (alertData.backGroundMessage == null || alertData.backGroundMessage.Length < 4) {
                Message.text = "FREE for Limited Time!!\nDownload Now?";
            } else {
                try{
                    // Each period gets a line break after it, e.g. "Great game. Try it." becomes
                    // "Great game.\n Try it.\n".
                    Message.text = alertData.backGroundMessage.Replace(".",".\n");
                }
                catch{
                    Message.text = "FREE for Limited Time!!\nDownload Now?";
                }

            }
            try {
                Title.color = alertData.headerTextColor;
                Yes.color = No.color = alertData.buttonTextColor;

                // sharedMaterial changes the material asset itself, so every renderer using it
                // takes the new color.
                TitleRenderer.sharedMaterial.color = alertData.headerColor;
                ButtonRenderer.sharedMaterial.color = alertData.buttonColor;
                MainBGRenderer.sharedMaterial.color = alertData.backGroundColor;
                Message.color = alertData.backGroundTextColor;
            } catch (Exception e) {
                print (e.Message + "," + e.StackTrace);

                // If any color step throws, texts turn white, the header and button panels blue
                // and the background pale cyan.
                Yes.color = Title.color = No.color = Color.white;
                TitleRenderer.sharedMaterial.color = new Color (0f, 0f, 1f, 1f);
                ButtonRenderer.sharedMaterial.color = new Color (0f, 0f, 1f, 1f);
                MainBGRenderer.sharedMaterial.color = new Color (0.8627451f, 1f, 1f, 1f);
            }
        }

        public void Show(AlertData alertData)
        {

            try
            {
                
				alertdata = alertData;
                SetUp(alertData);
                // The alert opens only while promotional input is disabled; ads are hidden in
                // either case, and any exception turns them back on.
                if (PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
                {
                    PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
                    // Activated before AnimateToShow starts, since a coroutine cannot start on an
                    // inactive object.
                    gameObject.SetActive(true);
                    SplashScreenManager.Instance.ColliderMain.SetActive(true);
                    StartCoroutine(AnimateToShow());
                }
                PRIDALINAdManager.ShowAds(false);

            }
            catch (Exception e)
            {
                Debug.Log(e.Message + "," + e.StackTrace);
                PRIDALINAdManager.ShowAds(true);
            }
        }

        /// <summary>
        /// Word-wraps txtMesh to TextMaxLength world units: words are added one by one, the
        /// renderer width is measured after each, and a word that makes the text too wide is moved
        /// to a new line. E.g. "Play the best game" with only "Play the best" fitting ends as "Play
        /// the best \ngame", the space before the moved word staying at the line end.
        /// </summary>
        public void SetText(TextMesh txtMesh, float TextMaxLength)
        {
            String CurrentText = txtMesh.text;
            String[] Words = CurrentText.Split(' ');
            string FinalTextMessage = string.Empty;
            for (int i = 0; i < Words.Length; i++)
            {
                string Word = Words[i].Trim();
                if (i == 0)
                {
                    FinalTextMessage = Words[0];
                    CurrentText = FinalTextMessage;
                    txtMesh.text = CurrentText;

                }
                if (i > 0)
                {
                    FinalTextMessage = FinalTextMessage + " " + Word;
                    CurrentText = FinalTextMessage;
                    txtMesh.text = CurrentText;
                }
                float TextWidth = txtMesh.GetComponent<Renderer>().bounds.size.x;

                if (TextWidth > TextMaxLength)
                {
                    FinalTextMessage = FinalTextMessage.Substring(0, FinalTextMessage.Length - Word.Length);
                    FinalTextMessage += "\n" + Word;
                    CurrentText = FinalTextMessage;
                    txtMesh.text = CurrentText;
                }
            }
        }


        /// <summary>
        /// Drops the first character, uppercases, and reads two hex digits per channel with alpha
        /// kept at 1; "#000" is special-cased to black. E.g. "#ff8000" gives R 255/255 = 1, G
        /// 128/255 ≈ 0.502, B 0.
        /// </summary>
        Color HexToColor(string Hex)
        {
            Hex = Hex.Substring(1).ToUpper();

            if (Hex == "000") return new Color(0, 0, 0, 1);

            string R = Hex.Substring(0, 2);
            string G = Hex.Substring(2, 2);
            string B = Hex.Substring(4, 2);

            Color color = Color.white;
            color.r = HexToInt(R) / 255f;
            color.g = HexToInt(G) / 255f;
            color.b = HexToInt(B) / 255f;

            return color;
        }

        int HexToInt(string hex)
        {
            char HighDigit = hex[0];
            char LowDigit = hex[1];

            return (HexDigitToInt(HighDigit) * 16) + HexDigitToInt(LowDigit);
        }

        int HexDigitToInt(char hexChar)
        {
            if (char.IsDigit(hexChar))
                return int.Parse(hexChar.ToString());

            // Letters map by char code: 'A' (65) gives 65+10-65 = 10 and 'F' gives 15; HexToColor
            // uppercases first, so lowercase never reaches here.
            return (hexChar + 10 - 65);
        }


    }
}
