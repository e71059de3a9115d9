/*
 * Sends the name-setting request and copies the last and first name strings from the response into
 * the session's user status. The result is then reported as a fixed true.
 */
using LANNEZO.Core;

/// <summary>
/// 名前登録を行ないます。
/// </summary>
public class NameSettingDao : AbstractVFHttpConnectDicDao<bool> {
    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public NameSettingDao(System.Action<bool> callback) : base(callback) {}

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.NameSetting;
        }
    }

    // 通信結果の取得
    protected override bool GetResult(VFJsonDictionary result) {
        // 結果を取得
        SessionManager.UserStatus.UserLastName = result.GetString(JsonKey.last_name);
        SessionManager.UserStatus.UserFirstName = result.GetString(JsonKey.first_name);
        // True is returned whatever names were read, so success never depends on the response
        // values.
        return true;
    }

    /// <summary>
    /// Json通信で設定するJsonKey
    /// </summary>
    private enum JsonKey {
        last_name, ///< ユーザ名(姓)
        first_name, ///< ユーザ名(名)
    }
}
