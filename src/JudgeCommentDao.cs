/*
 * Reads all m_judge_comment rows and groups them into a two-level dictionary: sheet number, then
 * line number, then the list of JudgeCommentDto on that line. The query has no WHERE clause and no
 * parameters, so ParamList returns null. GetResult first creates an inner dictionary for each
 * distinct sheet. It then appends a DTO built by CreateDto to the list for each row's sheet and
 * line.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// JudgeCommentDTOの取得.
/// </summary>
public class JudgeCommentDao : AbstractVFSqliteSelectDao<IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>>>
{
    /// <summary>
    /// Each member must match a column alias in Query exactly, because rows are read with these
    /// members as keys.
    /// </summary>
    private enum Key
    {
        m_judge_comment__judge_comment_id,
        m_judge_comment__comment,
        m_judge_comment__line_number,
        m_judge_comment__sheet_number,
        m_judge_comment__type,
        m_judge_comment__position_x,
        m_judge_comment__position_y,
        m_judge_comment__profile,
        m_judge_comment__size,
        m_judge_comment__display_time,
    }

    /// <summary>
    /// 任意で使用可能.
    /// </summary>
    public JudgeCommentDao(
        IVFResource dbFile,
        Action<IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>>> callback
        )
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// 任意で使用可能.
    /// </summary>
    protected override string Query
    {
        get
        {
            var sql = new StringBuilder();

            // There is no ORDER BY, so comments on the same line keep the order in which their
            // rows are returned.
            sql.Append(
                @"
			SELECT
			    `m_judge_comment`.`judge_comment_id`         			AS `m_judge_comment__judge_comment_id`,
			    `m_judge_comment`.`comment`                        		AS `m_judge_comment__comment`,
			    `m_judge_comment`.`sheet_number`          			   	AS `m_judge_comment__sheet_number`,
			    `m_judge_comment`.`line_number`          			   	AS `m_judge_comment__line_number`,
				`m_judge_comment`.`type`             					AS `m_judge_comment__type`,
			    `m_judge_comment`.`position_x`  	           			AS `m_judge_comment__position_x`,
			    `m_judge_comment`.`position_y`  	           			AS `m_judge_comment__position_y`,
				`m_judge_comment`.`profile` 							AS `m_judge_comment__profile`,
			    `m_judge_comment`.`size`        						AS `m_judge_comment__size`,
			    `m_judge_comment`.`display_time`     					AS `m_judge_comment__display_time`
			FROM
			    `m_judge_comment`
			");

            return sql.ToString();
        }
    }

    /// <summary>
    /// 任意で使用可能.
    /// </summary>
    protected override IList<object> ParamList
    {
        get
        {
            // Returns null because Query has no '?', and the constructor takes no values to bind.
            return null;
        }
    }

    /// <summary>
    /// SQL発行結果の作成.
    /// </summary>
    /// <param name="result">SQLでとってきたもの</param>
    /// <returns>
    /// key ：シート番号、 value : 行番号、 m_judge_comment＝JudgeCommentDto
    /// </returns>
    protected override IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>> GetResult(
        IList<VFJsonDictionary> result
        )
    {
        IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>> dicument = new Dictionary<int, IDictionary<int, IList<JudgeCommentDto>>>();

        foreach (VFJsonDictionary record in result)
        {
            // In the first pass, each distinct sheet number gets an empty inner dictionary. This
            // lets the second pass index dicument by sheet without a missing-key error.
            if (!dicument.ContainsKey(record.GetInt(Key.m_judge_comment__sheet_number)))
            {
                dicument[record.GetInt(Key.m_judge_comment__sheet_number)] = new Dictionary<int, IList<JudgeCommentDto>>();
            }
        }

        foreach (VFJsonDictionary record in result)
        {
            if (!dicument[record.GetInt(Key.m_judge_comment__sheet_number)].ContainsKey(record.GetInt(Key.m_judge_comment__line_number)))
            {
                dicument[record.GetInt(Key.m_judge_comment__sheet_number)][record.GetInt(Key.m_judge_comment__line_number)] = new List<JudgeCommentDto>();
            }
            dicument[record.GetInt(Key.m_judge_comment__sheet_number)][record.GetInt(Key.m_judge_comment__line_number)].Add(CreateDto(record));
        }

        // An empty result gives an empty dictionary, not null.
        return dicument;
    }

    /// <summary>
    /// Dtoの作成.
    /// </summary>
    private JudgeCommentDto CreateDto(VFJsonDictionary record)
    {
        // A null record gives a null DTO instead of throwing here.
        if (record == null)
        {
            return null;
        }

        // create
        return new JudgeCommentDto
        {
            CommentId = record.GetInt(Key.m_judge_comment__judge_comment_id),
            CommentSentence = record.GetString(Key.m_judge_comment__comment),
            CommentSheetNumber = record.GetInt(Key.m_judge_comment__sheet_number),
            CommentLineNumber = record.GetInt(Key.m_judge_comment__line_number),
            CommentType = (CommentType)record.GetInt(Key.m_judge_comment__type),
            CommentPositionX = record.GetInt(Key.m_judge_comment__position_x),
            CommentPositionY = record.GetInt(Key.m_judge_comment__position_y),
            CommentProfile = record.GetString(Key.m_judge_comment__profile),
            CommentLargeScale = (JudgeCommentLargeType)record.GetInt(Key.m_judge_comment__size),
            CommentDisplayTime = record.GetInt(Key.m_judge_comment__display_time),
        };
    }
}
