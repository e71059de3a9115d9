using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// キャラファイル取得Daoです。The reply has the same form as the otoko file one (get_otoko_file_list);
/// only the endpoint differs.
/// </summary>
public class CharaFileGainDao : OtokoFileGainDao {

    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public CharaFileGainDao(Action<IList<OtokoFileGainDto>> callback) : base(callback) { }

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.CharaFileGain;
        }
    }
}
