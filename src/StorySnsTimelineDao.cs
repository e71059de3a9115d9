/*
 * Builds the SQL that reads one timeline's profile fields together with its posts, and lets
 * subclasses change which timeline is read by overriding TimelineCondition. The public constructor
 * supplies a timeline id for the ? that the default condition returns. The protected constructor
 * leaves the parameter list empty, so a subclass that uses it must return a condition that
 * contains no ?. PostColumns is public so that the comment query selects post fields with the same
 * aliases.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// Reads one timeline's header joined with its posts, one row per post in post id order. A
/// timeline without posts still gives its header row.
/// </summary>
public class StorySnsTimelineDao : AbstractStorySnsDao {

	/// <summary>
	/// Empty when built through the protected constructor; otherwise it holds the one timeline id.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySnsTimelineDao (IVFResource dbFile,Action<StorySnsBuildDto> callback,int timelineId) : base(dbFile,callback) {
		_ParamList.Add(timelineId);
	}

	/// <summary>
	/// Adds no parameter, so the subclass's TimelineCondition must pick the timeline itself, as the
	/// MIN subquery of the base-timeline reader does.
	/// </summary>
	protected StorySnsTimelineDao (IVFResource dbFile,Action<StorySnsBuildDto> callback) : base(dbFile,callback) {}

	/// <summary>
	/// The timeline the rows belong to; subclasses may pick it another way.
	/// </summary>
	protected virtual string TimelineCondition {
		// A bare placeholder, so the WHERE compares the timeline id with the value given to the
		// public constructor.
		get { return "?"; }
	}

	protected override string Query {
		get {
			// TimelineCondition is pasted into the text rather than bound, so it must be valid SQL
			// on its own. The timeline column list ends with a comma, and PostColumns starts with
			// a line break and has no trailing comma, so the select list joins cleanly before
			// FROM.
			return @"
SELECT
	`m_story_sns_timeline`.`m_story_sns_timeline_id`            AS `m_story_sns_timeline__m_story_sns_timeline_id`,
	`m_story_sns_timeline`.`name`                               AS `m_story_sns_timeline__name`,
	`m_story_sns_timeline`.`birthday`                           AS `m_story_sns_timeline__birthday`,
	`m_story_sns_timeline`.`location`                           AS `m_story_sns_timeline__location`,
	`m_story_sns_timeline`.`profile_file_name`                  AS `m_story_sns_timeline__profile_file_name`,
	`m_story_sns_timeline`.`profile_thumbnail_file_name`        AS `m_story_sns_timeline__profile_thumbnail_file_name`,
	`m_story_sns_timeline`.`profile_link_icon_file_name`        AS `m_story_sns_timeline__profile_link_icon_file_name`,
	`m_story_sns_timeline`.`friend_link_icon_file_name`         AS `m_story_sns_timeline__friend_link_icon_file_name`,
" + StorySnsTimelineDao.PostColumns + @"
FROM
	`m_story_sns_timeline`
LEFT JOIN
	`m_story_sns_post` ON `m_story_sns_post`.`m_story_sns_timeline_id` = `m_story_sns_timeline`.`m_story_sns_timeline_id`
WHERE
	`m_story_sns_timeline`.`m_story_sns_timeline_id` = " + TimelineCondition + @"
ORDER BY
	`m_story_sns_post__m_story_sns_post_id` ASC
";
		}
	}

	protected override IList<object> ParamList {
		get { return _ParamList; }
	}

	/// <summary>
	/// Post columns, shared with the comment query.
	/// </summary>
	public const string PostColumns = @"
	`m_story_sns_post`.`m_story_sns_post_id`                    AS `m_story_sns_post__m_story_sns_post_id`,
	`m_story_sns_post`.`link_m_story_sns_timeline_id`           AS `m_story_sns_post__link_m_story_sns_timeline_id`,
	`m_story_sns_post`.`title`                                  AS `m_story_sns_post__title`,
	`m_story_sns_post`.`icon_file_name`                         AS `m_story_sns_post__icon_file_name`,
	`m_story_sns_post`.`post_type`                              AS `m_story_sns_post__post_type`,
	`m_story_sns_post`.`location`                               AS `m_story_sns_post__location`,
	`m_story_sns_post`.`post_date`                              AS `m_story_sns_post__post_date`,
	`m_story_sns_post`.`body`                                   AS `m_story_sns_post__body`,
	`m_story_sns_post`.`post_image_file_name`                   AS `m_story_sns_post__post_image_file_name`,
	`m_story_sns_post`.`post_image_thumbnail_file_name`         AS `m_story_sns_post__post_image_thumbnail_file_name`,
	`m_story_sns_post`.`comment_count`                          AS `m_story_sns_post__comment_count`,
	`m_story_sns_post`.`m_effect_set_id`                        AS `m_story_sns_post__m_effect_set_id`,
	`m_story_sns_post`.`trigger_type`                           AS `m_story_sns_post__trigger_type`";
}
