/// <summary>
/// Values run 1 to 3 and then jump to 8 and 9, so 4 through 7 name no member.
/// </summary>
public enum TransitType
{
	Appli = 1,
	WebView = 2,
	None = 3,
	ChallengeNormal = 8,
	ChallengeLimited = 9,
}
