using System;
using System.Globalization;
using Welnora.Core.Utils;
using SmartLocalization;
using UnityEngine;

namespace Welnora.Rush.Utils
{
    public static class Tools
    {
        private const int VersionPartCount = 4;

        /// <summary>
        /// Treats each dot-separated part as a base-100 digit, by its place from the left among
        /// four: "1.2.3" gives 1*1000000 + 2*10000 + 3*100 = 1020300, and "1.1" gives 1010000, so
        /// versions with fewer parts compare alike. A part of 100 or more spills into the next
        /// digit. A part that is not an integer stops parsing and returns the sum so far, e.g.
        /// "1.x.3" gives 1000000. An empty string gives 0.
        /// </summary>
        public static int ConvertVersionToNumber(string appVersion)
        {
            string[] versionParts = appVersion.Split('.');
            float degree = 100;
            int resultNum = 0;
            try
            {
                for (int i = 0; i < versionParts.Length; ++i)
                {
                    float number = int.Parse(versionParts[i]);
                    number *= Mathf.Pow(degree, VersionPartCount - 1 - i);
                    resultNum += (int) number;
                }
            }
            catch (Exception)
            {
            }

            return resultNum;
        }

        // parse a string to convert it into a Unity Color
        public static Color MakeColor(string aStr)
        {
            // The three-argument Color sets alpha to 1, so null, empty or unrecognised input
            // returns opaque black.
            Color c = new Color(0f, 0f, 0f);
            if (aStr != null && aStr.Length > 0)
            {
                try
                {

                    // case 1: this is a Hexadecimal string #rrggbbaa
                    if (aStr.Substring(0, 1) == "#")
                    {
                        // At least six hex digits must follow '#', or Substring throws. Alpha is
                        // read only when exactly eight digits follow: "#FF800080" gives r 1, g and
                        // a about 0.502, b 0.
                        string cleanString = aStr.Substring(1, aStr.Length - 1);
                        c.r = int.Parse(cleanString.Substring(0, 2), NumberStyles.HexNumber)/255f;
                        c.g = int.Parse(cleanString.Substring(2, 2), NumberStyles.HexNumber)/255f;
                        c.b = int.Parse(cleanString.Substring(4, 2), NumberStyles.HexNumber)/255f;
                        // if we have alpha
                        if (cleanString.Length == 8)
                        {
                            c.a = int.Parse(cleanString.Substring(6, 2), NumberStyles.HexNumber)/255f;
                        }
                        else
                        {
                            c.a = 1f;
                        }

                    }
                    // case 2: this is a Comma Separated Value string "r,g,b,a" or "r,g,b"
                    else if (aStr.IndexOf(",", 0) >= 0)
                    {
                        int iFirstIndex = 0;
                        int iLastIndex = 0;
                        int i = 0;
                        iLastIndex = aStr.IndexOf(",", iFirstIndex);
                        // Reads at most four values, and stops at an empty field such as ",,".
                        // Values are used as is in the 0 to 1 range, not divided by 255.
                        while (iLastIndex > iFirstIndex && i < 4)
                        {
                            c[i++] = float.Parse(aStr.Substring(iFirstIndex, iLastIndex - iFirstIndex), CultureInfo.InvariantCulture);
                            iFirstIndex = iLastIndex + 1;
                            if (iFirstIndex < aStr.Length) iLastIndex = aStr.IndexOf(",", iFirstIndex);
                            if (iLastIndex < 0) iLastIndex = aStr.Length;

                        }
                        // With three or fewer values alpha is 1. Any channels not given stay 0.
                        if (i < 4)
                        {
                            c.a = 1f;
                        }

                    }

                }
                catch (Exception e)
                {
                    Debug.Log("Could not convert " + aStr + " to Color. " + e);
                    // A parse failure gives transparent black, which is distinct from the opaque
                    // black default.
                    return new Color(0f, 0f, 0f, 0f);
                }
            }

            return c;
        }
    }
}
