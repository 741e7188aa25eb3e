/*
 * Shows a status panel that spins a loader while work runs, then shows a success or error message
 * that hides itself after three seconds. The Instance property builds the panel on first access
 * from a prefab in Resources and keeps it across scene loads. Each of the three public calls first
 * cancels any pending auto-hide, resets the loader, swaps the status image's shader and sets
 * translated text. Each call also sets InputX.enabled to false, and only HideSelf sets it back to
 * true. Update rotates the image only while isProcessing is true.
 */
using UnityEngine;

namespace PRIDALIN {
public class PRIDALINHud : MonoBehaviour {

    private static PRIDALINHud instance;

    public static PRIDALINHud Instance {
        get {
            if (instance==null) {
                // The prefab's root must carry a PRIDALINHud component, since that component
                // becomes the cached instance.
                GameObject HudInstance = Instantiate(Resources.Load<GameObject>("PRIDALINData/Textures/Hud/Hud")) as GameObject;
                DontDestroyOnLoad(HudInstance);
                HudInstance.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
                Vector3 scl = HudInstance.transform.localScale;
                // Multiplies every axis by 1.5 and then forces z to 0.3, so a prefab scale of
                // (1,1,1) becomes (1.5,1.5,0.3).
                scl *= 1.5f;
                scl.z = 0.3f;
                HudInstance.transform.localScale = scl;
                // The panel is placed at -10000 on every axis.
                HudInstance.transform.position = Vector3.one * -10000;
                instance = HudInstance.GetComponent<PRIDALINHud>() ;
            }
            return instance;
        }
    }

    Renderer _StatusImg;
    public Renderer StatusImg {
        get {
            if (!_StatusImg) {
                // The child is found by name once, then the cached renderer is reused.
                _StatusImg = transform.FindChild("StatusImg").renderer;
            }
            return _StatusImg;
        }
    }

    TextMesh _StatusTextMesh;
    public TextMesh StatusTextMesh {
        get {
            if (!_StatusTextMesh) {
                _StatusTextMesh = transform.FindChild("StatusText").GetComponent<TextMesh>();
                // The shrink to 70% happens only on the first lookup, because the cached field
                // skips this branch afterwards.
                _StatusTextMesh.transform.localScale *= 0.7f;
            }
                return _StatusTextMesh;
        }
    }

	void Start () {
	
	}

    Shader _AlphaFromR;
    public Shader AlphaFromR {
        get {
            if (_AlphaFromR==null) {
                // Shader.Find returns null when no shader has this name, so a failed lookup is
                // retried on the next access.
                _AlphaFromR = Shader.Find("PRIDALIN/Special/Color_AlphaFromR");
            }
            return _AlphaFromR;
        }
    }

    Shader _AlphaFromG;
    public Shader AlphaFromG {
        get {
            if (_AlphaFromG == null) {
                _AlphaFromG = Shader.Find("PRIDALIN/Special/Color_AlphaFromG");
            }
            return _AlphaFromG;
        }
    }

    Shader _AlphaFromB;
    public Shader AlphaFromB {
        get {
            if (_AlphaFromB == null) {
                _AlphaFromB = Shader.Find("PRIDALIN/Special/Color_AlphaFromB");
            }
            return _AlphaFromB;
        }
    }

    Transform _myTransform;
    public Transform myTransform {
        get {
            if (!_myTransform) {
                _myTransform = transform;
            }
            return _myTransform;
        }
    }

    bool isProcessing = true;

	void Update () {
        if (isProcessing) {
            // Rotates 300 degrees per second around z, so at 60 frames per second each frame turns
            // the image about 5 degrees.
            StatusImg.transform.Rotate(Vector3.forward*Time.deltaTime * 300);
        }
	}

    public void ShowProcessingHud(string processingText) {
        // Cancelling first stops a hide timer left by an earlier success or error from closing
        // this processing display.
        CancelInvoke("HideSelf");
        gameObject.SetActive(true);
        RevertProcessingLoader();
        isProcessing = true;
        InputX.enabled = false;
        // The shader is set on the shared material, so every renderer that uses that material
        // changes too.
        StatusImg.sharedMaterial.shader = AlphaFromR;
        StatusTextMesh.text = processingText.TranslateIfAvailable();
    }

    public void HideProcessingWithSuccess(string successText) {
        CancelInvoke("HideSelf");
        RevertProcessingLoader();
        gameObject.SetActive(true);
        isProcessing = false;
        InputX.enabled = false;
        StatusImg.sharedMaterial.shader = AlphaFromG;
        // Success selects the shader that takes alpha from the green channel, while processing
        // uses red and error uses blue.
        StatusTextMesh.text = successText.TranslateIfAvailable();
        // Hides after 3 seconds; a later state cancels the pending hide and starts its own timer.
        Invoke("HideSelf", 3);
    }

    /// <summary>
    /// Same steps as the success case, but the error shader takes alpha from the blue channel.
    /// </summary>
    public void HideProcessingWithError(string errorText) {
        CancelInvoke("HideSelf");
        RevertProcessingLoader();
        gameObject.SetActive(true);
        isProcessing = false;
        InputX.enabled = false;
        StatusImg.sharedMaterial.shader = AlphaFromB;
        StatusTextMesh.text = errorText.TranslateIfAvailable();
        Invoke("HideSelf", 3);
    }

    /// <summary>
    /// Invoke and CancelInvoke reach this method by its name as a string, so renaming it breaks the
    /// timed hide.
    /// </summary>
    void HideSelf() {
        gameObject.SetActive(false);
        InputX.enabled = true;
    }

    void RevertProcessingLoader() {
        // Undoes the spin that Update applied and restores the loader's fixed size before a new
        // state is shown.
        StatusImg.transform.localScale = Vector3.one * 0.5372483f;
        StatusImg.transform.localEulerAngles = Vector3.zero;
    }
}

}
