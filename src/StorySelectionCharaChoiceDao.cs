/*
 * Reads every non-deleted character choice, ordered by sort_number, into
 * StorySelectionCharaChoiceDto objects with their images wrapped as DlTexture. The query has no
 * parameters and is not filtered by any selection, so the whole table's live rows come back.
 * GetResult copies the list built by CreateCharaChoiceDto into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// StorySelectionChara選択肢取得用DAO
/// </summary>
public class StorySelectionCharaChoiceDao : AbstractVFSqliteSelectDao<IList<StorySelectionCharaChoiceDto>>
{
	/// <summary>
	/// StorySelectionCharaテーブル選択肢のカラム
	/// </summary>
	private enum Key
	{
		m_story_selection_chara_choice__m_story_selection_chara_choice_id,
		m_story_selection_chara_choice__chara_image_file_name,
		m_story_selection_chara_choice__caption_image_file_name,
		m_story_selection_chara_choice__icon_file_name,
		m_story_selection_chara_choice__sort_number,
	}

	/// <summary>
	/// Stays empty because Query has no "?" placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	/// <summary>
	///  コンストラクター
	/// </summary>
	/// <param name='dbFile'>データベースファイル</param>
	/// <param name='callback'>コールバック</param>
	public StorySelectionCharaChoiceDao( IVFResource dbFile, System.Action<IList<StorySelectionCharaChoiceDto>> callback) : base(dbFile, callback)
	{
	}

	/// <summary>
	/// Query
	/// </summary>
	protected override string Query
	{
		// The ORDER BY on sort_number sets the list order. The same value is also stored in each
		// DTO's SortNumber.
		get
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"
			SELECT 
				`m_story_selection_chara_choice`.`m_story_selection_chara_choice_id`	AS `m_story_selection_chara_choice__m_story_selection_chara_choice_id`, 
				`m_story_selection_chara_choice`.`chara_image_file_name`				AS `m_story_selection_chara_choice__chara_image_file_name`, 
				`m_story_selection_chara_choice`.`caption_image_file_name`				AS `m_story_selection_chara_choice__caption_image_file_name`, 
				`m_story_selection_chara_choice`.`icon_file_name`						AS `m_story_selection_chara_choice__icon_file_name`, 
				`m_story_selection_chara_choice`.`sort_number`							AS `m_story_selection_chara_choice__sort_number` 
			FROM 
				`m_story_selection_chara_choice` 
			WHERE 
				`m_story_selection_chara_choice`.`del_flag` = 0 
			ORDER BY 
				`m_story_selection_chara_choice`.`sort_number` ASC 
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
	protected override IList<StorySelectionCharaChoiceDto> GetResult(IList<VFJsonDictionary> result)
	{
		// キャラクター選択肢DTOのリストを生成する
		var StorySelectionCharaChoiceDto = new List<StorySelectionCharaChoiceDto>();


		//コンテンツ部分の生成
		StorySelectionCharaChoiceDto.AddRange(this.CreateCharaChoiceDto(result));

		// An empty result yields an empty list, never null.
		return StorySelectionCharaChoiceDto;
	}

	/// <summary>
	/// 取得結果からキャラクター選択肢DTOを作成する
	/// </summary>
	/// <param name="dataTable">クエリ結果</param>
	/// <returns>ストーリー表示キャラクター選択肢のリスト</returns>
	private IList<StorySelectionCharaChoiceDto> CreateCharaChoiceDto(IList<VFJsonDictionary> dataTable)
	{
		IList<StorySelectionCharaChoiceDto> storySelectionCharaChoiceDto = new List<StorySelectionCharaChoiceDto>();

		// Null rows are skipped, so the list can be shorter than the row count.
		foreach (var dataRow in dataTable)
		{
			if (dataRow == null)
			{
				continue;
			}

			StorySelectionCharaChoiceDto charaDto = new StorySelectionCharaChoiceDto();

			charaDto.SelectionCharaChoiceId	= dataRow.GetInt(Key.m_story_selection_chara_choice__m_story_selection_chara_choice_id, 0);

			// Each of the three image columns follows the same rule. An empty name leaves the
			// texture unset. Otherwise ".png" is appended unless the name already contains it, so
			// "chara_a" becomes "chara_a.png".
			var imageFileName = dataRow.GetString(Key.m_story_selection_chara_choice__chara_image_file_name, string.Empty);
			if(!string.IsNullOrEmpty(imageFileName)){
				charaDto.ImageFileName = new DlTexture(imageFileName.Contains(".png") ? imageFileName : imageFileName + ".png");
			}
			
			// The caption image column is stored as SuspicionImageFileName.
			var suspicionImageFileName = dataRow.GetString(Key.m_story_selection_chara_choice__caption_image_file_name, string.Empty);
			if(!string.IsNullOrEmpty(suspicionImageFileName)){
				charaDto.SuspicionImageFileName = new DlTexture(suspicionImageFileName.Contains(".png") ? suspicionImageFileName : suspicionImageFileName + ".png");
			}

			var iconFileName = dataRow.GetString(Key.m_story_selection_chara_choice__icon_file_name, string.Empty);
			if(!string.IsNullOrEmpty(iconFileName)){
				charaDto.IconFileName = new DlTexture(iconFileName.Contains(".png") ? iconFileName : iconFileName + ".png");
			}

			// A missing sort_number falls back to 0.
			charaDto.SortNumber				= dataRow.GetInt(Key.m_story_selection_chara_choice__sort_number, 0);

			storySelectionCharaChoiceDto.Add(charaDto);
		}

		return storySelectionCharaChoiceDto;
	}

}
