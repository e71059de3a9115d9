using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// Logs the JSON sent to or received from a URL, tinted with the given colour in the log.
    /// </summary>
    public static class JsonDisplay
    {
        public static void DisplayJson(string url, string json, Color color)
        {
            Debug.Log(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3} : {4}</color>",
                (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), url, json));
        }
    }
}
