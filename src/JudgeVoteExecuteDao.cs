using System;
using LANNEZO.Core;

/// <summary>
/// 審査員投票実行DAO
/// </summary>
public class JudgeVoteExecuteDao : AbstractVFHttpConnectDicDao<JudgeVoteExecuteDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		vote_status,
		fever_flag,
		m_judge_plan_id,
		this_time_vote_count,
		amount,
		vote_count_list,
	}

	public JudgeVoteExecuteDao(Action<JudgeVoteExecuteDto> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeVoteExecute; }
	}

	/// <summary>
	/// An empty reply gives null. vote_status is cast with no range check.
	/// </summary>
	protected override JudgeVoteExecuteDto GetResult(VFJsonDictionary result) {
		if (result == null || result.Count == 0)
			return null;

		JudgeVoteExecuteDto ret = new JudgeVoteExecuteDto();
		ret.VoteStatus = (JudgeVoteExecuteDto.StatusCode)result.GetInt(JsonKey.vote_status, (int)JudgeVoteExecuteDto.StatusCode.FAILED);
		ret.FeverFlag = result.GetBool(JsonKey.fever_flag, false);
		ret.JudgePlanId = result.GetInt(JsonKey.m_judge_plan_id, 0);
		ret.ThisTimeVoteCount = result.GetInt(JsonKey.this_time_vote_count, 0);
		ret.Amount = result.GetInt(JsonKey.amount, 0);
		ret.VoteCountList = JudgeVoteDao.CreateVoteCountList(result.GetJsonArray(JsonKey.vote_count_list));
		return ret;
	}
}
