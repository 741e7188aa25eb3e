/*
 * Loads translation tables and tracks the current language for all localized texts. Each text
 * asset in the Resources folder is named by its English text, and its lines hold the translations
 * in Language enum order, skipping English. One persistent, hidden instance is found or created on
 * first access. Its Start loads the tables and sets the language from the system 0.1 s later.
 * Setting CurrentLanguage runs every languageChanged subscriber.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PRIDALIN {
public class PRIDALINLocalizationController : MonoBehaviour {

    public static SystemLanguage systemLanguageEditorOnly;
    /// <summary>
    /// In the editor the static field is returned instead of the operating system language, so a
    /// language can be tried without changing the machine.
    /// </summary>
    public static SystemLanguage GetSystemLanguage {
        get {
            if (Application.isEditor) {
                return systemLanguageEditorOnly;
            } return Application.systemLanguage;
        }
    }

    public enum Language { English, Spanish, Arabic, ChineseSimplified, ChineseTraditional, French, Japanese, Russian };

    private static PRIDALINLocalizationController instance = null;

    private Language _CurrentLanguage = Language.English;
    public Language CurrentLanguage {
        get {
            return _CurrentLanguage;
        } set {
            _CurrentLanguage = value;
            if (languageChanged == null) return;
            // Each subscriber is called on its own, so one that throws is logged and the rest
            // still change their texts.
            foreach (LanguageChanged subscriber in languageChanged.GetInvocationList()) {
                try {
                    subscriber();
                } catch (System.Exception e) {
                    Debug.LogError(e);
                }
            }
        }
    }

    Dictionary<string, string[]> EnglishToOthers = new Dictionary<string, string[]>();

    public delegate void LanguageChanged();
    public LanguageChanged languageChanged;

    public static PRIDALINLocalizationController Instance {
        get {
            if (instance == null) {
                // An instance already in the scene is used before a hidden one is created.
                instance = ((PRIDALINLocalizationController)FindObjectOfType(typeof(PRIDALINLocalizationController)));
                if(instance == null) {
                    GameObject gObject = new GameObject("PRIDALINLocalizationController");
                    gObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
                    DontDestroyOnLoad(gObject);
                    instance = gObject.AddComponent<PRIDALINLocalizationController>();
                    
                }
            }
			if (!DataCached) {
				// The loader is private and called by name, so tables are loaded before the first
				// caller translates anything.
				instance.SendMessage ("CacheDataIfNotIfHad");
			}
            return instance;
        }
    }

    void Start() {
		gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
		DontDestroyOnLoad(gameObject);
        CacheDataIfNotIfHad();
        // After the delay the setter reruns every text that has already subscribed, so it switches
        // from English to the system language.
        Invoke("SetActualLanguage", 0.1f);
    }

	static bool _DataCached = false;
	public static bool DataCached {
		get {
			return _DataCached;
		}
	}

    void CacheDataIfNotIfHad() {
		if (!_DataCached) {
			// The flag is static and set before loading, so later calls on any instance do
			// nothing. Dictionary.Add throws if two assets share a name.
			_DataCached = true;
			TextAsset[] txtAssets = Resources.LoadAll<TextAsset>("PRIDALIN/PRIDALINLocalization");
			for(int txtPos = 0; txtPos < txtAssets.Length; txtPos ++) {
				EnglishToOthers.Add(txtAssets[txtPos].name, txtAssets[txtPos].text.Split('\n'));
				Resources.UnloadAsset(txtAssets[txtPos]);
			}
		}
    }

    public string TranslateIfAvailable(string from) {
        // A file with no line for the current language leaves the English text.
        if (EnglishToOthers.ContainsKey(from) && CurrentLanguage != Language.English && EnglishToOthers[from].Length >= (int)CurrentLanguage)
            return EnglishToOthers[from][(((int)CurrentLanguage) - 1)];
        return from;
    }

    void SetActualLanguage() {
        SystemLanguage lang = GetSystemLanguage;
        // Arabic is chosen only off Android, so an Arabic Android device gets English.
        if (lang == SystemLanguage.Arabic && Application.platform != RuntimePlatform.Android) {
            CurrentLanguage = Language.Arabic;
        } else if (lang == SystemLanguage.Chinese) {
            // Chinese always maps to Simplified, so this method never selects ChineseTraditional.
            CurrentLanguage = Language.ChineseSimplified;
        } else if (lang == SystemLanguage.Spanish) {
            CurrentLanguage = Language.Spanish;
        } else if (lang == SystemLanguage.Japanese) {
            CurrentLanguage = Language.Japanese;
        } else if (lang == SystemLanguage.French) {
            CurrentLanguage = Language.French;
        } else if (lang == SystemLanguage.Russian) {
            CurrentLanguage = Language.Russian;
        } else {
            CurrentLanguage = Language.English;
        }
    }
}

}
