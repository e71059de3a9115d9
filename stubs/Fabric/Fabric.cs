// Stand-in for the Fabric SDK (Fabric.Crashlytics, Fabric.Answers): calls only go to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		public static void SetUserIdentifier(string identifier)
		{
			Debug.Log("Crashlytics user: " + identifier);
		}
	}
}

namespace Fabric.Answers
{
	public static class Answers
	{
		public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
		{
			Debug.Log("Answers event: " + eventName + (customAttributes == null ? string.Empty : " " + string.Join(", ", customAttributes)));
		}
	}
}
