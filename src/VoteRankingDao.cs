/*
 * Parses the WebCgi.VoteRanking response into a VoteRankingDto with the player's own ranking, a
 * list of ranking borders and a list of ranked users. GetResult fills the top-level fields and
 * hands the two arrays to GetBorderList and GetUserRankList. Each of those returns null for a
 * missing or empty array. An empty image name falls back to VoteRankingTexture.MyFileDefault.
 */
using System.Collections;
using System.Collections.Generic;

public class VoteRankingDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<VoteRankingDto>
{
	public VoteRankingDao(System.Action<VoteRankingDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.VoteRanking;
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

	protected override VoteRankingDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		if (result == null || result.Count == 0)
		{
			return null;
		}
		VoteRankingDto voteRanking = new VoteRankingDto();
		voteRanking.Rank = result.GetInt(Key.rank, 0);
		// At the top level vote_count is an object whose amount field holds the count, while in
		// rank_list entries the same key is a plain integer.
		voteRanking.VoteCount = result.GetJsonDic(Key.vote_count).GetInt(Key.amount, 0);
		// The update time is shown under a fixed Japanese heading meaning ranking update time,
		// with a newline between them.
		voteRanking.UpdateDate = new LANNEZO.Core.VFMessage("ランキング更新時間\n" + result.GetString(Key.ranking_update_date, string.Empty));
		voteRanking.AnnounceDate = new LANNEZO.Core.VFMessage(result.GetString(Key.announce_date, string.Empty));
		voteRanking.IsCalculating = result.GetBool(Key.calculating_flag, false);
		voteRanking.IsWithinBonusRange = result.GetBool(Key.within_bonus_range_flag, false);
		// An empty or absent image name marks the player's image as unset and uses the default
		// texture instead.
		if (!string.IsNullOrEmpty(result.GetString(Key.my_file_image_name, string.Empty)))
		{
			voteRanking.IsMyFileSet = true;
			voteRanking.MyFile = new DlTexture(result.GetString(Key.my_file_image_name, string.Empty));
		}
		else
		{
			voteRanking.IsMyFileSet = false;
			voteRanking.MyFile = VoteRankingTexture.MyFileDefault;
		}
		voteRanking.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));
		voteRanking.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));
		// DisplayBorderId is read from display_target_range_type, the same kind of value that each
		// border carries in BorderId as target_range_type.
		voteRanking.DisplayBorderId = result.GetInt(Key.display_target_range_type, 0);
		return voteRanking;
	}

	private IList<VoteRankingBorderDto> GetBorderList(LANNEZO.Core.VFJsonArray result)
	{
		if (result == null || result.Count == 0)
		{
			return null;
		}
		IList<VoteRankingBorderDto> list = new List<VoteRankingBorderDto>();
		int num = 0;
		for (int i = 0; i < result.Count; i++)
		{
			VoteRankingBorderDto voteRankingBorderDto = new VoteRankingBorderDto();
			LANNEZO.Core.VFJsonDictionary jsonDic = result.GetJsonDic(i);
			voteRankingBorderDto.BorderId = jsonDic.GetInt(Key.target_range_type, 0);
			voteRankingBorderDto.BorderBody = new LANNEZO.Core.VFMessage(jsonDic.GetString(Key.display_text, string.Empty));
			// SortNumber is the entry's position in the array, so the first border gets 0 and the
			// third gets 2; num always equals i.
			voteRankingBorderDto.SortNumber = num;
			// The integer is cast to BorderPositionType without a range check, so an undefined
			// number is kept as it is and a missing one becomes 0.
			voteRankingBorderDto.ScrollPosition = (BorderPositionType)jsonDic.GetInt(Key.scroll_view_position_type, 0);
			voteRankingBorderDto.IsSelectable = jsonDic.GetBool(Key.selectable_flag, false);
			list.Add(voteRankingBorderDto);
			num++;
		}
		return list;
	}

	private IList<VoteRankingUserDto> GetUserRankList(LANNEZO.Core.VFJsonArray result)
	{
		if (result == null || result.Count == 0)
		{
			return null;
		}
		IList<VoteRankingUserDto> list = new List<VoteRankingUserDto>();
		for (int i = 0; i < result.Count; i++)
		{
			VoteRankingUserDto voteRankingUserDto = new VoteRankingUserDto();
			LANNEZO.Core.VFJsonDictionary jsonDic = result.GetJsonDic(i);
			voteRankingUserDto.Rank = jsonDic.GetInt(Key.rank, 0);
			// The honorific さん is appended to every name, so a missing name still yields just さん.
			voteRankingUserDto.UserName = new LANNEZO.Core.VFMessage(jsonDic.GetString(Key.name, string.Empty) + "さん");
			voteRankingUserDto.VoteCount = jsonDic.GetInt(Key.vote_count, 0);
			voteRankingUserDto.IsMyRank = jsonDic.GetBool(Key.myrank_flag, false);
			if (!string.IsNullOrEmpty(jsonDic.GetString(Key.my_file_image_name, string.Empty)))
			{
				voteRankingUserDto.MyFile = new DlTexture(jsonDic.GetString(Key.my_file_image_name, string.Empty));
			}
			else
			{
				voteRankingUserDto.MyFile = VoteRankingTexture.MyFileDefault;
			}
			voteRankingUserDto.PrevBorder = jsonDic.GetInt(Key.prev_border, 0);
			// Grade is set only when the text is non-empty; otherwise it keeps its default.
			if (!string.IsNullOrEmpty(jsonDic.GetString(Key.grade, string.Empty)))
			{
				voteRankingUserDto.Grade = new LANNEZO.Core.VFMessage(jsonDic.GetString(Key.grade, string.Empty));
			}
			list.Add(voteRankingUserDto);
		}
		return list;
	}

	private enum Key
	{
		rank,
		vote_count,
		amount,
		my_file_image_name,
		ranking_update_date,
		display_target_range_type,
		calculating_flag,
		announce_date,
		within_bonus_range_flag,
		border_list,
		target_range_type,
		display_text,
		scroll_view_position_type,
		selectable_flag,
		rank_list,
		name,
		myrank_flag,
		prev_border,
		grade
	}
}
