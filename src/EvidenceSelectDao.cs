using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// ストーリー選択肢選択画面 Dao
/// </summary>
public class EvidenceSelectDao : AbstractVFSqliteSelectDao<EvidenceSelectDto>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Named after the alias in Query, which reads from m_story_selection_evidence despite the
        /// m_story_evidence prefix.
        /// </summary>
        m_story_evidence__question,		                        // m_story_selection_evidence.question	                証拠選択肢の質問文	
    }

    /// <summary>
    /// Initializes a new instance of the EvidenceSelectDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EvidenceSelectDao(IVFResource dbFile, System.Action<EvidenceSelectDto> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// SQUERY文を返す
    /// </summary> 
	/// <returns>SQUERY文</returns> 
    protected override string Query
    {
        get
        {
            // No ORDER BY or ID filter; GetResult uses only result[0], so it expects at least one
            // row and takes whichever SQLite returns first.
            return @"
			SELECT
				`m_story_selection_evidence`.`question` AS `m_story_evidence__question`
			FROM
			    `m_story_selection_evidence`
			WHERE
			    `m_story_selection_evidence`.`del_flag` = 0
			";
        }
    }

    /// <summary>
    /// Gets パラメータリストを取得します。
    /// </summary>
    /// <value>パラメータリスト</value>
    protected override IList<object> ParamList
    {
        get
        {
            // Null because the query has no ? placeholders.
            return null;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override EvidenceSelectDto GetResult(IList<VFJsonDictionary> result)
    {
        // 証拠選択肢の結果を取得
        return CreateDto(result[0]);
    }

    /// <summary>
    /// 証拠選択肢の情報を取得する。
    /// </summary>
    /// <returns>dataTable 証拠選択肢テーブルが格納されたデータ</returns>
    private EvidenceSelectDto CreateDto(VFJsonDictionary result)
    {
		return new EvidenceSelectDto () 
		{ 
			// 質問文を取り出す
			Title = new VFMessage(result.GetString(Key.m_story_evidence__question)) 
		};
    }
}
