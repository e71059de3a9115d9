/*
 * Calls the judge vote endpoint and turns its reply into a JudgeVoteDto: the vote totals and
 * per-vote costs, then the early bonus list and the rank bonus list with their dates and detail
 * URLs. A missing key leaves 0 or an empty string, and a missing array leaves an empty list, so
 * the lists are never null. CreateVoteCountList is public and static so JudgeVoteExecuteDao reads
 * its per-approach counts through the same code.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員投票画面DAO
/// </summary>
public class JudgeVoteDao : AbstractVFHttpConnectDicDao<JudgeVoteDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		amount,
		vote_count_list,
		use_type,
		need_coin_per_vote,
		need_judge_card_per_vote,
		judge_card_get_info_url,
		early_bonus_need_vote_count,
		early_bonus_limit_date,
		early_bonus_detail_url,
		early_bonus_list,
		rank_bonus_limit_date,
		rank_bonus_give_date,
		rank_bonus_detail_url,
		rank_bonus_list,
		/// <summary>
		/// The keys from here down are read inside each bonus list item, not at the top level.
		/// get_condition_comment, bonus_file_comment, icon_image_file_name and rarity are used by
		/// both bonus lists.
		/// </summary>
		get_condition_comment,
		bonus_file_comment,
		icon_image_file_name,
		rarity,
		approach_name,
		approach_key_name,
		vote_count,
	}

	public JudgeVoteDao(Action<JudgeVoteDto> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeVote; }
	}

	/// <summary>
	/// Lists are read in array order; a missing list gives an empty one.
	/// </summary>
	protected override JudgeVoteDto GetResult(VFJsonDictionary result) {
		JudgeVoteDto ret = new JudgeVoteDto();
		ret.Amount = result.GetInt(JsonKey.amount, 0);
		// CreateVoteCountList returns an empty list when vote_count_list is absent, so
		// VoteCountList is never null here.
		ret.VoteCountList = JudgeVoteDao.CreateVoteCountList(result.GetJsonArray(JsonKey.vote_count_list));
		ret.UseType = result.GetInt(JsonKey.use_type, 0);
		ret.NeedCoinPerVote = result.GetInt(JsonKey.need_coin_per_vote, 0);
		ret.NeedJudgeCardPerVote = result.GetInt(JsonKey.need_judge_card_per_vote, 0);
		ret.JudgeCardGetInfoUrl = result.GetString(JsonKey.judge_card_get_info_url, string.Empty);

		ret.EarlyBonusNeedVoteCount = result.GetInt(JsonKey.early_bonus_need_vote_count, 0);
		// Limit dates are kept as the strings the server sent; nothing here parses them.
		ret.EarlyBonusLimitDate = result.GetString(JsonKey.early_bonus_limit_date, string.Empty);
		ret.EarlyBonusDetailUrl = result.GetString(JsonKey.early_bonus_detail_url, string.Empty);
		// The list is created before the loop, and the null check sits in the loop condition, so a
		// missing early_bonus_list gives an empty list rather than a null one or an exception.
		ret.EarlyBonusDtoList = new List<JudgeVoteEarlyBonusDto>();
		VFJsonArray earlyBonusList = result.GetJsonArray(JsonKey.early_bonus_list);
		for (int i = 0; earlyBonusList != null && i < earlyBonusList.Count; i++) {
			// Each item is read as a dictionary. A DlTexture is built for every item, with an
			// empty file name when icon_image_file_name is missing.
			VFJsonDictionary json = earlyBonusList.GetJsonDic(i);
			ret.EarlyBonusDtoList.Add(new JudgeVoteEarlyBonusDto {
				GetConditionComment = json.GetString(JsonKey.get_condition_comment, string.Empty),
				BonusFileComment = json.GetString(JsonKey.bonus_file_comment, string.Empty),
				EarlyBonusIcon = new DlTexture(json.GetString(JsonKey.icon_image_file_name, string.Empty)),
				Rarity = json.GetInt(JsonKey.rarity, 0),
			});
		}

		ret.RankBonusLimitDate = result.GetString(JsonKey.rank_bonus_limit_date, string.Empty);
		ret.RankBonusGiveDate = result.GetString(JsonKey.rank_bonus_give_date, string.Empty);
		ret.RankBonusDetailUrl = result.GetString(JsonKey.rank_bonus_detail_url, string.Empty);
		// Same pattern as the early bonus list; each item also carries the approach it belongs to
		// and its vote count.
		ret.RankBonusDtoList = new List<JudgeVoteRankBonusDto>();
		VFJsonArray rankBonusList = result.GetJsonArray(JsonKey.rank_bonus_list);
		for (int i = 0; rankBonusList != null && i < rankBonusList.Count; i++) {
			VFJsonDictionary json = rankBonusList.GetJsonDic(i);
			ret.RankBonusDtoList.Add(new JudgeVoteRankBonusDto {
				ApproachName = json.GetString(JsonKey.approach_name, string.Empty),
				ApproachKeyName = json.GetString(JsonKey.approach_key_name, string.Empty),
				VoteCount = json.GetInt(JsonKey.vote_count, 0),
				GetConditionComment = json.GetString(JsonKey.get_condition_comment, string.Empty),
				BonusFileComment = json.GetString(JsonKey.bonus_file_comment, string.Empty),
				RankBonusIcon = new DlTexture(json.GetString(JsonKey.icon_image_file_name, string.Empty)),
				Rarity = json.GetInt(JsonKey.rarity, 0),
			});
		}
		return ret;
	}

	/// <summary>
	/// Vote counts per approach, in array order. The execute DAO reads its counts the same way.
	/// </summary>
	public static List<int> CreateVoteCountList(VFJsonArray array) {
		// Example: [3, 0, 12] gives {3, 0, 12}. Every entry adds one item, with 0 as the fallback,
		// so index i stays on the same approach as in the array.
		List<int> list = new List<int>();
		for (int i = 0; array != null && i < array.Count; i++) {
			list.Add(array.GetInt(i, 0));
		}
		return list;
	}
}
