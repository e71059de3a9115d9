// Stand-in for the Adjust SDK (com.adjust.sdk): events are built as the game builds them and sent nowhere.

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken)
		{
		}

		public void addCallbackParameter(string key, string value)
		{
		}

		public void setRevenue(double amount, string currency)
		{
		}
	}

	public static class Adjust
	{
		public static void trackEvent(AdjustEvent adjustEvent)
		{
		}
	}
}
