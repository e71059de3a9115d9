using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// すべてのエピソードIDを取得するＡＰＩ。
/// </summary>
public class AllEpisodeIdListDao : AbstractVFHttpConnectDicDao<AllEpisodeIdDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public AllEpisodeIdListDao(Action<AllEpisodeIdDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.AllEpisodeIdList; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override AllEpisodeIdDto GetResult(VFJsonDictionary result)
    {
        AllEpisodeIdDto ret = new AllEpisodeIdDto();
        ret.MainEpisodeIdList = this.CreateIdList(result.GetJsonArray(JsonKey.episode_id_list));            // 本編エピソードID
        ret.EventEpisodeIdList = this.CreateIdList(result.GetJsonArray(JsonKey.event_episode_id_list));     // イベントエピソードID
        return ret;
    }

    /// <summary>
    /// ID一覧作成。A missing list stays null.
    /// </summary>
    private List<int> CreateIdList(VFJsonArray array)
    {
        if (array == null)
        {
            return null;
        }
        List<int> ret = new List<int>();
        for (int i = 0; i < array.Count; i++)
        {
            ret.Add(array.GetInt(i, 0));
        }
        return ret;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        episode_id_list = 0,             // 本編エピソードID一覧
        event_episode_id_list,           // イベントエピソードID一覧
    }
}
