/*
 * A vote screen's data: amount, vote counts, early-bonus and rank-bonus details with their dates
 * and links, and the coin or judge-card cost per vote. Dates and links are held as strings.
 */
using System.Collections.Generic;

public class JudgeVoteDto {
	public int Amount { get; set; }
	public List<int> VoteCountList { get; set; }
	public int UseType { get; set; }
	public int EarlyBonusNeedVoteCount { get; set; }
	public string EarlyBonusLimitDate { get; set; }
	public List<JudgeVoteEarlyBonusDto> EarlyBonusDtoList { get; set; }
	public string EarlyBonusDetailUrl { get; set; }
	public List<JudgeVoteRankBonusDto> RankBonusDtoList { get; set; }
	public string RankBonusLimitDate { get; set; }
	public string RankBonusGiveDate { get; set; }
	public string RankBonusDetailUrl { get; set; }

	public int NeedCoinPerVote { get; set; }
	public int NeedJudgeCardPerVote { get; set; }
	public string JudgeCardGetInfoUrl { get; set; }
}
