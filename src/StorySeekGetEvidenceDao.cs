//
//  m_story_evidenceテーブルのDaoクラス
//  UVF
//
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;

public class StorySeekGetEvidenceDao : AbstractVFSqliteSelectDao<IVFTexture>
{

	// カラム
	private enum Key {
		// m_story_evidence
		m_story_evidence__image_file_name,
	}

	/// <summary>
	/// Holds only the evidence id, which binds to the single "?" in Query.
	/// </summary>
	private IList<object> _ParamList = new List<object>();

	/// <summary>
	/// コンストラクター
	/// </summary>
	/// <param name='dbFile'>
	/// データベースファイル
	/// </param>
	/// <param name='callback'>
	/// コールバック
	/// </param>
	/// <param name='evidenceId'>
	/// m_story_evidenceのid
	/// </param>
	public StorySeekGetEvidenceDao(IVFResource dbFile, System.Action<IVFTexture> callback, int evidenceId ):base(dbFile, callback)
	{
		this._ParamList.Add(evidenceId);
	}


	/// <summary>
	/// SQL
	/// </summary>
	protected override string Query {
		get {
			// The query filters by evidence id and skips rows with del_flag set.
			return
@"
			SELECT
			    `m_story_evidence`.`image_file_name`             AS `m_story_evidence__image_file_name`
			FROM `m_story_evidence`
			WHERE
		        `m_story_evidence`.`m_story_evidence_id` = ?
		    AND `m_story_evidence`.`del_flag` = 0";
		}
	}


	/// <summary>
	/// SqliteのQueryで使われるパラメータのリスト
	/// </summary>
	protected override IList<object> ParamList
	{
		get
		{
			return this._ParamList;
		}
	}


	/// <summary>
	/// 条件にマッチする結果を返す
	/// </summary>
	/// <param name='result'>
	/// 条件にマッチする最初のデータ
	/// </param>
	protected override IVFTexture GetResult(IList<VFJsonDictionary> result)
	{
		// m_story_evidenceテーブル
		string dbImageFileName;

		VFTexture storyEvidenceImageFileName = null;

		// Returns null when the id has no live row.
		if (result == null || result.Count == 0)
		{
			return null;
		}

		// Only the first row is used. A missing column gives an empty name.
		dbImageFileName = result[0].GetString(Key.m_story_evidence__image_file_name, string.Empty);
		// ".png" is appended unless the name already contains it anywhere: "ev01" becomes
		// "ev01.png", while "ev01.png" is kept as is. An empty name becomes ".png".
		storyEvidenceImageFileName = new DlTexture(dbImageFileName.Contains(".png") ? dbImageFileName : dbImageFileName + ".png");

		return storyEvidenceImageFileName;
	}
}
