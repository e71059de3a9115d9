/// <summary>
/// Normal is 1 and Limited is 2, so the default enum value 0 names neither.
/// </summary>
public enum ChallengeTabType
{
	Normal = 1,
	Limited = 2,
}
