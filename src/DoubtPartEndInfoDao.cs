/*
 * Fetches the first-play flag and the epilogue release hurdle for the doubt part and stores both
 * in SessionManager.Story. GetResult passes the nested release_epilogue_hurdle object to
 * CreateEndInfoDto, which turns it into an EndInfoDto. That method is public and static, so it can
 * also be called with any reply that holds the same object.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 疑惑パート エピローグ解放条件情報取得DAO
/// </summary>
public class DoubtPartEndInfoDao : AbstractVFHttpConnectDicDao<bool> {

	/// <summary>
	/// The members serve as keys: first_play_flag and release_epilogue_hurdle are read from the top
	/// level of the reply, and the rest from inside the hurdle object.
	/// </summary>
	private enum JsonKey {
		first_play_flag,
		release_epilogue_hurdle,
		episode_id,
		release_hurdle_popup_image_file_name,
		incentive_banner_image_file_name,
		m_incentive_campaign_id,
		url_scheme,
		banner_link_url,
		early_clear_limit,
		early_clear_limit_date,
		early_clear_bonus,
		incentive_bonus,
		milume_score,
		s_rank_hurdle_motedo,
		a_rank_hurdle_motedo,
		b_rank_hurdle_motedo,
		c_rank_hurdle_motedo,
		s_rank_hurdle_milume,
		a_rank_hurdle_milume,
		b_rank_hurdle_milume,
		c_rank_hurdle_milume,
		early_clear_acquired_flag,
		early_clear_term_end_flag,
	}

	public DoubtPartEndInfoDao(Action<bool> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.EndInfo; }
	}

	/// <summary>
	/// The hurdle info replaces the session's; a reply without it leaves null there and gives false.
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {
		// IsFirstPlay is written before the hurdle is checked, so it is updated even when the
		// callback gets false. A missing flag reads as false.
		SessionManager.Story.IsFirstPlay = result.GetBool(JsonKey.first_play_flag, false);
		SessionManager.Story.ReleaseEpilogueHurdle = CreateEndInfoDto(result.GetJsonDic(JsonKey.release_epilogue_hurdle));
		return SessionManager.Story.ReleaseEpilogueHurdle != null;
	}

	/// <summary>
	/// Reads one release_epilogue_hurdle object. The story start reply carries the same object.
	/// </summary>
	public static EndInfoDto CreateEndInfoDto(VFJsonDictionary json) {
		if (json == null) {
			return null;
		}
		var dto = new EndInfoDto();
		dto.EpisodeId = json.GetInt(JsonKey.episode_id, 0);
		// Both textures are created whether or not a file name came. A missing name becomes an
		// empty string.
		dto.ReleaseHurdlePopupImage = new DlTexture(json.GetString(JsonKey.release_hurdle_popup_image_file_name, string.Empty));
		dto.IncentiveBanner = new DlTexture(json.GetString(JsonKey.incentive_banner_image_file_name, string.Empty));
		dto.IncentiveCampaignId = json.GetInt(JsonKey.m_incentive_campaign_id, 0);
		dto.UrlScheme = json.GetString(JsonKey.url_scheme, string.Empty);
		dto.BannerLinkUrl = json.GetString(JsonKey.banner_link_url, string.Empty);
		// Missing numbers default to 0 and missing flags to false, so a partial object still gives
		// a full Dto, and a missing value cannot be told apart from a real 0.
		dto.EarlyClearLimit = json.GetInt(JsonKey.early_clear_limit, 0);
		dto.EarlyClearLimitDate = json.GetString(JsonKey.early_clear_limit_date, string.Empty);
		dto.EarlyClearBonus = json.GetInt(JsonKey.early_clear_bonus, 0);
		dto.IncentiveBonus = json.GetInt(JsonKey.incentive_bonus, 0);
		dto.MilumeScore = json.GetInt(JsonKey.milume_score, 0);
		// The rank hurdles come as two sets of four, S to C, one for Motedo and one for milume.
		dto.SRankHurdleMotedo = json.GetInt(JsonKey.s_rank_hurdle_motedo, 0);
		dto.ARankHurdleMotedo = json.GetInt(JsonKey.a_rank_hurdle_motedo, 0);
		dto.BRankHurdleMotedo = json.GetInt(JsonKey.b_rank_hurdle_motedo, 0);
		dto.CRankHurdleMotedo = json.GetInt(JsonKey.c_rank_hurdle_motedo, 0);
		dto.SRankHurdleMilume = json.GetInt(JsonKey.s_rank_hurdle_milume, 0);
		dto.ARankHurdleMilume = json.GetInt(JsonKey.a_rank_hurdle_milume, 0);
		dto.BRankHurdleMilume = json.GetInt(JsonKey.b_rank_hurdle_milume, 0);
		dto.CRankHurdleMilume = json.GetInt(JsonKey.c_rank_hurdle_milume, 0);
		dto.EarlyClearAcquiredFlag = json.GetBool(JsonKey.early_clear_acquired_flag, false);
		dto.EarlyClearTermEndFlag = json.GetBool(JsonKey.early_clear_term_end_flag, false);
		return dto;
	}
}
