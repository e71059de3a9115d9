/*
 * Holds one ranked user's display data, including a flag marking the viewer's own entry.
 */
using LANNEZO.Core;

public class LoveRankingUserDto
{
	public int Rank{ get; set; }

	public IVFMessage UserName{ get; set; }

	public IVFMessage Grade{ get; set; }

	public int VoteCount{ get; set; }

	public bool IsMyRank{ get; set; }

	public IVFTexture MyFile{ get; set; }

	public int PrevBorder{ get; set; }
}
