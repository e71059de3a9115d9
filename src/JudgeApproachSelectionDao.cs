/*
 * Reads m_judge_approach rows whose del_flag is 0 and builds one JudgeApproachSelectionDto of up
 * to three DlTexture images from the first non-null row. The query has no parameters and no ORDER
 * BY, so ParamList is an empty list and the row used is the first one returned. GetResult
 * delegates to CreateCharaDto and passes its value on unchanged, null included.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 判定前選択画面用Dao.
/// </summary>
public class JudgeApproachSelectionDao : AbstractVFSqliteSelectDao<JudgeApproachSelectionDto>
{
    /// <summary>
    /// key.
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Each member must match a column alias in Query exactly, because rows are read with these
        /// members as keys.
        /// </summary>
        m_judge_approach__m_judge_approach_id,
        m_judge_approach__background_image_file_name,
        m_judge_approach__theme_image_file_name,
        m_judge_approach__chara_lineup_image_file_name,
    }

    /// <summary>
    /// Param List.
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// JudgeApproachSelectionDao
    /// </summary>
    /// <param name="dbFile">DBファイルの中身</param>
    /// <param name="callback">callback</param>
    public JudgeApproachSelectionDao(
        IVFResource dbFile,
        Action<JudgeApproachSelectionDto> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// Query.
    /// </summary>
    protected override string Query
    {
        get
        {
            var sql = new StringBuilder();

            sql.Append(
                @"
			SELECT
				`m_judge_approach`.`m_judge_approach_id`			AS `m_judge_approach__m_judge_approach_id`,
				`m_judge_approach`.`background_image_file_name`		AS `m_judge_approach__background_image_file_name`,
				`m_judge_approach`.`theme_image_file_name`			AS `m_judge_approach__theme_image_file_name`,
				`m_judge_approach`.`chara_lineup_image_file_name`	AS `m_judge_approach__chara_lineup_image_file_name`
			FROM
				`m_judge_approach`
			WHERE
				`m_judge_approach`.`del_flag` = 0
			");

            return sql.ToString();
        }
    }

    /// <summary>
    /// paramter setting.
    /// </summary>
    protected override IList<object> ParamList
    {
        get { return _ParamList; }
    }

    /// <summary>
    /// データの設定.
    /// </summary>
    /// <param name="result">SQLでとってきたもの</param>
    /// <returns>判定前選択画面のデータ</returns>
    protected override JudgeApproachSelectionDto GetResult(
        IList<VFJsonDictionary> result)
    {
        return CreateCharaDto(result);
    }

    /// <summary>
    /// Returns as soon as one DTO is built, so any later rows are ignored. An empty table, or one
    /// where every row is null, gives null.
    /// </summary>
    private JudgeApproachSelectionDto CreateCharaDto(IList<VFJsonDictionary> dataTable)
    {
        foreach (VFJsonDictionary dataRow in dataTable)
        {
            // A null row is skipped and the next row is tried instead.
            if (dataRow == null)
            {
                continue;
            }

            JudgeApproachSelectionDto charaChoiceIndex = new JudgeApproachSelectionDto();

            string backgroundImageFileName = dataRow.GetString(Key.m_judge_approach__background_image_file_name);
            // A null or empty name leaves BackgroundImageFile unset. Otherwise ".png" is appended
            // unless it is already contained, so "bg_01" becomes "bg_01.png".
            if (!string.IsNullOrEmpty(backgroundImageFileName))
            {
                charaChoiceIndex.BackgroundImageFile = new DlTexture(
                    backgroundImageFileName.Contains(".png") ? backgroundImageFileName : backgroundImageFileName + ".png");
            }

            string themeImageFileName = dataRow.GetString(Key.m_judge_approach__theme_image_file_name);
            // Same rule as the background: a null or empty name leaves ThemeImageFile unset.
            if (!string.IsNullOrEmpty(themeImageFileName))
            {
                charaChoiceIndex.ThemeImageFile = new DlTexture(
                    themeImageFileName.Contains(".png") ? themeImageFileName : themeImageFileName + ".png");
            }

            string charalineupImageFileName = dataRow.GetString(Key.m_judge_approach__chara_lineup_image_file_name);
            // Same rule: a null or empty name leaves CharalineupImageFile unset.
            if (!string.IsNullOrEmpty(charalineupImageFileName))
            {
                charaChoiceIndex.CharalineupImageFile = new DlTexture(
                    charalineupImageFileName.Contains(".png") ? charalineupImageFileName : charalineupImageFileName + ".png");
            }
            // This return sits inside the loop and ends it after the first usable row.
            return charaChoiceIndex;
        }

        // Reached only when no non-null row exists, and then null becomes the result.
        return null;
    }
}
