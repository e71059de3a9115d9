/*
 * Builds the SQL for the friend links of one timeline. Each row gives the linked timeline id, a
 * name, an icon file and a mutual friend count, in link id order. The timeline id passed to the
 * constructor is the only parameter, and a timeline without links gives no rows.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// Reads the friend links of one timeline in link id order.
/// </summary>
public class StorySnsTimelineLinkDao : AbstractStorySnsDao {

	/// <summary>
	/// Holds only the timeline id, which fills the single ? placeholder in the WHERE clause.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySnsTimelineLinkDao (IVFResource dbFile,Action<StorySnsBuildDto> callback,int timelineId) : base(dbFile,callback) {
		_ParamList.Add(timelineId);
	}

	protected override string Query {
		get {
			return @"
SELECT
	`m_story_sns_timeline_link`.`m_story_sns_timeline_link_id`  AS `m_story_sns_timeline_link__m_story_sns_timeline_link_id`,
	`m_story_sns_timeline_link`.`link_m_story_sns_timeline_id`  AS `m_story_sns_timeline_link__link_m_story_sns_timeline_id`,
	`m_story_sns_timeline_link`.`name`                          AS `m_story_sns_timeline_link__name`,
	`m_story_sns_timeline_link`.`icon_file_name`                AS `m_story_sns_timeline_link__icon_file_name`,
	`m_story_sns_timeline_link`.`mutual_friend_count`           AS `m_story_sns_timeline_link__mutual_friend_count`
FROM
	`m_story_sns_timeline_link`
WHERE
	`m_story_sns_timeline_link`.`m_story_sns_timeline_id` = ?
ORDER BY
	`m_story_sns_timeline_link__m_story_sns_timeline_link_id` ASC
";
		}
	}

	protected override IList<object> ParamList {
		get { return _ParamList; }
	}
}
