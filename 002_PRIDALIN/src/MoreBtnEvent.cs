/*
 * On click, with input enabled, shows the start alert using the alertdata already stored on it.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Promotion;
    public class MoreBtnEvent : MonoBehaviour {

    void OnMouseUpAsButton ()
		{
            if (InputX.enabled)
			{
				PRIDALINStartAlert.Instance.Show(PRIDALINStartAlert.Instance.alertdata);
			}
		}

	}
