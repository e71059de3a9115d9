/*
 * Reads every non-deleted selection choice, ordered by sort_number, into StorySelectionChoiceDto
 * objects. The query is not filtered by selection, so choices of all selections come back
 * together, each carrying its StorySelectionId so callers can tell them apart. The answer text is
 * wrapped as a VFMessage, and the swf and se names stay plain strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class StorySelectionChoiceDao : AbstractVFSqliteSelectDao<IList<StorySelectionChoiceDto>>
{
	/// <summary>
	/// StorySelectionChoiceテーブル本体のカラム
	/// </summary>
	private enum Key
	{
		m_story_selection_choice__m_story_selection_choice_id,
		m_story_selection_choice__m_story_selection_id,
		m_story_selection_choice__answer,
		m_story_selection_choice__swf_file_name,
		m_story_selection_choice__se_file_name,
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
	public StorySelectionChoiceDao(IVFResource dbFile, System.Action<IList<StorySelectionChoiceDto>> callback) : base(dbFile, callback)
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
			// Ordering is by sort_number across the whole table, not within each selection.
			sb.Append(@"
			SELECT 
				`m_story_selection_choice`.`m_story_selection_choice_id`	AS	`m_story_selection_choice__m_story_selection_choice_id`, 
				`m_story_selection_choice`.`m_story_selection_id`			AS	`m_story_selection_choice__m_story_selection_id`, 
				`m_story_selection_choice`.`answer`							AS	`m_story_selection_choice__answer`, 
				`m_story_selection_choice`.`swf_file_name`					AS	`m_story_selection_choice__swf_file_name`,
				`m_story_selection_choice`.`se_file_name`					AS	`m_story_selection_choice__se_file_name`
			FROM 
				`m_story_selection_choice` 
			WHERE 
				`m_story_selection_choice`.`del_flag` = 0 
			ORDER BY 
				`m_story_selection_choice`.`sort_number` ASC 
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
	protected override IList<StorySelectionChoiceDto> GetResult(IList<VFJsonDictionary> result)
	{
		// 選択肢DTOのリストを生成する
		var StorySelectionChoiceDto = new List<StorySelectionChoiceDto>();


		//コンテンツ部分の生成
		StorySelectionChoiceDto.AddRange(this.CreateChoiceDto(result));

		// An empty result yields an empty list, never null.
		return StorySelectionChoiceDto;
	}

	/// <summary>
	/// 取得結果から質問DTOを作成する
	/// </summary>
	/// <param name="dataTable">クエリ結果</param>
	/// <returns>ストーリー表示質問選択肢のリスト</returns>
	private IList<StorySelectionChoiceDto> CreateChoiceDto(IList<VFJsonDictionary> dataTable)
	{
		IList<StorySelectionChoiceDto> storySelectionChoiceDto = new List<StorySelectionChoiceDto>();

		// Null rows are skipped, so the list can be shorter than the row count.
		foreach (var dataRow in dataTable)
		{
			if (dataRow == null)
			{
				continue;
			}

			StorySelectionChoiceDto choiceDto = new StorySelectionChoiceDto();

			choiceDto.StorySelectionChoiceId	= dataRow.GetInt(Key.m_story_selection_choice__m_story_selection_choice_id, 0);
			// A missing value falls back to 0. This id is what links a choice to its
			// StorySelectionDto.
			choiceDto.StorySelectionId			= dataRow.GetInt(Key.m_story_selection_choice__m_story_selection_id, 0);
			// A VFMessage is created even when the answer is empty.
			choiceDto.ChoiceText				= new VFMessage(dataRow.GetString(Key.m_story_selection_choice__answer, string.Empty));
			// Missing file names become empty strings. Unlike the image columns elsewhere, no
			// ".png" or other extension is added.
			choiceDto.SwfFileName				= dataRow.GetString(Key.m_story_selection_choice__swf_file_name, string.Empty);
			choiceDto.SeFileName				= dataRow.GetString(Key.m_story_selection_choice__se_file_name, string.Empty);

			storySelectionChoiceDto.Add(choiceDto);
		}

		return storySelectionChoiceDto;
	}
}
