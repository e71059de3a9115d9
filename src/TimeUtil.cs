/*
 * Gives the current Unix time in milliseconds and reformats year-month-day strings with an
 * optional time into Japanese, month-day-year and date-time forms.
 */
using System;

public static class TimeUtil {
	// Public Methods
	public static long GetUnixTime () {
		// The epoch has unspecified kind and is subtracted from UTC now, so the result is UTC
		// milliseconds since the epoch.
		var unixEpoch = new DateTime (1970, 1, 1);
		return (long) (DateTime.Now.ToUniversalTime () - unixEpoch).TotalMilliseconds;
	}

	public static string FormatJpnDate (string date) {
		string format = "{0}年{1}月{2}日";

		// Expects "year-month-day" with an optional space and time after the day; the time is
		// dropped here.
		string[] hyphenDate = date.Split (new char[] {
			'-'
		});

		string [] spaceDate = hyphenDate [2].Split (new char[] {
			' '
		});

		// int.Parse removes leading zeros, so a month of "03" prints as 3.
		int year = int.Parse (hyphenDate [0]);
		int month = int.Parse (hyphenDate [1]);
		int day = int.Parse (spaceDate [0]);

		return string.Format (format, year, month, day);
	}

	public static string FormatEnDate (string date) {
		string format = "{0}-{1}-{2}";

		string[] hyphenDate = date.Split (new char[] {
			'-'
		});

		string [] spaceDate = hyphenDate [2].Split (new char[] {
			' '
		});

		int year = int.Parse (hyphenDate [0]);
		int month = int.Parse (hyphenDate [1]);
		int day = int.Parse (spaceDate [0]);

		// Reorders the parts to month-day-year without zero padding.
		return string.Format (format, month, day, year);
	}

	public static string FormatEnDateTime (string date) {
		// Only hour and minute are padded to two digits; year, month and day are printed as
		// parsed.
		string format = "{0}-{1}-{2} {3:D2}:{4:D2}";

		string[] hyphenDate = date.Split (new char[] {
			'-'
		});

		string [] spaceDate = hyphenDate [2].Split (new char[] {
			' '
		});

		// A time is required after the space; without it, spaceDate[1] throws
		// IndexOutOfRangeException.
		string [] colonDate = spaceDate [1].Split (new char[] {
			':'
		});

		int year = int.Parse (hyphenDate [0]);
		int month = int.Parse (hyphenDate [1]);
		int day = int.Parse (spaceDate [0]);
		int hour = int.Parse (colonDate [0]);
		int minute = int.Parse (colonDate [1]);

		return string.Format (format, year, month, day, hour, minute);
	}
}
