using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PRIDALIN
{
    /// <summary>
    /// Base64 and ASCII helpers, and the reader of the curve text assets.
    /// </summary>
    public static class StringExtended
    {
        public static string EncodeTo64(string toEncode)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));
        }

        public static string EncodeBase64String(this string data)
        {
            return EncodeTo64(data);
        }

        public static string DecodeBase64String(this string data)
        {
            return PlayerPrefsX.DecodeFrom64(data);
        }

        public static byte[] GetASCIIBytes(this string data)
        {
            return Encoding.ASCII.GetBytes(data);
        }

        public static string GetASCIIString(this byte[] data)
        {
            return Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// Reads a curve asset: one line per axis, "X:", "Y:" or "Z:" followed by its keys separated
        /// by ';', each key "time,value,inTangent,outTangent" (invariant numbers), for example
        /// "X:0,0,0,0;1,1,0,0". An axis without a line keeps an empty curve.
        /// </summary>
        public static PRIDALINAnimationCurve DecodePRIDALINCurve(this string data)
        {
            PRIDALINAnimationCurve curve = new PRIDALINAnimationCurve();
            foreach (string rawLine in data.Split('\n'))
            {
                string line = rawLine.Trim();
                if (line.Length < 2 || line[1] != ':')
                {
                    continue;
                }
                List<Keyframe> keys = new List<Keyframe>();
                foreach (string key in line.Substring(2).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] n = key.Split(',');
                    keys.Add(new Keyframe(ParseFloat(n[0]), ParseFloat(n[1]), ParseFloat(n[2]), ParseFloat(n[3])));
                }
                AnimationCurve axis = new AnimationCurve(keys.ToArray());
                switch (char.ToUpperInvariant(line[0]))
                {
                    case 'X': curve.Curve_X = axis; break;
                    case 'Y': curve.Curve_Y = axis; break;
                    case 'Z': curve.Curve_Z = axis; break;
                }
            }
            return curve;
        }

        static float ParseFloat(string s)
        {
            return float.Parse(s.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
