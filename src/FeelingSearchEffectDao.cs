using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 探偵の気持ち 演出テーブルDao
/// </summary>
public class FeelingSearchEffectDao : AbstractVFSqliteSelectDao<bool>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        m_feeling_effect__body,     // m_feeling_effect.body    本文
    }

    /// <summary>
    /// パラメータリスト
    /// </summary>
    private IList<object> _ParamList = new List<object>();

    /// <summary>
    /// 探偵の気持ち演出
    /// </summary>
    private FeelingSearchEffect Effect = new FeelingSearchEffect();

    /// <summary>
    /// Initializes a new instance of the FeelingSearchEffectDao class
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    /// <param name="effectId">演出 ID</param>
    /// <param name="effect">探偵の気持ち演出</param>
    public FeelingSearchEffectDao(IVFResource dbFile, System.Action<bool> callback, int effectId, FeelingSearchEffect effect)
        : base(dbFile, callback)
    {
        // effectId fills the single ? in Query, so the ParamList order must match the placeholder
        // order.
        this._ParamList.Add(effectId);

        // Replaces the initializer's instance, so GetResult appends into the caller's FeelingList.
        this.Effect = effect;
    }

    /// <summary>
    /// クエリを取得します
    /// </summary>
    protected override string Query
    {
        get
        {
            return @"
SELECT
    `m_feeling_effect`.`body` AS `m_feeling_effect__body`
FROM `m_feeling_effect`
WHERE
        `m_feeling_effect`.`m_effect_id` = ?
    AND `m_feeling_effect`.`del_flag` = 0";
        }
    }

    /// <summary>
    /// パラメータリストを取得します。
    /// </summary>
    protected override IList<object> ParamList
    {
        get
        {
            return this._ParamList;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>DBから取得したデータを処理した結果</returns>
    protected override bool GetResult(IList<VFJsonDictionary> result)
    {
        // No matching row returns false and leaves FeelingList unchanged.
        if (result.Count == 0)
        {
            return false;
        }

        // Only the first row is used; each successful run adds one entry, so running twice adds
        // two.
        this.Effect.FeelingList.Add(new VFMessage(StringUtil.ReplaceUserName(result[0].GetString(Key.m_feeling_effect__body))));

        return true;
    }
}
