using UnityEngine;

namespace PRIDALIN.Promotion
{
    /// <summary>
    /// What PRIDALINStartAlert shows: the promoted game, its store link, the texts and the colours.
    /// </summary>
    [System.Serializable]
    public class AlertData
    {
        public string url;
        public string gameName;
        public string buttonNoText;
        public string buttonYesText;
        public string backGroundMessage;
        public Color headerTextColor;
        public Color buttonTextColor;
        public Color headerColor;
        public Color buttonColor;
        public Color backGroundColor;
        public Color backGroundTextColor;
    }
}
