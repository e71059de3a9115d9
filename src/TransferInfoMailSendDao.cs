/// <summary>
/// Handles the WebCgi.TransferInfoMailSend response: GetResult stores the password and mail address
/// on SessionManager.UserStatus as a side effect and returns only the integer registration status.
/// </summary>
public class TransferInfoMailSendDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<int>
{
	public TransferInfoMailSendDao(System.Action<int> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.TransferInfoMailSend;
		}
	}

	protected override int GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		SessionManager.UserStatus.TmpTranferRegistPassword = result.GetString(JsonKey.password, string.Empty);
		SessionManager.UserStatus.TmpTranferRegistMailAddress = result.GetString(JsonKey.mail_address, string.Empty);
		// A missing status key reads as 0.
		return result.GetInt(JsonKey.transfer_regist_status, 0);
	}

	private enum JsonKey
	{
		password,
		mail_address,
		transfer_regist_status
	}
}
