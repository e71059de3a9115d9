using System;

using LANNEZO.Core;

/// <summary>
/// Reads the home timeline: the one with the lowest id.
/// </summary>
public class StorySnsBaseTimelineDao : StorySnsTimelineDao {

	public StorySnsBaseTimelineDao (IVFResource dbFile,Action<StorySnsBuildDto> callback) : base(dbFile,callback) {}

	protected override string TimelineCondition {
		get { return "(SELECT MIN(`m_story_sns_timeline_id`) FROM `m_story_sns_timeline`)"; }
	}
}
