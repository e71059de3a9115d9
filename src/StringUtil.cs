/*
 * Extension helpers for formatting numbers and colours and for adding bold markers and user names
 * to display text.
 */
using UnityEngine;
using UnityEngine.UI;
using LANNEZO.Core;

public static class StringUtil {
	// Public Methods
	public static string FormatNumber (this int number) {
		// Groups thousands, so 1234567 becomes 1,234,567 and 0 stays "0"; the separator follows
		// the current culture.
		return string.Format ("{0:#,##0}", number);
	}

	public static IVFMessage GetFormatNumberMessage (this int number) {
		return new VFMessage (FormatNumber (number));
	}

	public static Color HexToColor (this string hex, Color? defaultColor = null) {
		var Max255 = 255;

		// Only the form "#RRGGBB" is parsed; any other length or first character gives
		// defaultColor, or black when none is given. Non-hex digits of the right length make
		// int.Parse throw.
		if (hex.Length != 7 || hex [0] != '#') {
			return defaultColor == null ? Color.black : (Color) defaultColor;
		}

		int r = int.Parse (hex.Substring (1, 2), System.Globalization.NumberStyles.HexNumber);
		int g = int.Parse (hex.Substring (3, 2), System.Globalization.NumberStyles.HexNumber);
		int b = int.Parse (hex.Substring (5, 2), System.Globalization.NumberStyles.HexNumber);

		// Each channel is scaled to 0–1, so "#FF8000" gives (1, 0.502, 0) with alpha 1.
		return new Color ((float) r / (float) Max255, (float) g / (float) Max255, (float) b / (float) Max255);
	}

	public static string ReplaceUserName (string text) {
		// Replaces every occurrence of the two placeholders with names from the session's user
		// status.
		text = text.Replace ("[USER_FIRST_NAME]", SessionManager.UserStatus.UserFirstName);
		text = text.Replace ("[USER_LAST_NAME]", SessionManager.UserStatus.UserLastName);

		return text;
	}

	public static string AddBoldTags (this string text) {
		// Prepends only an opening "[b]" marker.
		return "[b]" + text;
	}

	public static IVFMessage AddBoldTags (this IVFMessage text) {
		return new VFMessage (AddBoldTags (text.Message));
	}

	public static string AddBoldAndFormatNumber (int number) {
		return AddBoldTags (FormatNumber (number));
	}

	public static IVFMessage GetBoldAndFormatNumberMessage (this int number) {
		return new VFMessage (AddBoldAndFormatNumber (number));
	}

	public static string ToBinaryString (this bool value) {
		return VFStringUtil.ToBinaryString (value);
	}
}
