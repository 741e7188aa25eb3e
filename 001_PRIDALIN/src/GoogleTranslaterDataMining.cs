/*
 * Only in the editor, this sends each line of a text asset to Google Translate's mobile page once
 * for each target language. It pulls the translated text out of each HTML reply, decodes numeric
 * entities, and saves the results as one file named after the line. Start drives the loop and
 * passes each reply through ExtractTranslatedData, then ConvertSpecialCharcters.
 */
using UnityEngine;
using System.IO;

public class GoogleTranslaterDataMining : MonoBehaviour {

	public TextAsset sourceOfAllData;
	private string ltrStartMarker = "<div dir=\"ltr\" class=\"t0\">";
	private string rtlStartMarker = "<div dir=\"rtl\" class=\"t0\">";
	private string dataSource = "Hello World";

	private void Start()
	{
		// Outside the editor nothing is fetched or written.
		if (!Application.isEditor)
			return;

		string[] localizationTags = sourceOfAllData.text.Split('\n');

		for (int i = 0; i < localizationTags.Length; i++) {
			// A CRLF file leaves a '\r' at each line's end; it belongs in neither the query nor the file name.
			dataSource = localizationTags[i].TrimEnd('\r');

			// Skips empty lines and one-character lines.
			if (dataSource.Length <= 1)
				continue;

			string[] targetLanguages = new string[7] {"es","ar","zh-CN","zh-TW","fr","ja","ru"};
			string[] translations = new string[targetLanguages.Length];

			for (int t = 0; t < targetLanguages.Length; t++) {
				// The query is percent-encoded, so "Hello World" is sent as "Hello%20World".
				string url = "http://translate.google.co.in/m?hl=en&sl=auto&tl=" + targetLanguages[t] + "&ie=UTF-8&prev=_m&q=" + System.Uri.EscapeDataString(dataSource);
				WWW www = new WWW (url);
				
				while (!www.isDone);
				
				string translation = ExtractTranslatedData(www.text);

				if (t == 8){
					int index = 0;
					string chineseString = "";
					while (index < translation.Length) {
						char thousandsDigit = translation[index+2];
						char hundredsDigit = translation[index+3];
						char tensDigit = translation[index+4];
						char onesDigit = translation[index+5];
						index += 7;
						int total = (int.Parse(thousandsDigit.ToString()) * 1000) + (int.Parse(hundredsDigit.ToString()) * 100) + (int.Parse(tensDigit.ToString()) * 10) + (int.Parse(onesDigit.ToString()));
						
						chineseString = chineseString + ((char)total).ToString();
					}
					
					translation = chineseString;
				}
				
				translation = this.ConvertSpecialCharcters(translation);
				
				translations[t] = translation;
			}

			if(!Directory.Exists(@"Assets/Resources/PRIDALIN/PRIDALINLocalization/"))
        		Directory.CreateDirectory(@"Assets/Resources/PRIDALIN/PRIDALINLocalization/");

			string path = @"Assets/Resources/PRIDALIN/PRIDALINLocalization/";
			// The source line is the file name, so "Hello World" is saved as "Hello World.txt",
			// and a repeated line overwrites its earlier file.
			path += dataSource + ".txt";

			File.WriteAllLines(path, translations);
		}
	}

	private string ConvertSpecialCharcters(string data)
	{
		// Turns numeric entities &#1; to &#19999; into characters, e.g. "&#39;" becomes "'".
		for (int i = 1; i < 20000; i++) {
			// The trailing semicolon keeps "&#1;" from matching inside "&#12;".
			data = data.Replace("&#" + i + ";", ((char)i).ToString());
		}

		return data;
	}

	private string ExtractTranslatedData(string webData)
	{
		// Both markers have the same length, so ltrStartMarker.Length skips either one.
		int startIndex = webData.IndexOf(ltrStartMarker);
		
		if (startIndex == -1)
			startIndex = webData.IndexOf(rtlStartMarker);

		// Text starts right after the marker, and the do-while copies up to but not including the
		// next '<', so "...t0\">Hola</div>" yields "Hola".
		string substring = webData.Substring(startIndex + ltrStartMarker.Length);
		string data = "";
			        
		int i = 0;
			
		do{
			data += substring[i].ToString();
			i++;
		}while(substring[i] != '<');

		return data;
	}
}
