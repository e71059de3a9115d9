using System;
using LANNEZO.Core;

/// <summary>
/// イベントリザルト情報取得ＡＰＩ。
/// </summary>
public class EventResultJudgeDao : AbstractVFHttpConnectDicDao<EventResultJudgeDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventResultJudgeDao(Action<EventResultJudgeDto> callback) : base(callback) { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventResultJudge; }
    }

    /// <summary>
    /// インジケータ表示の可否。
    /// </summary>
    protected override Boolean IsShowIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// インジケータ非表示の可否。
    /// </summary>
    protected override Boolean IsHideIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override EventResultJudgeDto GetResult(VFJsonDictionary result)
    {
        // リザルト判定情報がないので、処理をせずNULLを返す
        if (result == null || result.Count == 0)
        {
            // An empty reply means there is no judgement to make, so the callback receives null.
            return null;
        }

        // Both fields default to 0 when missing. Comparing the miss count with the condition is
        // left to the caller.
        EventResultJudgeDto ret = new EventResultJudgeDto
        {
            UserMissCount = result.GetInt(Key.user_miss_count, 0),  // クリア条件判定用レーン移動が失敗した回数
            ClearCondition = result.GetInt(Key.clear_condition_miss_count, 0),    // クリア条件
        };

        return ret;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum Key
    {
        user_miss_count,            // クリア条件判定用レーン移動が失敗した回数
        clear_condition_miss_count, // クリア条件
    }
}
