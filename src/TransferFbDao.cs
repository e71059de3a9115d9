/// <summary>
/// Reads the response of the WebCgi.TransferFbSetting request into a TransferFbDto: GetResult
/// copies four fields out of the JSON dictionary, and the JsonKey members name the keys it reads.
/// </summary>
public class TransferFbDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<TransferFbDto>
{
	public TransferFbDao(System.Action<TransferFbDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.TransferFbSetting;
		}
	}

	protected override TransferFbDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		// Absent keys fall back to an empty uid and to zero for both counts and the status.
		TransferFbDto resultTFD = new TransferFbDto();
		resultTFD.NewDlapUid = result.GetString(JsonKey.new_dlap_uid, string.Empty);
		resultTFD.TransferFbCount = result.GetInt(JsonKey.fb_transfer_count, 0);
		resultTFD.TransferCount = result.GetInt(JsonKey.transfer_count, 0);
		resultTFD.TransferFbStatus = result.GetInt(JsonKey.fb_transfer_status, 0);
		return resultTFD;
	}

	private enum JsonKey
	{
		new_dlap_uid,
		fb_transfer_status,
		fb_transfer_count,
		transfer_count
	}
}
