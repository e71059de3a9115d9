/// <summary>
/// Parses the WebCgi.TransferRegist response into a TransferRegistDto holding a password, a mail
/// address and a registration status.
/// </summary>
public class TransferRegistDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<TransferRegistDto>
{
	public TransferRegistDao(System.Action<TransferRegistDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.TransferRegist;
		}
	}

	protected override TransferRegistDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		// TransferInfoMailSendDao reads the same three keys, but this method keeps them in the
		// returned object and leaves session state untouched; absent keys become empty strings or
		// 0.
		TransferRegistDto resultTRD = new TransferRegistDto();
		resultTRD.NewPassword = result.GetString(JsonKey.password, string.Empty);
		resultTRD.NewMailAddress = result.GetString(JsonKey.mail_address, string.Empty);
		resultTRD.TransferRegistStatus = result.GetInt(JsonKey.transfer_regist_status, 0);
		return resultTRD;
	}

	private enum JsonKey
	{
		password,
		mail_address,
		transfer_regist_status
	}
}
