/*
 * Keeps a TextMesh showing the current language. The authored text is captured once as the English
 * key, translated when the object is enabled, and translated again on every languageChanged event
 * until the object is disabled. A leading markup tag pair is split off so that only the inner text
 * is translated. Optional wrapping then breaks lines wherever the rendered width exceeds
 * TextMaxLength.
 */
using UnityEngine;
using System;

namespace PRIDALIN {
[RequireComponent(typeof(TextMesh))]
public class PRIDALINLocalization : MonoBehaviour {

	[HideInInspector]
	private TextMesh txtMesh;

	[HideInInspector]
	private string defaultValue = "";

	public float TextMaxLength = 3;

	public bool doArrangeTextByCanvasLength;

	void OnEnable() {
		if (txtMesh == null) {
			txtMesh = GetComponent<TextMesh>();
			// Captured only on the first enable, so an already translated text is never used as
			// the lookup key.
			defaultValue = txtMesh.text;
		}
		LanguageChangedSingle();
		PRIDALINLocalizationController.Instance.languageChanged += LanguageChangedSingle;
	}

	void OnDisable() {
		PRIDALINLocalizationController.Instance.languageChanged -= LanguageChangedSingle;
	}

	private void SetTextOfLocalLanguange() {
		string openingTag = "";
		string closingTag = "";

		string targetValue = defaultValue;
		string defaultValueIntact = defaultValue;

		// For "<b>Hello</b>" the tag is "<b>", the key is "Hello" and the closing part is "</b>".
		// Only text that starts with '<' and contains "</" is split this way.
		if(!string.IsNullOrEmpty(defaultValueIntact) && defaultValueIntact[0] == '<' && defaultValueIntact.Contains("</"))
		{

			int curLetter = 0;

			do {
				openingTag += defaultValueIntact[curLetter].ToString();
				curLetter ++;
			} while(defaultValueIntact[curLetter] != '>');
			openingTag += ">";
			curLetter ++;

			targetValue = "";

			for(; defaultValueIntact[curLetter] != '<'; curLetter ++)
			{
				targetValue += defaultValueIntact[curLetter].ToString();
			}

			for(; curLetter < defaultValueIntact.Length; curLetter ++)
			{
				closingTag += defaultValueIntact[curLetter].ToString();
			}

		}

		// Translated text is rewrapped only after it is set, because wrapping measures the
		// rendered width of the final string.
		txtMesh.text = openingTag + PRIDALINLocalizationController.Instance.TranslateIfAvailable(targetValue) + closingTag;

		if (doArrangeTextByCanvasLength) {
			SetText();
		}
	}

	public void SetText() {
		TextMesh TxtM = txtMesh;
		string content = TxtM.text.ToString();
		// Words are split on single spaces only. Each word is appended and the text re-measured,
		// and a word that pushes the width past TextMaxLength is moved to a new line.
		string[] words = content.Split(new char[]{ ' ' });
		string str = "";
		for (int i = 0; i<words.Length; i++) {
			string word = words[i].Trim();
			if (i == 0) {
				str = words[0];
				content = str;
				TxtM.text = content;
			}
			if (i > 0) {
				str = str + " " + word;
				content = str;
				TxtM.text = content;
			}
			float lenght = TxtM.renderer.bounds.size.x;
			if (lenght > TextMaxLength) {
				
				// Cutting the word off leaves the space before it, so "a b c" that overflows on
				// "c" becomes "a b \nc".
				str = str.Substring(0,str.Length - word.Length);
                str = str + "\n" + word;
                content = str;
                TxtM.text = content;
			}
		}
	}

	void Start () {
	
	}

	void LanguageChangedSingle() {
        SetTextOfLocalLanguange();
	}

}

}
