/// <summary>
/// Reads new_flag_update_result from the WebCgi.ZukanLevelNewMark response as a boolean.
/// </summary>
public class ZukanLevelNewMarkDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<bool>
{
	public ZukanLevelNewMarkDao(System.Action<bool> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.ZukanLevelNewMark;
		}
	}

	protected override bool GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		if (result.Count == 0)
		{
			return false;
		}
		// An empty response gives false. Otherwise 0 or a missing key gives false, and any nonzero
		// value, such as 2, gives true.
		return System.Convert.ToBoolean(result.GetInt(JsonKey.new_flag_update_result, 0));
	}

	private enum JsonKey
	{
		new_flag_update_result
	}
}
