/*
 * Builds a VoteRankingBonusTabDto from the WebCgi.VoteRankingBonus response. It holds the judging
 * term and bonus date as strings, plus a list of per-rank bonuses that GetBonusList makes from the
 * ranking_bonus_list array. Empty input at either level yields null rather than an empty object or
 * list.
 */
using System.Collections;
using System.Collections.Generic;

public class VoteRankingBonusDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<VoteRankingBonusTabDto>
{
	public VoteRankingBonusDao(System.Action<VoteRankingBonusTabDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.VoteRankingBonus;
		}
	}

	protected override bool IsShowIndicator
	{
		get
		{
			return true;
		}
	}

	protected override bool IsHideIndicator
	{
		get
		{
			return true;
		}
	}

	protected override VoteRankingBonusTabDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		if (result == null || result.Count == 0)
		{
			return null;
		}
		return new VoteRankingBonusTabDto
		{
			JudgeOpenTerm = result.GetString(Key.judge_open_term, string.Empty),
			BonusGiveDate = result.GetString(Key.bonus_give_date, string.Empty),
			BonusList = GetBonusList(result.GetJsonArray(Key.ranking_bonus_list))
		};
	}

	private IList<VoteRankingBonusDto> GetBonusList(LANNEZO.Core.VFJsonArray result)
	{
		if (result == null || result.Count == 0)
		{
			// A missing or empty array leaves BonusList null, not an empty list.
			return null;
		}
		IList<VoteRankingBonusDto> list = new List<VoteRankingBonusDto>();
		for (int i = 0; i < result.Count; i++)
		{
			VoteRankingBonusDto voteRankingBonusDto = new VoteRankingBonusDto();
			LANNEZO.Core.VFJsonDictionary jsonDic = result.GetJsonDic(i);
			// Each entry wraps its body text in a VFMessage and its icon file name in a DlTexture;
			// a missing rank_max reads as 0.
			voteRankingBonusDto.Body = new LANNEZO.Core.VFMessage(jsonDic.GetString(Key.body, string.Empty));
			voteRankingBonusDto.Icon = new DlTexture(jsonDic.GetString(Key.icon_file_name, string.Empty));
			voteRankingBonusDto.RankMax = jsonDic.GetInt(Key.rank_max, 0);
			list.Add(voteRankingBonusDto);
		}
		return list;
	}

	private enum Key
	{
		judge_open_term,
		bonus_give_date,
		ranking_bonus_list,
		icon_file_name,
		body,
		rank_max
	}
}
