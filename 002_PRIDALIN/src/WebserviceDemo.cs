/*
 * Shows the More button only when the promotion singleton allows it, checking again whenever its
 * button textures finish loading.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class WebserviceDemo : MonoBehaviour
{


    public Renderer moreBtnRenderr;


    public GameObject MoreBtn;
    void Start()
    {
        // Without a promotion instance, scene 0 is loaded and nothing else is set up.
        if (!PRIDALINPromotion.Instance)
        {
            Application.LoadLevel(0);
            return;
        }
        PRIDALINPromotion.Instance.SetMoreBtnRenderer(moreBtnRenderr);
    }
    void OnEnable()
    {
        MoreBtn.SetActive(false);
        if (PRIDALINPromotion.Instance)
        {
            ShowMoreBtn();
            PRIDALINPromotion.Instance.onLoadedMoreButtonTextures += ShowMoreBtn;
        }
    }
    void OnDisable()
    {
        if (PRIDALINPromotion.Instance)
        {
            // Unsubscribing keeps the event from calling ShowMoreBtn on a disabled object.
            PRIDALINPromotion.Instance.onLoadedMoreButtonTextures -= ShowMoreBtn;
        }
    }
    void ShowMoreBtn()
    {
        if (PRIDALINPromotion.Instance.CanShowMoreBtn())
        {
            MoreBtn.SetActive(true);
        }
    }

}
