using LANNEZO.Core;

/// <summary>
/// Posts the last error message (ErrorSendHelper.ErrorMessage) to the chat work room.
/// </summary>
public class ChatWorkDao : AbstractVFHttpConnectDicDao<bool> {
    public ChatWorkDao(System.Action<bool> callback)
        : base(callback) {
    }

    /// <summary>
    /// Like the error send, this call leaves the loading indicator as it is.
    /// </summary>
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
        message_id,
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.ChatWork; }
    }

    /// <summary>
    /// The room answers with the id of the posted message; without one the post counts as failed.
    /// </summary>
    protected override bool GetResult(VFJsonDictionary result) {
        return !string.IsNullOrEmpty(result.GetString(JsonKey.message_id, string.Empty));
    }
}
