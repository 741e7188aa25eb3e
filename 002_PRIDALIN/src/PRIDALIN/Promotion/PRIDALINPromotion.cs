using System;
using UnityEngine;

namespace PRIDALIN.Promotion
{
    /// <summary>
    /// Cross-promotion service, kept across scenes. It hands promotion input to an alert's camera and
    /// back (the alert's buttons are read through that camera meanwhile), and puts the more-button
    /// texture (Resources "PRIDALINPromotion/MoreButton") on the more button once it is loaded.
    /// </summary>
    public class PRIDALINPromotion : PRIDALINSingleton<PRIDALINPromotion>
    {
        public static PRIDALINPromotion Instance;
        /// <summary>
        /// True while no promotion owns the input; an alert may only be shown then.
        /// </summary>
        public bool IsPromotionalInputDisabled = true;
        public event Action onLoadedMoreButtonTextures;

        Camera promotionCamera;
        Renderer moreBtnRenderer;
        Texture2D moreBtnTexture;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            moreBtnTexture = Resources.Load<Texture2D>("PRIDALINPromotion/MoreButton");
            if (moreBtnTexture == null)
                return;
            SetMoreBtnRenderer(moreBtnRenderer);
            if (onLoadedMoreButtonTextures != null)
                onLoadedMoreButtonTextures();
        }

        /// <summary>
        /// While an alert owns the input, a tap released on its Yes or No button (named by
        /// PRIDALINStartAlert.SetUp) through the alert's camera runs Action or Close.
        /// </summary>
        void Update()
        {
            if (IsPromotionalInputDisabled || !InputX.GetMouseButtonUp(0))
                return;
            RaycastHit hit;
            if (!Physics.Raycast(promotionCamera.ScreenPointToRay(InputX.mousePosition), out hit))
                return;
            if (hit.collider.name == "PRIDALINStartAlert_Yes_Btn")
                PRIDALINStartAlert.Instance.Action();
            else if (hit.collider.name == "PRIDALINStartAlert_No_Btn")
                PRIDALINStartAlert.Instance.Close();
        }

        public void EnablePromotionalInteraction(Camera cam)
        {
            promotionCamera = cam;
            IsPromotionalInputDisabled = false;
        }

        public void DisablePromotionInteraction()
        {
            promotionCamera = null;
            IsPromotionalInputDisabled = true;
        }

        public void SetMoreBtnRenderer(Renderer r)
        {
            moreBtnRenderer = r;
            if (moreBtnRenderer != null && moreBtnTexture != null)
                moreBtnRenderer.material.mainTexture = moreBtnTexture;
        }

        public bool CanShowMoreBtn()
        {
            return moreBtnTexture != null;
        }
    }
}
