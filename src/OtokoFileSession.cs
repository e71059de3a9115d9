/// <summary>
///  おとこファイル図鑑セッションクラス
/// </summary>
public class OtokoFileSession
{
    /// <summary>
    /// おとこファイルID
    /// </summary>
    public int OtokoFileId { get; set; }

    /// <summary>
    /// BGM停止フラグ
    /// </summary>
    public bool IsBgmOff { get; set; }

    /// <summary>
    /// 解放演出フラグ
    /// 見終わればfalseにセットする
    /// </summary>
    public bool ZukanReleaseFlag { get; set; }

    /// <summary>
    /// 事件シーズン ID
    /// </summary>
    public int SeasonId { get; set; }

    /// <summary>
    /// マイページ設定時に送信するファイルID
    /// </summary>
    public int WebParamOtokoFileId { get; set; }
}
