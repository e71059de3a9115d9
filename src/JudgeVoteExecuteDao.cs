/*
 * Sends a judge vote and reads the reply into a JudgeVoteExecuteDto holding the status, fever
 * flag, plan id, this vote's count and the updated totals. Besides the returned DTO, it writes the
 * vote campaign and the early bonus file list into SessionManager.Judge. Both are replaced on
 * every non-empty reply, so they hold only the latest vote's results. Per-approach counts go
 * through JudgeVoteDao.CreateVoteCountList, the same reader the vote screen uses.
 */
using System;
using System.Collections.Generic;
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
		vote_campaign,
		vote_bonus_id,
		popup_background_file_name,
		stamp_list,
		get_stamp_list,
		stamp_index,
		stamp_x,
		stamp_y,
		stamp_icon_file_name,
		stamp_caption,
		next_stamp_index,
		next_stamp_caption,
		vote_bonus_limit_date,
		early_bonus_chara_file_list,
		thumbnail_image_file_name,
		file_number,
		rarity,
		get_condition_title,
		get_condition_caption,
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
		// An empty reply returns before SessionManager.Judge is touched, so the previous campaign
		// and file list stay as they were.
		if (result == null || result.Count == 0)
			return null;

		JudgeVoteExecuteDto ret = new JudgeVoteExecuteDto();
		// A missing vote_status reads as FAILED rather than as the enum's zero value.
		ret.VoteStatus = (JudgeVoteExecuteDto.StatusCode)result.GetInt(JsonKey.vote_status, (int)JudgeVoteExecuteDto.StatusCode.FAILED);
		ret.FeverFlag = result.GetBool(JsonKey.fever_flag, false);
		ret.JudgePlanId = result.GetInt(JsonKey.m_judge_plan_id, 0);
		ret.ThisTimeVoteCount = result.GetInt(JsonKey.this_time_vote_count, 0);
		ret.Amount = result.GetInt(JsonKey.amount, 0);
		ret.VoteCountList = JudgeVoteDao.CreateVoteCountList(result.GetJsonArray(JsonKey.vote_count_list));
		// The stamps and early bonus files this vote earned: the result popup's close shows them (JudgeVotePopupBuildHelper).
		SessionManager.Judge.VoteCampaign = CreateVoteCampaign(result.GetJsonDic(JsonKey.vote_campaign));
		// A new list is assigned instead of clearing the old one, so a reference taken to the
		// earlier list keeps its items.
		SessionManager.Judge.EarlyBonusCharaFilePopupList = new List<OtokoFileDto>();
		VFJsonArray files = result.GetJsonArray(JsonKey.early_bonus_chara_file_list);
		for (int i = 0; files != null && i < files.Count; i++) {
			VFJsonDictionary file = files.GetJsonDic(i);
			// Unlike JudgeVoteDao, these reads pass no fallback, so a missing key gets the
			// dictionary's own default. The thumbnail name is kept both as a DlTexture and as a
			// plain string.
			SessionManager.Judge.EarlyBonusCharaFilePopupList.Add(new OtokoFileDto {
				OtokoFileThumbnail = new DlTexture(file.GetString(JsonKey.thumbnail_image_file_name)),
				OtokoFileThumbnailName = file.GetString(JsonKey.thumbnail_image_file_name),
				FileNumber = file.GetInt(JsonKey.file_number),
				Rarity = file.GetInt(JsonKey.rarity),
				GetConditionTitle = new VFMessage(file.GetString(JsonKey.get_condition_title)),
				GetConditionCaption = new VFMessage(file.GetString(JsonKey.get_condition_caption)),
			});
		}
		return ret;
	}

	/// <summary>
	/// Without a campaign in the reply the stamp list stays null, which skips the campaign popup.
	/// </summary>
	private static JudgeVoteCampaignDto CreateVoteCampaign(VFJsonDictionary json) {
		// A campaign object is returned even when vote_campaign is absent, so
		// SessionManager.Judge.VoteCampaign is never null after a non-empty reply; only its fields
		// stay at their defaults.
		JudgeVoteCampaignDto campaign = new JudgeVoteCampaignDto();
		if (json == null) {
			return campaign;
		}
		campaign.VoteBonusId = json.GetInt(JsonKey.vote_bonus_id);
		campaign.GetPopupBackgroundFileName = new DlTexture(json.GetString(JsonKey.popup_background_file_name));
		// stamp_list and get_stamp_list share one reader, and each gives an empty list when its
		// array is missing inside a present campaign.
		campaign.StampList = CreateStampList(json.GetJsonArray(JsonKey.stamp_list));
		campaign.GetStampList = CreateStampList(json.GetJsonArray(JsonKey.get_stamp_list));
		campaign.NextStampIndex = json.GetInt(JsonKey.next_stamp_index);
		campaign.NextStampCaption = json.GetString(JsonKey.next_stamp_caption);
		campaign.JudgeVoteBonusLimitDate = json.GetString(JsonKey.vote_bonus_limit_date);
		return campaign;
	}

	private static List<JudgeVoteCampaignStampDto> CreateStampList(VFJsonArray array) {
		List<JudgeVoteCampaignStampDto> list = new List<JudgeVoteCampaignStampDto>();
		for (int i = 0; array != null && i < array.Count; i++) {
			VFJsonDictionary stamp = array.GetJsonDic(i);
			list.Add(new JudgeVoteCampaignStampDto {
				StampIndex = stamp.GetInt(JsonKey.stamp_index),
				StampPosition = new VFPosition(stamp.GetInt(JsonKey.stamp_x), stamp.GetInt(JsonKey.stamp_y), 0f),
				StampIcon = new DlTexture(stamp.GetString(JsonKey.stamp_icon_file_name)),
				StampCaption = stamp.GetString(JsonKey.stamp_caption),
			});
		}
		return list;
	}
}
