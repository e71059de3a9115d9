/*
 * Converts the ranking-reward response into an EventRankingBonusTabDto holding the open term, the
 * reward date and a reward list. GetResult returns null for a null or empty response. GetBonusList
 * likewise returns null, not an empty list, for a missing or empty array, so callers must handle
 * null at both levels. Each array entry becomes an EventRankingBonusDto whose IsOtokoFile flag and
 * Rarity come from the rarity key, with the rank range, text and icon copied alongside.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// イベントランキング報酬興信所情報取得ＡＰＩ。
/// </summary>
public class EventRankingBonusDao : AbstractVFHttpConnectDicDao<EventRankingBonusTabDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventRankingBonusDao(Action<EventRankingBonusTabDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventRankingBonus; }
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
    protected override EventRankingBonusTabDto GetResult(VFJsonDictionary result)
    {
        // ランキング報酬対象期間が指定されていないので、処理をせずNULLを返す
        if (result == null || result.Count == 0)
        {
            return null;
        }

        EventRankingBonusTabDto ret = new EventRankingBonusTabDto
        {
            EventOpenTerm = result.GetString(Key.event_open_term, String.Empty),     // 開催対象期間
            BonusGiveDate = result.GetString(Key.bonus_give_date, String.Empty),     // 報酬付与日時
            BonusList = this.GetBonusList(result.GetJsonArray(Key.ranking_bonus_list)),  // イベントランキング報酬リスト
        };

        return ret;
    }

    /// <summary>
    /// 報酬リストを取得する。
    /// </summary>
    /// <param name="result">Json配列</param>
    /// <returns>報酬リスト</returns>
    private IList<EventRankingBonusDto> GetBonusList(VFJsonArray result)
    {
        // なにもないのでここでも処理しない
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<EventRankingBonusDto> rankingBonusList = new List<EventRankingBonusDto>();
        for (int i = 0; i < result.Count; i++)
        {
            EventRankingBonusDto dto = new EventRankingBonusDto();
            VFJsonDictionary jsonDic = result.GetJsonDic(i);

            // レアリティが存在しない、IDが指定なしの場合はおとこファイルでないのでFalseをセット
            if (!jsonDic.ContainsKey(Key.rarity) || jsonDic.GetInt(Key.rarity, 0) == 0)
            {
                dto.IsOtokoFile = false;
            }
            else
            {
                dto.IsOtokoFile = true;
                dto.Rarity = jsonDic.GetInt(Key.rarity, 0);
            }
            // Body, icon and rank range are set for every entry whichever rarity branch ran;
            // missing ranks default to 0.
            dto.Body = new VFMessage(jsonDic.GetString(Key.body, String.Empty));                // 説明文
            dto.Icon = new DlTexture(jsonDic.GetString(Key.icon_file_name,String.Empty));        // アイコン画像
            dto.RankMin = jsonDic.GetInt(Key.rank_min, 0);   //報酬対象最小順位
            dto.RankMax = jsonDic.GetInt(Key.rank_max, 0);   //報酬対象最大順位

            rankingBonusList.Add(dto);
        }

        return rankingBonusList;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum Key
    {
        /// <summary>
        /// One enum serves both levels: the first three members are read from the response, and the
        /// rest from each reward entry.
        /// </summary>
        event_open_term,  // 開催対象期間
        bonus_give_date,  // 報酬付与日時

        ranking_bonus_list,  // イベントランキング報酬リスト（配列）

        icon_file_name,  // 報酬画像ファイル名
        body,            // 報酬説明文
        rarity,          // レアリティ
        rank_min,        // 報酬対象最小順位
        rank_max,        // 報酬対象最大順位
    }
}
