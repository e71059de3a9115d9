/*
 * Carries three item counts and the event list that the event part reads to build one thumbnail
 * per entry.
 */
using System.Collections.Generic;

public class StoryMapEventTabDto
{
	public int TimerStopItemCount { get; set; }

	public int FiftyFiftyItemCount { get; set; }

	public int TenFoldFeverItemCount { get; set; }

	public IList<StoryMapEventDto> EventList { get; set; }
}
