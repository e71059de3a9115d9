using System;
using System.Text;

namespace LANNEZO.Core
{
    /// <summary>
    /// A plain reversible encoding for request parameters and stored prefs: URL-safe Base64 of the
    /// UTF-8 bytes, without padding. It hides nothing.
    /// </summary>
    public static class VFEncryptUtil
    {
        public static string Encode(string target)
        {
            if (target == null)
            {
                return null;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(target)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static string Decode(string target)
        {
            if (target == null)
            {
                return null;
            }
            string base64 = target.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// The same text always gives the same result, so it can encode keys.
        /// </summary>
        public static string ConstantEncode(string target)
        {
            return Encode(target);
        }
    }
}
