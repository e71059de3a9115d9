/// <summary>
/// 達成ランク
/// <para>The server sends the rank as a number; 0 and unknown numbers name no member.</para>
/// </summary>
public enum AchievementRank
{
	C = 1,
	B = 2,
	A = 3,
	S = 4,
}
