/*
 * Holds one judge result: the forecast outcome, the rank, the vote counts, four lists of bonus
 * files (vote, early clear, forecast and ranking) and the comment list.
 */
using System.Collections.Generic;

public class JudgeResultDetailDto {
	public JudgeResultDetailDto() {
	}

	public ForecastStatus ForecastResult { get; set; }

	public int Rank { get; set; }

	public JudgeStatusVoteCountDto VoteCount { get; set; }

	public IList<OtokoFileDto> VoteBonusFileList { get; set; }

	public IList<OtokoFileDto> EarlyClearBonusFileList { get; set; }

	public IList<OtokoFileDto> ForecastBonusFileList { get; set; }

	public IList<OtokoFileDto> RankingBonusFileList { get; set; }

	public JudgeStatusCommentListDto CommentList { get; set; }
}
