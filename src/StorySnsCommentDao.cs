/*
 * Builds the SQL that reads one post and its comments, reusing the post columns of the timeline
 * query so both queries give post fields under the same aliases. The post id passed to the
 * constructor is the only parameter. Because of the LEFT JOIN, a post with no comments still gives
 * one row whose comment columns are all null, and a post id that matches nothing gives no rows.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// Reads one post joined with its comments, one row per comment in comment id order.
/// </summary>
public class StorySnsCommentDao : AbstractStorySnsDao {

	/// <summary>
	/// Holds only the post id, which the single ? placeholder in the query takes.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySnsCommentDao (IVFResource dbFile,Action<StorySnsBuildDto> callback,int postId) : base(dbFile,callback) {
		_ParamList.Add(postId);
	}

	protected override string Query {
		get {
			// PostColumns starts with a line break and ends without a comma, so it fits after
			// SELECT and before the comma that follows. On the one row of a post without comments,
			// the sort key is null.
			return @"
SELECT" + StorySnsTimelineDao.PostColumns + @",
	`m_story_sns_comment`.`m_story_sns_comment_id`              AS `m_story_sns_comment__m_story_sns_comment_id`,
	`m_story_sns_comment`.`name`                                AS `m_story_sns_comment__name`,
	`m_story_sns_comment`.`icon_file_name`                      AS `m_story_sns_comment__icon_file_name`,
	`m_story_sns_comment`.`body`                                AS `m_story_sns_comment__body`,
	`m_story_sns_comment`.`comment_date`                        AS `m_story_sns_comment__comment_date`,
	`m_story_sns_comment`.`link_m_story_sns_timeline_id`        AS `m_story_sns_comment__link_m_story_sns_timeline_id`,
	`m_story_sns_comment`.`m_effect_set_id`                     AS `m_story_sns_comment__m_effect_set_id`
FROM
	`m_story_sns_post`
LEFT JOIN
	`m_story_sns_comment` ON `m_story_sns_comment`.`m_story_sns_post_id` = `m_story_sns_post`.`m_story_sns_post_id`
WHERE
	`m_story_sns_post`.`m_story_sns_post_id` = ?
ORDER BY
	`m_story_sns_comment__m_story_sns_comment_id` ASC
";
		}
	}

	protected override IList<object> ParamList {
		get { return _ParamList; }
	}
}
