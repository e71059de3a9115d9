/*
 * Static helpers for joining values with separators, building query strings, and splitting paths
 * at their last period or slash. They also convert between strings and bools, and between colors
 * and six-digit hex text. Every Concat variant passes its separator to ConcatMark.
 */
using System.Text;
using UnityEngine;
using System.Globalization;

namespace LANNEZO.Core
{
    public class VFStringUtil
    {
        private const string UnderScore = "_";
        private const string Slash = "/";
        private const string Question = "?";
        private const string Ampersand = "&";
        private const string Equal = "=";
        private const string Period = ".";
        private const string NewLine = "\n";

        private VFStringUtil()
        {
        }

        public static string Concat(params object[] args)
        {
            return ConcatMark(null, args);
        }

        public static string ConcatUnderScore(params object[] args)
        {
            return ConcatMark(UnderScore, args);
        }

        public static string ConcatSlash(params object[] args)
        {
            return ConcatMark(Slash, args);
        }

        public static string ConcatEqual(params object[] args)
        {
            return ConcatMark(Equal, args);
        }

        public static string ConcatAmpersand(params object[] args)
        {
            return ConcatMark(Ampersand, args);
        }

        public static string ConcatQuestion(params object[] args)
        {
            return ConcatMark(Question, args);
        }

        public static string ConcatNewLine(params object[] args)
        {
            return ConcatMark(NewLine, args);
        }

        /// <summary>
        /// Null arguments and arguments with empty text are skipped, and the separator goes only
        /// between the values that are kept. ConcatSlash("a", null, "", 3) returns "a/3".
        /// </summary>
        private static string ConcatMark(string mark, params object[] args)
        {
            var ans = new StringBuilder();
            var isFirst = true;

            if (mark == null || mark.Length == 0)
            {
                mark = string.Empty;
            }

            foreach (object arg in args)
            {
                if (arg == null || arg.ToString().Length == 0)
                {
                    continue;
                }

                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    ans.Append(mark == null ? string.Empty : mark);
                }

                ans.Append(arg);
            }

            return ans.ToString();
        }

        public static string ConcatCgiParams(string url, VFJsonDictionary paramDic)
        {
            // Writes the url and "?", then key=value pairs joined by "&" in the order the
            // dictionary enumerates them, with no URL escaping. {"id": 5, "p": "x"} gives
            // url?id=5&p=x, and an empty dictionary gives the url followed by "?".
            var ans = new StringBuilder(url)
                .Append(Question);

            // A null url or dictionary returns the url unchanged, without the "?" already written
            // to the builder.
            if (url == null || paramDic == null)
            {
                return url;
            }

            var isFirst = true;

            foreach (var pair in paramDic)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    ans.Append(Ampersand);
                }

                ans.Append(pair.Key)
                    .Append(Equal)
                    .Append(pair.Value.ToString());
            }

            return ans.ToString();
        }

        /// <summary>
        /// Cuts at the last period, so "dir/a.b.png" becomes "dir/a.b".
        /// </summary>
        public static string CutExtention(string str)
        {
            if (!str.Contains(Period))
            {
                return str;
            }

            return str.Substring(0, str.LastIndexOf(Period));
        }

        public static string GetExtention(string str)
        {
            if (!str.Contains(Period))
            {
                return string.Empty;
            }

            return str.Substring(str.LastIndexOf(Period) + 1);
        }

        /// <summary>
        /// Returns the directory without its trailing slash, so "a/b/c.png" gives "a/b". A bare
        /// name with no slash gives an empty string.
        /// </summary>
        public static string CutFileName(string path)
        {
            if (!path.Contains(Slash))
            {
                return string.Empty;
            }

            return path.Substring(0, path.LastIndexOf(Slash));
        }

        public static string GetFileName(string path)
        {
            if (!path.Contains(Slash))
            {
                return path;
            }

            return path.Substring(path.LastIndexOf(Slash) + 1);
        }

        public static bool ToBool(string value)
        {
            // false.ToString() is "False", so only null, empty, "0" and that exact text read as
            // false. Lowercase "false" reads as true.
            if (string.IsNullOrEmpty(value) || value == "0" || value == false.ToString())
            {
                return false;
            }

            return true;
        }

        public static string ToBinaryString(bool value)
        {
            if (value)
            {
                return "1";
            }

            return "0";
        }

        public static string ColorToString(Color color)
        {
            // Channels are scaled to 0-255 and truncated, not rounded, and alpha is dropped. Red
            // 1, green 0, blue 0.5 gives 255, 0 and 127, which becomes "ff007f" with no leading
            // '#'.
            int red = (int)(color.r * 255);
            int green = (int)(color.g * 255);
            int blue = (int)(color.b * 255);

            StringBuilder sb = new StringBuilder();
            sb.Append(red.ToString("x2"));
            sb.Append(green.ToString("x2"));
            sb.Append(blue.ToString("x2"));
            return sb.ToString();
        }

        public static Color HexToColor(string hex, Color? defaultColor = null)
        {
            // Hex string (Ex:"#6600ff") conversion to color
            if (hex.Length != 7 || hex[0] != '#')
            {
                // Any text that is not seven characters starting with '#' lands here.
                // ColorToString's output therefore needs a '#' prefix before it can be read back.
                return defaultColor.HasValue ? defaultColor.Value : Color.black;
            }

            int red;
            int green;
            int blue;
            // Non-hex characters after the '#' make int.Parse throw FormatException instead of
            // returning the default.
            red = int.Parse(hex.Substring(1, 2), NumberStyles.HexNumber);
            green = int.Parse(hex.Substring(3, 2), NumberStyles.HexNumber);
            blue = int.Parse(hex.Substring(5, 2), NumberStyles.HexNumber);

            return new Color(red / 255f, green / 255f, blue / 255f);
        }
    }
}
