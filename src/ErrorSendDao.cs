/*
 * Sends an error message to the ErrorSend endpoint and reports whether the server acknowledged it.
 * The constructor places the message in a per-instance ErrorSendCgi that the Cgi property returns.
 * The loading indicator is neither shown nor hidden, and an empty response yields false.
 */
using LANNEZO.Core;

public class ErrorSendDao : AbstractVFHttpConnectDicDao<bool> {
    private IVFCgi _Cgi;

    public ErrorSendDao(string errorMsg, System.Action<bool> callback)
        : base(callback) {
            WebCgi.ErrorSendCgi cgi = new WebCgi.ErrorSendCgi();
            cgi.ErrorMessage = errorMsg;
            _Cgi = cgi;
    }

    protected override bool IsShowIndicator {
        get {
            return false;
        }
    }

    protected override bool IsHideIndicator {
        get {
            return false;
        }
    }
    
    private enum JsonKey {
		error_recieve_result,
	}

    protected override IVFCgi Cgi {
        get { return _Cgi; }
    }

    protected override bool GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return false;
        }

        return result.GetBool(JsonKey.error_recieve_result, false);
    }
}
