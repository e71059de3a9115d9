/*
 * Carries the story-map detail for one event: entry and open flags, story name, early-clear text,
 * file counts and reward lists, the rank, and per-rank hurdles.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventStorymapDetailDto
{
	/// <summary>
	/// A public field, while every other member is an auto-property.
	/// </summary>
	public string Rank;

	public string CurrentStoryName { get; set; }

	public bool IsTargetEventOpen { get; set; }

	public bool IsTargetEventEntry { get; set; }

	public string EarlyClearDateText { get; set; }

	public int OtokoFileCount { get; set; }

	public int EventStoryId { get; set; }

	public IList<OtokoFileDto> OtokoFileDtolist { get; set; }

	public List<OtokoFileDto> EarlyClearRewardOtokoFileList { get; set; }

	public List<OtokoFileDto> AllClearRewardOtokoFileList { get; set; }
	
	public List<OtokoFileDto> RankRewardOtokoFileList { get; set; }

	/// <summary>
	/// Same shape as the rankHurdle argument of the achievement popup, which shows one label for
	/// each of S, A, B and C.
	/// </summary>
	public IDictionary<AchievementRank, int> RankHurdle { get; set; }

	public int EventRank { get; set; }
}
