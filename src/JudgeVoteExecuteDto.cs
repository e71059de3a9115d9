/*
 * Result of a vote execution; FAILED is fixed at 99, while SUCCEED and FEVER_END take 0 and 1.
 */
using System.Collections.Generic;

public class JudgeVoteExecuteDto {
	public enum StatusCode {
		SUCCEED,
		FEVER_END, 
		FAILED = 99,
	}
	public StatusCode VoteStatus { get; set; }
	public bool FeverFlag { get; set; }
	public int JudgePlanId { get; set; }
	public int ThisTimeVoteCount { get; set; }
	public int Amount { get; set; }
	public List<int> VoteCountList { get; set; }
}
