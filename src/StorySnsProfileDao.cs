/*
 * Builds the SQL for every profile entry of one timeline, sorted by profile id, with the timeline
 * id from the constructor as the single parameter. There is no join here, so a timeline without
 * entries gives no rows at all, not even a header row.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// Reads the profile entries of one timeline in profile id order.
/// </summary>
public class StorySnsProfileDao : AbstractStorySnsDao {

	/// <summary>
	/// Holds only the timeline id, bound to the one ? in the query.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySnsProfileDao (IVFResource dbFile,Action<StorySnsBuildDto> callback,int timelineId) : base(dbFile,callback) {
		_ParamList.Add(timelineId);
	}

	protected override string Query {
		get {
			return @"
SELECT
	`m_story_sns_profile`.`m_story_sns_profile_id`              AS `m_story_sns_profile__m_story_sns_profile_id`,
	`m_story_sns_profile`.`profile_category_name`               AS `m_story_sns_profile__profile_category_name`,
	`m_story_sns_profile`.`icon_file_name`                      AS `m_story_sns_profile__icon_file_name`,
	`m_story_sns_profile`.`body`                                AS `m_story_sns_profile__body`,
	`m_story_sns_profile`.`m_effect_set_id`                     AS `m_story_sns_profile__m_effect_set_id`
FROM
	`m_story_sns_profile`
WHERE
	`m_story_sns_profile`.`m_story_sns_timeline_id` = ?
ORDER BY
	`m_story_sns_profile__m_story_sns_profile_id` ASC
";
		}
	}

	protected override IList<object> ParamList {
		get { return _ParamList; }
	}
}
