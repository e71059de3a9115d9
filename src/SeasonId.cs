/// <summary>
/// Values run 1 through 9 with no zero member, so the default enum value names no season.
/// </summary>
public enum SeasonId
{
	DoubtPart = 1,
	LovePart = 2,
	Event = 3,
	CharaFile = 4,
	DoubtTwo = 5,
	Promotion = 6,
	Judge = 7,
	Sequel = 8,
	DoubtThree = 9,
}
