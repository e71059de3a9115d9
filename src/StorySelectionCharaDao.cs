/*
 * Reads the live character-selection row and builds one StorySelectionCharaDto from it. The query
 * has no parameters and no ORDER BY, so when several rows are live, the one used is whichever
 * SQLite returns first. The heroine image becomes a DlTexture, while the two fade-in names stay
 * plain strings with ".png" ensured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANNEZO.Sqlite;
using LANNEZO.Core;

/// <summary>
/// StorySelectionChara取得用DAO
/// </summary>
public class StorySelectionCharaDao : AbstractVFSqliteSelectDao<StorySelectionCharaDto>
{
	/// <summary>
	/// StorySelectionCharaテーブル本体のカラム
	/// </summary>
	private enum Key
	{
		m_story_selection_chara__m_story_selection_chara_id,
		m_story_selection_chara__heroine_image_file_name,
		m_story_selection_chara__question,
		m_story_selection_chara__fade_in_image_file_name_top,
		m_story_selection_chara__fade_in_image_file_name_bottom,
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
	public StorySelectionCharaDao(IVFResource dbFile, System.Action<StorySelectionCharaDto> callback) : base(dbFile, callback)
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
			// Without ORDER BY, the row order is whatever SQLite produces, and CreateCharaDto
			// takes the first non-null row.
			sb.Append(@"
			SELECT
				`m_story_selection_chara`.`m_story_selection_chara_id`	AS `m_story_selection_chara__m_story_selection_chara_id`,
				`m_story_selection_chara`.`heroine_image_file_name`		AS `m_story_selection_chara__heroine_image_file_name`,
				`m_story_selection_chara`.`question`					AS `m_story_selection_chara__question`,
				`m_story_selection_chara`.`fade_in_image_file_name_top`	AS `m_story_selection_chara__fade_in_image_file_name_top`,
				`m_story_selection_chara`.`fade_in_image_file_name_bottom`	AS `m_story_selection_chara__fade_in_image_file_name_bottom`
			FROM
				`m_story_selection_chara`
			WHERE
				`m_story_selection_chara`.`del_flag` = 0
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
	protected override StorySelectionCharaDto GetResult(IList<VFJsonDictionary> result)
	{
		// キャラクターDTOを生成する
		var StorySelectionCharaDto = this.CreateCharaDto(result);

		return StorySelectionCharaDto;
	}

	/// <summary>
	/// 取得結果からキャラクターDTOを作成する
	/// </summary>
	/// <param name="dataTable">クエリ結果</param>
	/// <returns>ストーリー表示キャラクターのDTO</returns>
	private StorySelectionCharaDto CreateCharaDto(IList<VFJsonDictionary> dataTable)
	{
		// Returns from inside the loop on the first non-null row, so any later rows are ignored.
		// It returns null when every row is null or there are none.
		foreach (var dataRow in dataTable)
		{
			if (dataRow == null)
			{
				continue;
			}

			StorySelectionCharaDto charaDto = new StorySelectionCharaDto();

			var imageFileName = dataRow.GetString(Key.m_story_selection_chara__heroine_image_file_name, string.Empty);
			if(!string.IsNullOrEmpty(imageFileName)){
				// ".png" is appended unless the name already contains it, so "heroine" becomes
				// "heroine.png". An empty name leaves the texture unset.
				charaDto.HeroineImageFileName = new DlTexture(imageFileName.Contains(".png") ? imageFileName : imageFileName + ".png");
			}
			// A missing question gives an empty string, not null.
			charaDto.Question = dataRow.GetString(Key.m_story_selection_chara__question, string.Empty);

			var fileNameTop = dataRow.GetString(Key.m_story_selection_chara__fade_in_image_file_name_top, string.Empty);
			if(!string.IsNullOrEmpty(fileNameTop)){
				// The fade-in names are kept as strings rather than textures. The same ".png" rule
				// applies, and empty names leave the fields unset.
				charaDto.FadeInImageFileNameTop = fileNameTop.Contains(".png") ? fileNameTop : fileNameTop + ".png";
			}

			var fileNameBottom = dataRow.GetString(Key.m_story_selection_chara__fade_in_image_file_name_bottom, string.Empty);
			if(!string.IsNullOrEmpty(fileNameBottom)){
				charaDto.FadeInImageFileNameBottom = fileNameBottom.Contains(".png") ? fileNameBottom : fileNameBottom + ".png";
			}

			return charaDto;
		}
		return null;
	}
}
