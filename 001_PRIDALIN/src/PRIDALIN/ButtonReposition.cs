/*
 * Moves a UI object sideways to make up for the gap between the screen's aspect ratio and the
 * ideal ratio. It can also shrink the object on narrower screens.
 */
using UnityEngine;
namespace PRIDALIN
{
	[AddComponentMenu("PRIDALIN/UI/Button Reposition")]
	public class ButtonReposition : MonoBehaviour
	{
        public ButtonX.HorizontalAnchor horizontalAnchor = ButtonX.HorizontalAnchor.Center;
		public ButtonX.VerticalAnchor    verticalAnchor = ButtonX.VerticalAnchor.Center;
		public bool DoScaleAccToScreen = false;
		// Use this for initialization
		void Start ()
		{
			if (DoScaleAccToScreen)
			{
				float XYratio = UI.aspectRatio / UI.idealAspectRatio;
				// The object only ever shrinks: with an aspect of 1.5 against an ideal of 1.78,
				// the scale becomes about 0.84 times its old value.
				if (XYratio < 1f)
				{
					this.transform.localScale *= XYratio;
				}
			}
			this.transform.position = GetScreenRepositionVector(this.transform.position, this.horizontalAnchor);
		}
		public static Vector3 GetScreenRepositionVector (Vector3 position, ButtonX.HorizontalAnchor _horizontalAnchor)
		{
			// For example, an anchor with integer value 1, an ideal ratio of 1.78 and an actual
			// ratio of 1.5 give a shift of 5 × 1 × 0.28 = 1.4 units to the right.
			return position + (Vector3.right * 5 * (int)_horizontalAnchor * (UI.idealAspectRatio - UI.aspectRatio));
		}
	}
}
