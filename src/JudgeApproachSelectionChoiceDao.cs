/*
 * Loads every m_judge_approach_choice row whose del_flag is 0 and turns each into a
 * JudgeApproachSelectionChoiceDto. Each DTO holds the row's id, up to three DlTexture images and a
 * color string. The query takes no parameters, so ParamList is an empty list. GetResult hands the
 * raw rows to CreateCharaChoiceDto, which builds one DTO per non-null row, and copies them into
 * the list that becomes the result.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 判定前選択画面選択肢用Dao.
/// </summary>
public class JudgeApproachSelectionChoiceDao : AbstractVFSqliteSelectDao<IList<JudgeApproachSelectionChoiceDto>>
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
        m_judge_approach_choice__m_judge_approach_choice_id,
        m_judge_approach_choice__choice_button_image_file_name,
        m_judge_approach_choice__chara_standing_pose_file_name,
        m_judge_approach_choice__chara_name_file_name,
        m_judge_approach_choice__color,
    }

    /// <summary>
    /// Param List.
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// JudgeApproachSelectionChoiceDao
    /// </summary>
    /// <param name="dbFile"> DBファイルの中身 </param>
    /// <param name="callback">callback</param>
    public JudgeApproachSelectionChoiceDao(
        IVFResource dbFile,
        Action<IList<JudgeApproachSelectionChoiceDto>> callback)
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

            // There is no ORDER BY, so the order of the choices follows the order of the returned
            // rows, and nothing here sorts them.
            sql.Append(
                @"
			SELECT
				`m_judge_approach_choice`.`m_judge_approach_choice_id`			AS `m_judge_approach_choice__m_judge_approach_choice_id`,
				`m_judge_approach_choice`.`choice_button_image_file_name`		AS `m_judge_approach_choice__choice_button_image_file_name`,
				`m_judge_approach_choice`.`chara_standing_pose_file_name`		AS `m_judge_approach_choice__chara_standing_pose_file_name`,
				`m_judge_approach_choice`.`chara_name_file_name`				AS `m_judge_approach_choice__chara_name_file_name`,
				`m_judge_approach_choice`.`color`								AS `m_judge_approach_choice__color`
			FROM
				`m_judge_approach_choice`
			WHERE
				`m_judge_approach_choice`.`del_flag` = 0
			");

            return sql.ToString();
        }
    }

    /// <summary>
    /// paramter setting.
    /// </summary>
    protected override IList<object> ParamList
    {
        // Returns the empty list created with the object, which matches a query that has no '?'
        // placeholders.
        get { return _ParamList; }
    }

    /// <summary>
    /// データの設定.
    /// </summary>
    /// <param name="result">SQLでとってきたもの</param>
    /// <returns>選択肢のリスト</returns>
    protected override IList<JudgeApproachSelectionChoiceDto> GetResult(
        IList<VFJsonDictionary> result)
    {
        // An empty result gives an empty list, not null.
        List<JudgeApproachSelectionChoiceDto> charaChoiceList = new List<JudgeApproachSelectionChoiceDto>();
        charaChoiceList.AddRange(CreateCharaChoiceDto(result));
        return charaChoiceList;
    }

    /// <summary>
    /// Createcharachoicedtoの作成.
    /// </summary>
    /// <param name="dataTable">データテーブル</param>
    /// <returns>The create charachoicedto.</returns>
    private IList<JudgeApproachSelectionChoiceDto> CreateCharaChoiceDto(IList<VFJsonDictionary> dataTable)
    {
        IList<JudgeApproachSelectionChoiceDto> charaChoiceList = new List<JudgeApproachSelectionChoiceDto>();

        foreach (VFJsonDictionary dataRow in dataTable)
        {
            // Null rows are skipped, so the list can hold fewer entries than there are rows.
            if (dataRow == null)
            {
                continue;
            }

            JudgeApproachSelectionChoiceDto charaChoice = new JudgeApproachSelectionChoiceDto();
            charaChoice.ChoiceId = dataRow.GetInt(Key.m_judge_approach_choice__m_judge_approach_choice_id);

            string choiceButtonFileName = dataRow.GetString(Key.m_judge_approach_choice__choice_button_image_file_name);
            // A null or empty name leaves ChoiceButtonFileName unassigned and creates no texture.
            // Otherwise ".png" is appended unless the name already contains it, so "btn_a" becomes
            // "btn_a.png".
            if (!string.IsNullOrEmpty(choiceButtonFileName))
            {
                charaChoice.ChoiceButtonFileName = new DlTexture(
                    choiceButtonFileName.Contains(".png") ? choiceButtonFileName : choiceButtonFileName + ".png");
            }

            string charaStandingPoseFileName = dataRow.GetString(Key.m_judge_approach_choice__chara_standing_pose_file_name);
            // Same rule as the button image: a null or empty name leaves CharaStandingPoseFileName
            // unassigned.
            if (!string.IsNullOrEmpty(charaStandingPoseFileName))
            {
                charaChoice.CharaStandingPoseFileName = new DlTexture(
                    charaStandingPoseFileName.Contains(".png") ? charaStandingPoseFileName : charaStandingPoseFileName + ".png");
            }

            // Same rule again: a null or empty name leaves CharaNameFileName unassigned.
            string charaNameFileName = dataRow.GetString(Key.m_judge_approach_choice__chara_name_file_name);
            if (!string.IsNullOrEmpty(charaNameFileName))
            {
                charaChoice.CharaNameFileName = new DlTexture(
                    charaNameFileName.Contains(".png") ? charaNameFileName : charaNameFileName + ".png");
            }

            // The color is stored as the raw string from the row, and no conversion happens here.
            charaChoice.CharaColorCode = dataRow.GetString(Key.m_judge_approach_choice__color);

            charaChoiceList.Add(charaChoice);
        }
        return charaChoiceList;
    }
}
