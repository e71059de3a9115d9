/*
 * Reads every active evidence id from m_evidence_effect, keeps only ids above zero, and stores
 * them in SessionManager.EvidenceBar.EvidenceIdList. The boolean returned by GetResult tells
 * whether at least one such id was found.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 証拠IDをDBから取ってくるDao
/// </summary>
public class GetEvidenceIdFromEffectDao : AbstractVFSqliteSelectDao<bool>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        m_evidence_effect__m_evidence_id,   // m_evidence_effect.m_evidence_id  証拠ID
    }

    /// <summary>
    /// Initializes a new instance of the GetEvidenceIdFromEffectDao class
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public GetEvidenceIdFromEffectDao(IVFResource dbFile, System.Action<bool> callback)
        : base(dbFile, callback)
    {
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
				`m_evidence_effect`.`m_evidence_id` AS `m_evidence_effect__m_evidence_id`
			FROM
			    `m_evidence_effect` 
			WHERE
			    `m_evidence_effect`.`del_flag` = 0
			";
        }
    }

    /// <summary>
    /// パラメータリストを取得します。
    /// </summary>
    protected override IList<object> ParamList
    {
        get 
        {
            // The parameter list is null because the query has no placeholders.
            return null;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>DBから取得したデータを処理した結果</returns>
    protected override bool GetResult(IList<VFJsonDictionary> result)
    {
        List<int> EvidenceIdList = new List<int>();

        foreach (VFJsonDictionary record in result)
        {
            // Ids of 0 or below are dropped: for rows 3, 0, -1 and 5, the list becomes [3, 5] and
            // GetResult returns true.
            if (record.GetInt(Key.m_evidence_effect__m_evidence_id) > 0)
            {
                EvidenceIdList.Add(record.GetInt(Key.m_evidence_effect__m_evidence_id));
            }
        }

        // The list is replaced on every call, even when it is empty, so an earlier result is
        // cleared when no ids qualify.
        SessionManager.EvidenceBar.EvidenceIdList = EvidenceIdList;

        if (EvidenceIdList.Count == 0)
        {
            return false;
        }

        return true;
    }
}
