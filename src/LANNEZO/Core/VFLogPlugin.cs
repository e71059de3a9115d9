/*
 * Sends a log record to android.util.Log under a fixed tag, picking the e method for errors, w for
 * warnings and d for every other level.
 */
using UnityEngine;

namespace LANNEZO.Core
{
	public static class VFLogPlugin
	{
		private const string LogClassName = "android.util.Log";

		private const string DebugMethodName = "d";

		private const string WarningMethodName = "w";

		private const string ErrorMethodName = "e";

		private const string TagName = "Ixderix";

		public static void Log(VFLogRecord log)
		{
			using (AndroidJavaClass logClass = new AndroidJavaClass(LogClassName))
			{
				string methodName = null;
				switch (log.LogLevel)
				{
					case VFLogLevel.Error:
						methodName = ErrorMethodName;
						break;

					case VFLogLevel.Warning:
						methodName = WarningMethodName;
						break;

					default:
						methodName = DebugMethodName;
						break;
				}

				// The int returned by the Java call is not used.
				logClass.CallStatic<int>(methodName, TagName, log.ToString());
			}
		}
	}
}
