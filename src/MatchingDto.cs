/*
 * Bundles the data a matching screen shows: the viewer's rank, votes and grade, lists of
 * characters, borders and ranked users, the ids to display, dates and a calculating flag.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class MatchingDto
{
	public int Rank{ get; set; }

	public int VoteCount{ get; set; }

	public IVFMessage Grade{ get; set; }

	public int BestMatchCharaId{ get; set; }

	public IVFMessage UpdateDate{ get; set; }

	public IList<MatchingCharaDto> CharaList{ get; set; }

	public IList<MatchingBorderDto> BorderList{ get; set; }

	public IList<LoveRankingUserDto> UserRankList{ get; set; }

	public int DisplayCharaId{ get; set; }

	public int DisplayBorderId{ get; set; }

	public IVFMessage AnnounceDate{ get; set; }

	public bool IsCalculating{ get; set; }

	public IVFTexture MyFile{ get; set; }
}
