/*
 * Carries one ranking row: rank, name, score, an own-row flag, a file texture and a previous
 * border value.
 */
using LANNEZO.Core;

public class EventRankingUserDto
{

	public int Rank
	{
		get; set;
	}

	public IVFMessage UserName
	{
		get; set;
	}

	public int EventMotedoScore
	{
		get; set;
	}

	public bool IsMyRank
	{
		get; set;
	}

	public IVFTexture MyFile
	{
		get; set;
	}

	public int PrevBorder
	{
		get; set;
	}
}
