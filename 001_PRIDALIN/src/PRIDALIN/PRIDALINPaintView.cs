/*
 * Paints strokes into a square render texture while the primary button is held. Each frame stamps
 * a brush texture at the pointer. While a stroke is held, it also stamps at fixed steps along the
 * line from the previous point, so fast movement leaves no gaps. The colour of each stamp comes
 * from colorMode, and drawing is wrapped in calls that make the render texture active and set a
 * pixel matrix. Start sizes the texture, turns the component off and clears it.
 */
using UnityEngine;

namespace PRIDALIN {
public class PRIDALINPaintView : MonoBehaviour {

    [HideInInspector]
    public RenderTexture PaintViewRenderTex;
    public Material PaintViewColor;

    void OnDrawGizmos(){
        hideFlags = HideFlags.HideInInspector;
    }

    private ColorMode _colorMode = ColorMode.NONE;
    public ColorMode colorMode {
        get {
            return _colorMode;
        }
        set {
            // Any mode change restarts the red-to-blue ramp from red going up and resets the
            // material to white.
            _colorMode = value;
            CounterOfColor = 0;
            DoAddition = true;
            PaintViewColor.color = Color.white;
        }
    }

    public enum ColorMode { NONE, RANDOM, REDTOBLUE, COLORGIVEN }

    private static Texture2D _ClearTexture;
    public static Texture2D ClearTexture {
        get {
            if (_ClearTexture == null) {
                // One transparent white pixel, so blitting it fills the whole target with
                // transparent white.
                _ClearTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                _ClearTexture.SetPixel(0, 0, new Color(1f, 1f, 1f, 0));
                _ClearTexture.Apply();
            }
            return _ClearTexture;
        }
    }

	[HideInInspector]
	public float BrushSizeInPixels = 0;
	public float _BrushSizeNormalizedToScreenHeight = 0.2f;
	float MinOfTextureToDraw = 2;

	int renderTexSize = 0;

	void Start() {
		// Stamp spacing in pixels along a stroke replaces the initial value of 2.
		MinOfTextureToDraw = 0.5f;
		// At a screen height of 1080 the default 0.2 gives a 216-pixel brush.
		BrushSizeInPixels = _BrushSizeNormalizedToScreenHeight * Screen.height;
		renderTexSize = (int)Mathf.Max(UI.screenHeight, UI.screenWidth);
        PaintViewRenderTex = new RenderTexture(renderTexSize, renderTexSize, 24, RenderTextureFormat.ARGB32);
		enabled = false;
		Clear();
	}

    public void Clear() {
        InitRenderTextureContext(PaintViewRenderTex);
        Graphics.Blit(ClearTexture, PaintViewRenderTex);
        CloseRenderTextureContext();
    }

	[HideInInspector]
	public Vector2 LastPoint;
	[HideInInspector]
	public bool LastPointExist = false;

	public int SpeedOfRedToBlue = 1;
	int CounterOfColor = 0;
	bool DoAddition = true;

	void Update() {
		if(InputX.GetMouseButtonUp(0)) {
			// Forgetting the last point makes the next press start a new stroke instead of joining
			// to the old one.
			LastPointExist = false;
			return;
		}
		if(InputX.GetMouseButton(0)) {
			Vector2 newPos = InputX.mousePosition;
			// Flips y because the pixel matrix puts y = 0 at the top.
			newPos.y = Screen.height - newPos.y;

            InitRenderTextureContext(PaintViewRenderTex);
            
			if(LastPointExist == false) {
                ProcessColor();
                Graphics.DrawTexture(GetRect(newPos), DrawBrush, PaintViewColor);
			} else {
				Vector2 oldPos = LastPoint;
                Vector2 dif = (newPos - oldPos).normalized;
                Vector2 fPos = oldPos;
                // From (0,0) to (2,0) with a 0.5 step, stamps land at 0.5, 1.0 and 1.5, and the
                // loop stops when the remaining distance is no longer greater than the step.
                while (Vector2.Distance(fPos, newPos) > MinOfTextureToDraw) {
                    fPos += MinOfTextureToDraw * dif;
                    ProcessColor();
                    Graphics.DrawTexture(GetRect(fPos), DrawBrush, PaintViewColor);
                }
			}

			LastPointExist = true;
			LastPoint = newPos;

            CloseRenderTextureContext();
		}
	}

    void ProcessColor() {
        if (colorMode == ColorMode.RANDOM) {
            PaintViewColor.color = new Color(Random.value, Random.value, Random.value, 1);
        } else if (_colorMode == ColorMode.REDTOBLUE) {
            // Counter 0–256 fades in red, 257–512 shifts red to green, and 513–767 shifts green to
            // blue. For example, 600 gives value 88/255 ≈ 0.345, so the colour is (0, 0.655,
            // 0.345).
            if (CounterOfColor > 512) {
                float value = (CounterOfColor - 512) / 255f;
                PaintViewColor.color = new Color(0, 1 - value, value, 1);
            } else if (CounterOfColor > 256) {
                float value = (CounterOfColor - 256) / 255f;
                PaintViewColor.color = new Color(1 - value, value, 0, 1);
            } else {
                PaintViewColor.color = new Color(CounterOfColor / 255f, 0, 0, 1);
            }

            // The counter moves by SpeedOfRedToBlue per stamp and bounces between 0 and 767, so
            // the ramp runs back and forth.
            if (DoAddition) {
                CounterOfColor += SpeedOfRedToBlue;
                if (CounterOfColor >= 767) {
                    CounterOfColor = 767;
                    DoAddition = false;
                }
            } else {
                CounterOfColor -= SpeedOfRedToBlue;
                if (CounterOfColor <= 0) {
                    CounterOfColor = 0;
                    DoAddition = true;
                }
            }
        }
    }

    public Texture2D DrawBrush;

    public void InitRenderTextureContext(RenderTexture renTex) {
        RenderTexture.active = renTex;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, renTex.width, renTex.height, 0);
        GL.modelview.SetTRS(Vector3.zero, Random.rotation, Vector3.zero);
    }

    public void CloseRenderTextureContext() {
        GL.PopMatrix();
        RenderTexture.active = null;
    }

    Rect GetRect(Vector2 newPos) {
		// Maps screen coordinates to texture pixels and centres the brush. On a 1920×1080 screen
		// with a 1920 texture and a 216-pixel brush, point (960,540) gives a rect starting at
		// (852,852).
		return new Rect(newPos.x/Screen.width*renderTexSize-BrushSizeInPixels*0.5f, newPos.y/Screen.height*renderTexSize-BrushSizeInPixels*0.5f, BrushSizeInPixels, BrushSizeInPixels);
	}

}

}
