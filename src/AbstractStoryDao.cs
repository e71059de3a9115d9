/*
 * Turns a story reply's dictionary into session state. GetResult writes the episode, chapter and
 * story fields, script file names, progress flags and ticket popup data into SessionManager.Story,
 * and puts a few values into StorySeek, Judge and Download. It then builds the campaign popup's
 * texture list and three optional info objects: one from DoubtPartEndInfoDao and two from the
 * private builders here, each null when its sub-dictionary is missing. JsonKey lists every key
 * read, including those of the nested dictionaries.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// ストーリー開始・終了の共通処理
/// Every story start and end reply describes the story to play next; it is copied into
/// SessionManager.Story, and the callback gets true when the reply names the next scene.
/// </summary>
public abstract class AbstractStoryDao : AbstractVFHttpConnectDicDao<bool> {
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AbstractStoryDao(Action<bool> callback) : base(callback) { }

	/// <summary>
	/// result取得
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {
		// Fields are written in place on the session's story object. PlayingSeason falls back to
		// the story's current SeasonId when the reply has no playing_season_id.
		var story = SessionManager.Story;

		//再生するストーリー情報
		story.PlayingSeason = (SeasonId)result.GetInt(JsonKey.playing_season_id, (int)story.SeasonId);
		story.EpisodeId = result.GetInt(JsonKey.episode_id);
		story.EpisodeTypeId = result.GetInt(JsonKey.episode_type_id);
		story.EpisodeName = result.GetString(JsonKey.episode_name);
		story.ChapterId = result.GetInt(JsonKey.chapter_id);
		story.ChapterName = result.GetString(JsonKey.chapter_name);
		story.StoryId = result.GetInt(JsonKey.story_id);
		story.StoryTypeId = result.GetInt(JsonKey.story_type_id);
		story.StoryTypeName = result.GetString(JsonKey.story_type_name);

		//ストーリーで使うファイル
		story.StoryScenarioScriptFileName = result.GetString(JsonKey.story_scenario_script_file_name);
		story.StorySnsScriptFileName = result.GetString(JsonKey.story_sns_script_file_name);
		story.StoryChatScriptFileName = result.GetString(JsonKey.story_chat_script_file_name);
		story.GroupChatScriptFileName = result.GetString(JsonKey.group_chat_script_file_name);
		story.CommonGroupChatScriptFileName = result.GetString(JsonKey.common_group_chat_script_file_name);
		story.StoryEvidenceScriptFileName = result.GetString(JsonKey.story_evidence_script_file_name);
		story.StoryMemoScriptFileName = result.GetString(JsonKey.story_memo_script_file_name);
		story.StorySelectionCharaScriptFileName = result.GetString(JsonKey.story_selection_chara_script_file_name);
		// After this, the event selection-chara file name always equals the story selection-chara
		// file name from the same reply.
		story.EventStorySelectionCharaFileName = story.StorySelectionCharaScriptFileName;
		story.StorySelectionScriptFileName = result.GetString(JsonKey.story_selection_script_file_name);
		// The seek script name is stored in SessionManager.StorySeek, not on the story object.
		SessionManager.StorySeek.Name = result.GetString(JsonKey.story_seek_script_file_name);
		// The judge's approach selection reuses the story selection script file name.
		SessionManager.Judge.JudgeApproachSelectionFileName = story.StorySelectionScriptFileName;
		// last_update is read as a long into the download session state.
		SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update);

		//進行状況
		story.EpisodeClearFlag = result.GetBool(JsonKey.episode_clear_flag);
		story.EpilogueClearFlag = result.GetBool(JsonKey.epilogue_clear_flag);
		story.IsPromotionStoryEnd = result.GetBool(JsonKey.promotion_story_end_flag);
		// A reply without playable_flag leaves the story playable, because the default is true.
		story.PlayableFlag = result.GetBool(JsonKey.playable_flag, true);
		story.IsFirstChapter = result.GetBool(JsonKey.first_chapter_flag);
		story.IsFirstPlay = result.GetBool(JsonKey.first_play_flag);
		story.IsEndInfoEnabled = result.GetBool(JsonKey.end_info_enable_flag);
		story.LoveMeterDisplayFlag = result.GetBool(JsonKey.love_meter_display_flag);
		story.LoveScore = result.GetInt(JsonKey.love_score);
		story.HurdleMotedoScore = result.GetInt(JsonKey.hurdle_motedo_score);
		story.HurdleEventMotedoScore = result.GetInt(JsonKey.hurdle_event_motedo_score);
		story.ConversionToken = result.GetString(JsonKey.conversion_token);

		//チケット
		story.TicketNeedFlag = result.GetBool(JsonKey.ticket_need_flag);
		story.TicketUsePopUpDisplayText = result.GetString(JsonKey.ticket_use_popup_display_text);
		story.ItemUseCampaignId = result.GetInt(JsonKey.m_item_use_campaign_id);
		story.TicketUsePopupBgImageFileName = result.GetString(JsonKey.ticket_use_popup_bg_image_file_name);
		story.TicketUsePopupIconFileName = result.GetString(JsonKey.ticket_use_popup_icon_file_name);
		story.TicketUsePopupCaption = result.GetString(JsonKey.ticket_use_popup_caption);
		// The campaign popup downloads both of its images before it opens.
		story.TextureList = new System.Collections.Generic.List<IVFTexture>();
		// A new list is made on each reply, so textures from an earlier reply never carry over.
		// Campaign id 0 leaves it empty; any other id adds the background image and then the icon,
		// in that order.
		if (story.ItemUseCampaignId != 0) {
			story.TextureList.Add(new DlTexture(story.TicketUsePopupBgImageFileName));
			story.TextureList.Add(new DlTexture(story.TicketUsePopupIconFileName));
		}

		// Each info below stays null when the reply leaves it out, and its screen is then skipped.
		story.ReleaseEpilogueHurdle = DoubtPartEndInfoDao.CreateEndInfoDto(result.GetJsonDic(JsonKey.release_epilogue_hurdle));
		// Each builder receives the GetJsonDic result for its key and returns null when that is
		// null.
		story.DoubtPartMilumeInfo = CreateMilumeInfoDto(result.GetJsonDic(JsonKey.doubt_part_milume_info));
		story.DoubtPartMotedoInfo = CreateMotedoInfoDto(result.GetJsonDic(JsonKey.doubt_part_motedo_info));

		// The result depends only on story_type_name. "" or a missing name gives false, and any
		// non-empty name gives true, whatever else the reply holds.
		return !string.IsNullOrEmpty(story.StoryTypeName);
	}

	/// <summary>
	/// Copies five pairs of miss count and milume reward, from least to most. The rank image is
	/// wrapped in a DlTexture, while the incentive banner stays a plain file name string.
	/// </summary>
	private DoubtPartMilumeInfoDto CreateMilumeInfoDto(VFJsonDictionary json) {
		if (json == null) {
			return null;
		}
		var dto = new DoubtPartMilumeInfoDto();
		dto.SRankHurdleMilume = json.GetInt(JsonKey.s_rank_hurdle_milume);
		dto.LeastMissCount = json.GetInt(JsonKey.least_miss_count);
		dto.LeastMissReceiveMilume = json.GetInt(JsonKey.least_miss_receive_milume);
		dto.LessMissCount = json.GetInt(JsonKey.less_miss_count);
		dto.LessMissReceiveMilume = json.GetInt(JsonKey.less_miss_receive_milume);
		dto.MiddleMissCount = json.GetInt(JsonKey.middle_miss_count);
		dto.MiddleMissReceiveMilume = json.GetInt(JsonKey.middle_miss_receive_milume);
		dto.MoreMissCount = json.GetInt(JsonKey.more_miss_count);
		dto.MoreMissReceiveMilume = json.GetInt(JsonKey.more_miss_receive_milume);
		dto.MostMissCount = json.GetInt(JsonKey.most_miss_count);
		dto.MostMissReceiveMilume = json.GetInt(JsonKey.most_miss_receive_milume);
		dto.RankImageFileName = new DlTexture(json.GetString(JsonKey.rank_image_file_name));
		dto.AppliIncentiveBonus = json.GetInt(JsonKey.appli_incentive_bonus);
		dto.IncentiveBannerImageFileName = json.GetString(JsonKey.incentive_banner_image_file_name);
		dto.LeadUrl = json.GetString(JsonKey.lead_url);
		dto.MIncentiveCampaignId = json.GetInt(JsonKey.m_incentive_campaign_id);
		dto.UrlScheme = json.GetString(JsonKey.url_scheme);
		return dto;
	}

	/// <summary>
	/// The story_id here comes from the nested dictionary and is stored on this DTO; it is separate
	/// from story.StoryId, which comes from the top-level reply.
	/// </summary>
	private EndInfoMotedoDto CreateMotedoInfoDto(VFJsonDictionary json) {
		if (json == null) {
			return null;
		}
		var dto = new EndInfoMotedoDto();
		dto.DoubtImage = new DlTexture(json.GetString(JsonKey.doubt_image_file_name));
		dto.StoryId = json.GetInt(JsonKey.story_id);
		dto.MotedoScore = json.GetInt(JsonKey.motedo_score);
		dto.SRankHurdleMotedo = json.GetInt(JsonKey.s_rank_hurdle_motedo);
		dto.ARankHurdleMotedo = json.GetInt(JsonKey.a_rank_hurdle_motedo);
		dto.BRankHurdleMotedo = json.GetInt(JsonKey.b_rank_hurdle_motedo);
		return dto;
	}

	/// <summary>
	/// Holds both the top-level reply keys and the keys inside the milume and motedo
	/// sub-dictionaries.
	/// </summary>
	private enum JsonKey {
		playing_season_id,
		episode_id,
		episode_type_id,
		episode_name,
		chapter_id,
		chapter_name,
		story_id,
		story_type_id,
		story_type_name,
		story_scenario_script_file_name,
		story_sns_script_file_name,
		story_chat_script_file_name,
		group_chat_script_file_name,
		common_group_chat_script_file_name,
		story_evidence_script_file_name,
		story_memo_script_file_name,
		story_selection_chara_script_file_name,
		story_selection_script_file_name,
		story_seek_script_file_name,
		last_update,
		episode_clear_flag,
		epilogue_clear_flag,
		promotion_story_end_flag,
		playable_flag,
		first_chapter_flag,
		first_play_flag,
		end_info_enable_flag,
		love_meter_display_flag,
		love_score,
		hurdle_motedo_score,
		hurdle_event_motedo_score,
		conversion_token,
		ticket_need_flag,
		ticket_use_popup_display_text,
		m_item_use_campaign_id,
		ticket_use_popup_bg_image_file_name,
		ticket_use_popup_icon_file_name,
		ticket_use_popup_caption,
		release_epilogue_hurdle,
		doubt_part_milume_info,
		doubt_part_motedo_info,
		s_rank_hurdle_milume,
		least_miss_count,
		least_miss_receive_milume,
		less_miss_count,
		less_miss_receive_milume,
		middle_miss_count,
		middle_miss_receive_milume,
		more_miss_count,
		more_miss_receive_milume,
		most_miss_count,
		most_miss_receive_milume,
		rank_image_file_name,
		appli_incentive_bonus,
		incentive_banner_image_file_name,
		lead_url,
		m_incentive_campaign_id,
		url_scheme,
		doubt_image_file_name,
		motedo_score,
		s_rank_hurdle_motedo,
		a_rank_hurdle_motedo,
		b_rank_hurdle_motedo,
	}
}
