/*
 * Carries the rank letter and item count that pick the background and label of the achievement
 * popup.
 */
using LANNEZO.Core;

public class EventStoryMapAchivementDto
{

	public string Rank
	{
		get; set;
	}
	
	public int GetItemCount
	{
		get; set;
	}

}
