/*
 * Reads the live story selection row and builds one StorySelectionDto from it: the question as a
 * VFMessage, an optional background DlTexture and a swf file name. The query has no parameters and
 * no ORDER BY, so when several rows are live, the one used is whichever SQLite returns first. Its
 * choices come from a separate query that returns all live choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANNEZO.Sqlite;
using LANNEZO.Core;

public class StorySelectionDao : AbstractVFSqliteSelectDao<StorySelectionDto>
{
	/// <summary>
	/// StorySelectionテーブル本体のカラム
	/// </summary>
	private enum Key
	{
		m_story_selection__m_story_selection_id,
		m_story_selection__question,
		m_story_selection__bg_file_name,
		m_story_selection__swf_file_name,
	}

	/// <summary>
	/// Stays empty because Query has no "?" placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	/// <summary>
	/// コンストラクター
	/// </summary>
	/// <param name='dbFile'>データベースファイル</param>
	/// <param name='callback'>コールバック</param>
	public StorySelectionDao(IVFResource dbFile, System.Action<StorySelectionDto> callback) : base(dbFile, callback)
	{
	}

	/// <summary>
	/// Query
	/// </summary>
	protected override string Query
	{
		get
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"
			SELECT 
				`m_story_selection`.`m_story_selection_id`	AS	`m_story_selection__m_story_selection_id`, 
				`m_story_selection`.`question`				AS	`m_story_selection__question`, 
				`m_story_selection`.`bg_file_name`			AS	`m_story_selection__bg_file_name`, 
				`m_story_selection`.`swf_file_name`			AS	`m_story_selection__swf_file_name`
			FROM 
				`m_story_selection` 
			WHERE 
				`m_story_selection`.`del_flag` = 0 
			");

			return sb.ToString();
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
	protected override StorySelectionDto GetResult(IList<VFJsonDictionary> result)
	{
		// 質問DTOを生成する
		var StorySelectionDao = this.CreateDto(result);

		return StorySelectionDao;
	}

	/// <summary>
	/// 取得結果から質問DTOを作成する
	/// </summary>
	/// <param name="dataTable">クエリ結果</param>
	/// <returns>ストーリー表示質問のDTO</returns>
	private StorySelectionDto CreateDto(IList<VFJsonDictionary> dataTable)
	{
		// Returns the first non-null row's DTO, and returns null when there are no rows or all are
		// null.
		foreach (var dataRow in dataTable)
		{
			if (dataRow == null)
			{
				continue;
			}

			StorySelectionDto storySelectionDto = new StorySelectionDto();

			// The question is wrapped even when empty, so Question is never null for a returned
			// DTO.
			storySelectionDto.Question = new VFMessage(dataRow.GetString(Key.m_story_selection__question, string.Empty));

			var bgFileName = dataRow.GetString(Key.m_story_selection__bg_file_name, string.Empty);
			// The background texture is set only for a non-empty name, and the name is used
			// without adding ".png".
			if(!string.IsNullOrEmpty(bgFileName)){
				storySelectionDto.BgFileName = new DlTexture(bgFileName);
			}
			// A missing swf name gives an empty string.
			storySelectionDto.SwfFileName		= dataRow.GetString(Key.m_story_selection__swf_file_name, string.Empty);


			return storySelectionDto;
		}
		return null;
	}
}
