// Stand-in for the Facebook SDK's MiniJSON (Facebook.MiniJSON.Json.Deserialize): hands on to the game's MiniJson (System.Text.Json); objects come back as Dictionary<string, object>, arrays as List<object>, numbers as long or double.

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Text that is not JSON gives null; the game's own MiniJson reads it the same way.
		public static object Deserialize(string json)
		{
			return LANNEZO.Core.MiniJson.Deserialize(json);
		}
	}
}
