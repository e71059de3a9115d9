/// <summary>
/// Popular is 0, and the other four tabs use the same numbers as the same-named SeasonId members,
/// which leaves a gap from 4 to 7.
/// </summary>
public enum StoryMapTab
{
	Popular = 0,
	DoubtPart = 1,
	LovePart = 2,
	Event = 3,
	Sequel = 8,
}
