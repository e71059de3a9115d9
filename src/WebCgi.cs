/*
 * Describes every server request the client makes. Each nested class derives from AbstractVFCgi
 * and supplies a server directory, an endpoint name that carries its own query string, and a
 * parameter dictionary, while WebCgi keeps one shared instance of most of them in static readonly
 * IVFCgi fields. The Name and Params getters read SessionManager, UserPrefs and the prefs classes
 * at the moment they are accessed, so callers must fill that session state before a request is
 * built. Most Params start from CreateCommonParam and most Names append AccessCodeCommon, so
 * dlap_uid and the platform id travel in both the query and the body. Page-style requests append
 * AccessCodeCommonEncrypt instead. Several classes pick their endpoint and their keys from the
 * current season or story flags, and their Name and Params branches must stay in step.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class WebCgi
{
    /// <summary>
    /// Being a const, this value is compiled into every use below. It goes out as pf in
    /// AccessCodeCommon and AccessCodeCommonEncrypt, and as platform_id in CreateCommonParam,
    /// InquireCgi and InitialPolicyCgi, so changing it changes every request at once.
    /// </summary>
    public const string PLATFORM_ID = "25";
    /// <summary>
    /// DEVICE_UID and PROJECT_VERSION are read from VFDeviceInfo once, when the WebCgi type is
    /// initialized, and keep that value unless some code assigns them, because they are mutable
    /// public statics. Static initializers run in textual order, so both are set before the request
    /// instances below are created, although those instances only read them later, inside their
    /// getters.
    /// </summary>
    public static string DEVICE_UID = VFDeviceInfo.Vid;
    public static string PROJECT_VERSION = VFDeviceInfo.AppliVersion;

    /// <summary>
    /// Each field holds one instance created at type initialization and shared by every caller.
    /// These instances keep no per-request state: their Directory, Name and Params getters rebuild
    /// their results from session state on every access. One object can therefore serve repeated
    /// requests, provided SessionManager holds the right values when the request is built.
    /// ErrorSendCgi is handled differently: it is public, has no field here and carries a mutable
    /// ErrorMessage, so callers create their own instance.
    /// </summary>
    public static readonly IVFCgi         CoinShopList = new CoinShopListCgi();
    public static readonly IVFCgi       TicketShopList = new TicketShopListCgi();
    public static readonly IVFCgi      StaminaShopList = new StaminaShopListCgi();
    public static readonly IVFCgi        MotedoShopList = new MotedoShopListCgi();
    public static readonly IVFCgi   EventMotedoShopList = new EventMotedoShopListCgi();
    public static readonly IVFCgi      TransferSetting = new TransferSettingCgi();
    public static readonly IVFCgi        PurchaseStart = new PurchaseStartCgi();
    public static readonly IVFCgi          PurchaseEnd = new PurchaseEndCgi();
    public static readonly IVFCgi      EventEntryStatus = new EventEntryStatusCgi();
    public static readonly IVFCgi SequelEventEntryStatus = new SequelEventEntryStatusCgi();
    public static readonly IVFCgi       StaminaExchange = new StaminaExchangeCgi();
    public static readonly IVFCgi         MotedoExchange = new MotedoExchangeCgi();
    public static readonly IVFCgi    EventMotedoExchange = new EventMotedoExchangeCgi();
    public static readonly IVFCgi  StatusPopupDoubtPart = new StatusPopupDoubtPartCgi();
    public static readonly IVFCgi   StatusPopupLovePart = new StatusPopupLovePartCgi();
    public static readonly IVFCgi      StoryEpisodeList = new StoryEpisodeListCgi();
    public static readonly IVFCgi StoryEpisodeDetailList = new StoryEpisodeDetailListCgi();
    public static readonly IVFCgi StoryEpilogueExchange = new StoryEpilogueExchangeCgi();
    public static readonly IVFCgi StoryEpisodeExchange = new StoryEpisodeExchangeCgi();
    public static readonly IVFCgi PossessionCoin       = new PossessionCoinCgi();
    public static readonly IVFCgi StoryStart           = new StoryStartCgi();
    public static readonly IVFCgi StoryEnd             = new StoryEndCgi();
    public static readonly IVFCgi SelectStoryStart     = new SelectStoryStartCgi();
    public static readonly IVFCgi UseTicket            = new UseTicketCgi();
    public static readonly IVFCgi DownloadList         = new DownloadListCgi();
    public static readonly IVFCgi EpisodeDownloadList  = new EpisodeDownloadListCgi();//通常講談ダウンロード
    public static readonly IVFCgi EventEpisodeDownloadList  = new EventEpisodeDownloadListCgi();//イベント講談ダウンロード
    public static readonly IVFCgi SequelEventDownloadList  = new SequelEventDownloadListCgi();// 続講談ダウンロード
    public static readonly IVFCgi OtokoFileDownloadList = new OtokoFileDownloadListCgi();//チャレンジング・デスライフ等、男気講談ダウンロード
    /// <summary>
    /// Field names and class names differ in places. AlbumList holds a GetAlbumStillCgi, and
    /// ReceiveBoxList and ReceiveBoxWholeReceive both reach stock_receive_api.php. When tracing
    /// what a field sends, follow the class it is constructed from.
    /// </summary>
    public static readonly IVFCgi AlbumList            = new GetAlbumStillCgi();
    public static readonly IVFCgi ReceiveBoxList       = new GetReceiveBoxCgi();
    public static readonly IVFCgi ReceiveBoxWholeReceive = new ReceiveBoxWholeReceivexCgi();
    public static readonly IVFCgi SaveSlotList         = new GetSaveSlotCgi();
    public static readonly IVFCgi NameSetting          = new NameSettingCgi();
    public static readonly IVFCgi StoryMapDoubt        = new StoryMapDoubtCgi();
    public static readonly IVFCgi StoryMapSequel       = new StoryMapSequelCgi();
    public static readonly IVFCgi StoryMapDoubtEndSetPurchase = new StoryMapDoubtEndSetPurchaseCgi();
    public static readonly IVFCgi StoryMapLove         = new StoryMapLoveCgi();
    public static readonly IVFCgi StoryMapEvent        = new StoryMapEventCgi();
    public static readonly IVFCgi EventStorymapDetail  = new StoryMapEventDetailCgi();
    public static readonly IVFCgi SequelEventStorymapDetail  = new StoryMapSequelEventDetailCgi();
    public static readonly IVFCgi MyPage               = new MyPageCgi();
    /// <summary>
    /// TopCgi holds a UserIdCreate instance, which posts to top_api.php with the device, token and
    /// registration-step details. Search by the class name, not the field name, to find what it
    /// sends.
    /// </summary>
    public static readonly IVFCgi TopCgi               = new UserIdCreate();
    public static readonly IVFCgi Banner               = new BannerCgi();
    public static readonly IVFCgi AppealStart          = new AppealStartCgi();
    public static readonly IVFCgi EventAppealStart     = new EventAppealStartCgi();
    public static readonly IVFCgi DoubtTwoAppealStart  = new DoubtTwoAppealStartCgi();
    public static readonly IVFCgi AppealEnd            = new AppealEndCgi();
    public static readonly IVFCgi EventAppealEnd       = new EventAppealEndCgi();
    public static readonly IVFCgi DoubtTwoAppealEnd    = new DoubtTwoAppealEndCgi();
    public static readonly IVFCgi DoubtThreeAppealStart   = new DoubtThreeAppealStartCgi();
    public static readonly IVFCgi DoubtThreeAppealEnd      = new DoubtThreeAppealEndCgi();
    public static readonly IVFCgi StaminaRecover = new StaminaRecoverCgi();
    public static readonly IVFCgi IncentiveCampaign = new IncentiveCampaignCgi();
    public static readonly IVFCgi IncentiveCampaignActivation = new IncentiveCampaignActivationCgi();
    public static readonly IVFCgi IncentiveConversionPoint = new IncentiveConversionCgi();
    public static readonly IVFCgi Achievement          = new AchievementCgi();
    public static readonly IVFCgi EpilogueSelect       = new EpilogueSelectCgi();
    public static readonly IVFCgi EndInfo              = new EndInfoCgi();
    public static readonly IVFCgi LovePartEndInfo      = new LovePartEndInfoCgi();
    public static readonly IVFCgi HelpAndFaq           = new HelpAndFaqHtml();
    public static readonly IVFCgi HowToPlay            = new HowToPlayHtml();
    public static readonly IVFCgi StoryHowToPlay       = new StoryHowToPlayHtml();
    public static readonly IVFCgi ShopBargainAttention = new ShopBargainAttentionHtml();
    public static readonly IVFCgi News                 = new NewsHtml();
    public static readonly IVFCgi EventInfo            = new EventInfoHtml();
    public static readonly IVFCgi SequelEventInfo      = new SequelEventInfoHtml();
    public static readonly IVFCgi Inquire              = new InquireCgi();
    public static readonly IVFCgi FlickBannerToWeb     = new FlickBannerToWebCgi();
    public static readonly IVFCgi StoryCharacterProfile = new StoryCharacterProfileCgi();
    public static readonly IVFCgi DoubtTwoStoryCharacterProfile = new DoubtTwoStoryCharacterProfileCgi();
    public static readonly IVFCgi DoubtThreeStoryCharacterProfile = new DoubtThreeStoryCharacterProfileCgi();
    public static readonly IVFCgi EventAchievement     = new EventAchievementCgi();
    public static readonly IVFCgi OtokoFileGain     = new OtokoFileGainCgi();
    public static readonly IVFCgi CharaFileGain     = new CharaFileGainCgi();
    public static readonly IVFCgi EventMypage        = new EventMypageCgi();
    /// <summary>
    /// EvenetEndStatusPopup and SequelEventEndStatusPopup pair with the event and sequel story-map
    /// detail requests. They read the same session ids (Event.ConfirmEventId and
    /// StoryMap.CurrentSequelEventId) but send them to the end-status endpoints.
    /// </summary>
    public static readonly IVFCgi EvenetEndStatusPopup = new EvenetEndStatusPopupApi();
    public static readonly IVFCgi SequelEventEndStatusPopup = new SequelEventEndStatusPopupApi();
    public static readonly IVFCgi OtokoZukan           = new OtokoZukanCgi();
    public static readonly IVFCgi OtokoZukanNewMark    = new OtokoZukanNewMarkCgi();
    public static readonly IVFCgi ZukanLevelNewMark    = new ZukanLevelNewMarkCgi();
    public static readonly IVFCgi ZukanRanking         = new ZukanRankingCgi();
    public static readonly IVFCgi EventEndSelect       = new EventEndSelectCgi();
    public static readonly IVFCgi EventRoundRequest    = new EventRoundRequestCgi();
    public static readonly IVFCgi Policy               = new PolicyCgi();
    public static readonly IVFCgi InitialPolicy        = new InitialPolicyCgi();
    public static readonly IVFCgi EventMyFileRequest   = new EventMyFileCgi();
    public static readonly IVFCgi EventRanking         = new EventRankingCgi();
    public static readonly IVFCgi EventRankingBonus    = new EventRankingBonusCgi();
    public static readonly IVFCgi BorderCheck          = new BorderCheckCgi();
    public static readonly IVFCgi EventResultJudge     = new EventResultJudgeCgi();
    public static readonly IVFCgi FileDelete            = new FileDeletegCgi();
    public static readonly IVFCgi EventDoubtPartInfo       = new EventDoubtPartInfoCgi();
    public static readonly IVFCgi EventAppealTimeDeleteSelection       = new EventAppealTimeDeleteSelectionCgi();
    public static readonly IVFCgi DoubtTwoTutorialTop = new DoubtTwoTutorialTopCgi();
    public static readonly IVFCgi SwitchSeason      = new SwitchSeasonCgi();
    public static readonly IVFCgi DoubtTwoMypage        = new DoubtTwoMypageCgi();
    public static readonly IVFCgi DoubtTwoStoryMapDoubt        = new DoubtTwoStoryMapDoubtCgi();
    public static readonly IVFCgi DoubtThreeStoryMapDoubt        = new DoubtThreeStoryMapDoubtCgi();
    public static readonly IVFCgi DoubtThreeMypage        = new DoubtThreeMypageCgi();
    public static readonly IVFCgi PromotionDownloadList = new PromotionDownloadListCgi();
    public static readonly IVFCgi AllEpisodeIdList = new AllEpisodeIdListCgi();
    public static readonly IVFCgi IdfvUpdate = new IdfvUpdateCgi ();
    public static readonly IVFCgi IllegalUpdate = new IllegalUpdateCgi ();
    public static readonly IVFCgi TransferRegist = new TransferRegistCgi();
    public static readonly IVFCgi TransferInfoMailSend = new TransferInfoMailSendCgi ();
    public static readonly IVFCgi DownloadTimeRegist = new DownloadTimeRegistCgi ();
    public static readonly IVFCgi ItemUseCampaign = new ItemUseCampaignCgi ();
    public static readonly IVFCgi OfferPaymentHistory = new OfferPaymentHistoryCgi();
    public static readonly IVFCgi OfferEpisodeExchangeHistory = new OfferEpisodeExchangeHistoryCgi();
    public static readonly IVFCgi OfferDisplayHistory = new OfferDisplayHistoryCgi();
    public static readonly IVFCgi AppliRegInfoFb = new AppliRegInfoFbCgi();
    public static readonly IVFCgi TransferFbSetting = new TransferFbSettingCgi ();
    public static readonly IVFCgi ChatWork = new ChatWorkApi ();
    public static readonly IVFCgi EventStorySelectionChara = new EventStorySelectionCharaCgi ();
    public static readonly IVFCgi MypageCharaFileSetting = new MypageCharaFileSettingCgi ();
    public static readonly IVFCgi DebugNextEventStoryChoiceNumber = new DebugNextEventStoryCgi ();
    public static readonly IVFCgi JudgeMypage = new JudgeMypageCgi ();
    public static readonly IVFCgi JudgeNews = new JudgeNewsCgi ();
    public static readonly IVFCgi JudgeVote = new JudgeVoteCgi ();
    public static readonly IVFCgi JudgeVoteExecute = new JudgeVoteExecuteCgi ();
    public static readonly IVFCgi JudgeForecast = new JudgeForecastCgi ();
    public static readonly IVFCgi JudgeForecastExecute = new JudgeForecastExecuteCgi ();
    public static readonly IVFCgi VoteRanking          = new VoteRankingCgi ();
    public static readonly IVFCgi VoteRankingBonus    = new VoteRankingBonusCgi ();
    public static readonly IVFCgi VoteRankingBorderCheck          = new VoteRankingBorderCheckCgi ();
    public static readonly IVFCgi JudgeStatus = new JudgeStatusCgi ();
    public static readonly IVFCgi JudgeResultMypage = new JudgeResultMypageCgi ();
    public static readonly IVFCgi JudgeResultEffect = new JudgeResultEffectCgi ();
    public static readonly IVFCgi JudgeResultDisplayCheck = new JudgeResultDisplayCheckCgi ();
    public static readonly IVFCgi JudgeCommentSendTab = new JudgeCommentSendTabCgi ();
    public static readonly IVFCgi JudgeCommentSendPopUp = new JudgeCommentSendPopUpCgi ();
    public static readonly IVFCgi JudgeCommentComplete = new JudgeCommentCompleteCgi ();
    public static readonly IVFCgi JudgeCommentListTab = new JudgeCommentListTabCgi ();
    public static readonly IVFCgi JudgeProfileSetting = new JudgeProfileSettingCgi ();
    public static readonly IVFCgi JudgeProfileUpdate = new JudgeProfileUpdateCgi ();
    public static readonly IVFCgi JudgeMatching = new JudgeMatchingCgi ();
    public static readonly IVFCgi JudgeResultMap = new JudgeResultMapCgi ();
    public static readonly IVFCgi GetGradeList = new GetGradeListCgi ();
    public static readonly IVFCgi JudgeResultMapDetail = new JudgeResultMapDetailCgi ();
    public static readonly IVFCgi JudgeForecastResult = new JudgeForecastResultCgi ();
    public static readonly IVFCgi CharaGradeList = new CharaGradeListCgi ();
    /// <summary>
    /// Here the Cgi suffix sits on the field names, not the classes: ChallengeListCgi holds a
    /// ChallengeList, and ChallengeRewardReceiveCgi holds a ChallengeRewardReceive.
    /// </summary>
    public static readonly IVFCgi ChallengeListCgi = new ChallengeList ();
    public static readonly IVFCgi ChallengeRewardReceiveCgi = new ChallengeRewardReceive ();
    public static readonly IVFCgi MainSeasonList = new MainSeasonListCgi ();
    public static readonly IVFCgi JudgeFileDelete = new JudgeFileDeleteCgi ();
    public static readonly IVFCgi JudgeEntryStatus = new JudgeEntryStatusCgi ();

    /// <summary>
    /// The members of CgiKey are the keys handed to VFJsonDictionary in the Params getters below.
    /// The enum is private, so only WebCgi's nested classes can use it. One member can serve
    /// different endpoints with different sources. For example, season_id is filled from
    /// SessionManager.Story.SeasonId cast to int in most getters, but from
    /// SessionManager.OtokoFile.SeasonId in MypageCharaFileSettingCgi.
    /// </summary>
    private enum CgiKey
    {
        /// <summary>
        /// ada is used only by InquireCgi, where it carries an encrypted JSON string rather than a
        /// single plain value.
        /// </summary>
        ada,
        dlap_uid,
        device_uid,
        device_token_id,
        platform_id,
        project_version,
        operating_system,
        device_model,
        device_identifier_key,
        identifier_for_vendor,
        provider_unique_key,
        genuine,
        season_id,
        episode_id,
        episode_type_id,
        chapter_id,
        story_id,
        story_type_id,
        choice_answer,
        product_number,
        ticket_rate_id,
        u_stock_id,
        mode,
        uid,
        link_id,
        last_name,
        first_name,
        motedo_rate_id,
        question_id,
        choices_id,
        m_incentive_campaign_id,
        secure_udid,
        contents_id,
        conversion_point_id,
        reg_step,
        device_time,
        language,
        country,
        connection_type,
        episode_rate_id,
        epilogue_rate_id,
        epilogue_set_rate_id,
        m_episode_id,
        transfer_id,
        lead_popup_display_date,
        early_clear_popup_display_date,
        early_clear_popup_episode_id,
        announcement_popup_1_display_date,
        announcement_popup_2_display_date,
        announcement_popup_3_display_date,
        offer_display_date,
        last_display_offer_id,
        campaign_type,
        campaign_announce_popup_display_date,
        event_motedo_rate_id,
        test_event_popup,
        chara_file_id,
        event_episode_id,
        event_question_id,
        event_choices_id,
        event_used_item_id_list,
        event_story_id,
        event_choice_answer,
        entry_execute_flag,
        m_event_id,
        event_id,
        entry_popup_display_date,
        event_entry_popup_display_date,
        exchange_target_id,
        target_range_type,
        tab_type,
        error_message,
        doubt2_lead_popup_display_date,
        popup_display_flag,
        password,
        mail_address,
        timestamp,
        download_type,
        download_time,
        download_file_count,
        m_offer_id,
        m_payment_item_id,
        m_episode_rate_id,
        offer_timing_type,
        transfer_promotion_popup_display_date,
        facebook_id,
        login_state,
        email,
        name,
        max_age,
        min_age,
        link,
        gender,
        locale,
        picture,
        timezone,
        updated_time,
        illegal,
        m_stamina_rate_id,
        judge_entry_popup_display_date,
        judge_id,
        m_judge_plan_id,
        use_type,
        use_amount,
        fever_flag,
        news_popup_display_date,
        logo_effect_display_date,
        forecast_choice_list,
        udge_send_comment_api,
        plan_name,
        comment_type,
        body,
        chara_id,
        select_m_judge_id,
        job_id,
        birthday,
        job_detail,
        judge_story_id,
        judge_choice_answer,
        sequel_event_id,
        sequel_event_story_id,
        sequel_event_episode_id,
        sequel_event_choice_answer,
        challenge_type_id,
        m_challenge_status_id,
        transfer_id_checked,
    }

    /// <summary>
    /// Builds the plain query string that most endpoint names append. It is recomputed on every
    /// read, so it always reflects the current season. For example, with DlapUid "abc" and a season
    /// whose numeric value is 3, the result is "?dlap_uid=abc&amp;pf=25&amp;season_id=3". The
    /// values are concatenated as they are, and the season number comes from the enum cast,
    /// matching the int that most Params getters also send as season_id.
    /// </summary>
    public static string AccessCodeCommon
    {
        get
        {
            return "?dlap_uid=" + UserPrefs.DlapUid + "&pf=" + PLATFORM_ID + "&season_id=" + (int)SessionManager.Story.SeasonId;
        }
    }

    /// <summary>
    /// Each value is encrypted separately with VFEncryptType.Cryption, and the key names stay
    /// readable. Unlike AccessCodeCommon, this string carries the project version as pj and has no
    /// season id. It is appended by the purchase requests and by the page-style classes, which
    /// mostly do not override Params, so this query string is their only identification.
    /// </summary>
    public static string AccessCodeCommonEncrypt
    {
        get
        {
            return "?dlap_uid=" + VFEncryptType.Cryption.Encrypt(UserPrefs.DlapUid) +
                   "&pf=" + VFEncryptType.Cryption.Encrypt(PLATFORM_ID) +
                   "&pj=" + VFEncryptType.Cryption.Encrypt(PROJECT_VERSION);
        }
    }

    /// <summary>
    /// Returns a new dictionary on every call, so keys added by one request's getter never leak
    /// into another request or into a later read of the same getter. Getters that skip this helper
    /// send none or only part of these four entries: PurchaseStartCgi, PurchaseEndCgi, BannerCgi,
    /// InquireCgi, InitialPolicyCgi and ChatWorkApi.
    /// </summary>
    private static VFJsonDictionary CreateCommonParam()
    {
        var param = new VFJsonDictionary();
        // dlap_uid is read from UserPrefs at call time, so a changed id takes effect on the next
        // request. device_uid instead comes from the DEVICE_UID field, which was captured when the
        // type was initialized.
        param.Add(CgiKey.dlap_uid, UserPrefs.DlapUid);
	    param.Add(CgiKey.platform_id, PLATFORM_ID);
        param.Add(CgiKey.project_version, PROJECT_VERSION);
        param.Add(CgiKey.device_uid, DEVICE_UID);
        return param;
    }

    /// <summary>
    /// The five shop-list classes that follow (coin, ticket, stamina, motedo and event motedo)
    /// differ only in their endpoint file. Each sends the four common entries plus season_id, so
    /// the season appears both in the query, through AccessCodeCommon, and in the body. For
    /// example, a season with numeric value 2 yields "&amp;season_id=2" in the name and season_id 2
    /// in Params.
    /// </summary>
    private class CoinShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name { get{ return "coin_shop_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
	   		get 
            {
                var param = CreateCommonParam();
                // The int cast sends the enum's numeric value, the same number AccessCodeCommon
                // puts into the query string, so the query and the body agree.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

	    		return param;
            }
		}
	}

    private class TicketShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "ticket_shop_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }

    private class StaminaShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "stamina_shop_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }

    private class MotedoShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "motedo_shop_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }

    private class EventMotedoShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_motedo_shop_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }

    /// <summary>
    /// Sends the temporary mail address and password held on UserStatus. These must be filled
    /// before the request is built. TransferInfoMailSendCgi sends the same two Tmp fields, whereas
    /// TransferRegistCgi reads the non-Tmp fields and adds a timestamp.
    /// </summary>
    private class TransferSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "user_takeover_data_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
	   		get 
            {
                var param = CreateCommonParam();
	    		param.Add(CgiKey.mail_address, SessionManager.UserStatus.TmpTranferRegistMailAddress);
		    	param.Add(CgiKey.password, SessionManager.UserStatus.TmpTranferRegistPassword);

	    		return param;
            }
		}
	}

    /// <summary>
    /// Params is an empty new dictionary, so the body carries nothing from CreateCommonParam. The
    /// user, platform and project version reach the server only through the encrypted query string
    /// in Name.
    /// </summary>
    private class PurchaseStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name { get{ return "purchase_start_android_api.php" + AccessCodeCommonEncrypt; } }
        public override VFJsonDictionary Params { get{ return new VFJsonDictionary(); } }
	}

    /// <summary>
    /// The body holds only season_id, with none of the common entries. AccessCodeCommonEncrypt
    /// carries no season, so this body field is the only place the season appears in this request.
    /// </summary>
    private class PurchaseEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "purchase_finish_android_api.php" + AccessCodeCommonEncrypt; } }
        public override VFJsonDictionary Params 
        {
	   		get 
            {
                var param = new VFJsonDictionary();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				
                return param;
            }
		}
	}

    /// <summary>
    /// EntryExecuteFlag is added as it is. SequelEventEntryStatusCgi converts its own flag with
    /// ToBinaryString first, while JudgeEntryStatusCgi, like this class, sends its flag
    /// unconverted. SessionManager.Event.EntryExecuteFlag must be set before the request is built.
    /// </summary>
    private class EventEntryStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_entry_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.entry_execute_flag, SessionManager.Event.EntryExecuteFlag);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				
                return param;
            }
        }
    }

    /// <summary>
    /// The flag is converted with ToBinaryString before sending. The sequel event id comes from
    /// SessionManager.StoryMap.CurrentSequelEventId, so a sequel event must already be current on
    /// the story map when this request is built.
    /// </summary>
    private class SequelEventEntryStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "sequel_event_entry_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.entry_execute_flag, SessionManager.StoryMap.EntryExecuteFlag.ToBinaryString());
                param.Add(CgiKey.sequel_event_id, SessionManager.StoryMap.CurrentSequelEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// The stamina, motedo, epilogue and episode exchange requests all read the chosen rate id from
    /// SessionManager.Shop. The selection must therefore be stored there before the request is
    /// built; otherwise whatever id was left from an earlier choice is sent.
    /// </summary>
    private class StaminaExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name { get{ return "stamina_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params { get{ var param = CreateCommonParam();
                param.Add(CgiKey.m_stamina_rate_id, SessionManager.Shop.StaminaRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param; } }
    }

    private class MotedoExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name { get{ return "motedo_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.motedo_rate_id, SessionManager.Shop.MotedoRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// Among the exchange requests, this is the only one whose body has no season_id. The season
    /// still reaches the server in the query string through AccessCodeCommon.
    /// </summary>
    private class EventMotedoExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_motedo_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.event_motedo_rate_id, SessionManager.Shop.EventMotedoRateId);
                return param;
            }
        }
    }

    /// <summary>
    /// The doubt and love status popups share one body: the common entries plus season_id. Only the
    /// endpoint file tells them apart.
    /// </summary>
    private class StatusPopupDoubtPartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "status_doubt_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
	   		get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
		}
	}

    private class StatusPopupLovePartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "status_love_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
	   		get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
		}
	}

    private class StoryEpisodeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "episode_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// The episode id comes from SessionManager.Shop.EpisodeId, not from
    /// SessionManager.Story.EpisodeId, which the download, achievement and end-info requests use.
    /// The detail list follows whatever episode the shop last selected.
    /// </summary>
    private class StoryEpisodeDetailListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "episode_detail_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.episode_id, SessionManager.Shop.EpisodeId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryEpilogueExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "epilogue_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.epilogue_rate_id, SessionManager.Shop.EpilogueRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryEpisodeExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "episode_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.episode_rate_id, SessionManager.Shop.EpisodeRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// Requests the payment-item status and sends the same body as the shop lists: the common
    /// entries plus season_id.
    /// </summary>
    private class PossessionCoinCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "payment_item_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
			}
		}
	}

    /// <summary>
    /// The endpoint depends on the season: Event gives event_story_start_api.php, Sequel gives
    /// sequel_event_story_start_api.php, and every other season falls to story_start_api.php.
    /// Params does not branch, so all three endpoints receive the common entries plus season_id.
    /// </summary>
    private class StoryStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name 
        {
            get 
            {
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    return "event_story_start_api.php" + AccessCodeCommon;
                }
                else if(SessionManager.Story.SeasonId == SeasonId.Sequel)
                {
                    return "sequel_event_story_start_api.php" + AccessCodeCommon;
                }
                else
                {
                    return "story_start_api.php" + AccessCodeCommon;
                }
            }
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// The order of the branches decides the endpoint. An Event season with the all-route-clear
    /// flag unset goes to the event endpoint, and a Sequel season goes to the sequel endpoint.
    /// Otherwise, a set all-route-clear flag selects chara_file_story_end_api.php, a promotion read
    /// selects promotion_story_end_api.php, and anything else gets story_end_api.php. For example,
    /// with an Event season and the flag set, the first test fails on the flag, the second fails on
    /// the season, and the third matches.
    /// </summary>
    private class StoryEndCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name {
            get { 
                if (SessionManager.Story.SeasonId == SeasonId.Event && !SessionManager.Story.IsEventAllRouteClearStoryRead) {
                    return "event_story_end_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.SeasonId == SeasonId.Sequel) {
                    return "sequel_event_story_end_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.IsEventAllRouteClearStoryRead) {
                    return "chara_file_story_end_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.IsPromotionStoryRead) {
                    return "promotion_story_end_api.php" + AccessCodeCommon;
                } else {
                    return "story_end_api.php" + AccessCodeCommon;
                }
            }
        }
		/// <summary>
		/// This chain mirrors the first three tests in Name, in the same order, so the keys match
		/// the chosen endpoint. Promotion reads have no branch of their own here: they take the
		/// final else and send the full normal-story set to promotion_story_end_api.php. Any new
		/// case added to Name needs a matching branch here.
		/// </summary>
		public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
				if (SessionManager.Story.SeasonId == SeasonId.Event && !SessionManager.Story.IsEventAllRouteClearStoryRead) {
					// The event and sequel branches send only a prefixed story id and the choice
					// number, with no season_id in the body. The season still travels in the query
					// string.
					param.Add (CgiKey.event_story_id, SessionManager.Story.StoryId);
					param.Add (CgiKey.event_choice_answer, SessionManager.Story.ChoiceNumber);
                } else if (SessionManager.Story.SeasonId == SeasonId.Sequel) {
                    param.Add (CgiKey.sequel_event_story_id, SessionManager.Story.StoryId);
                    param.Add (CgiKey.sequel_event_choice_answer, SessionManager.Story.ChoiceNumber);
                } else if (SessionManager.Story.IsEventAllRouteClearStoryRead) {
					param.Add (CgiKey.story_id, SessionManager.Story.StoryId);
					param.Add (CgiKey.story_type_id, SessionManager.Story.StoryTypeId);
					param.Add (CgiKey.choice_answer, SessionManager.Story.ChoiceNumber);
                    param.Add (CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				} else {
                    param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                    param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                    param.Add(CgiKey.episode_type_id, SessionManager.Story.EpisodeTypeId);
                    param.Add(CgiKey.chapter_id, SessionManager.Story.ChapterId);
                    param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                    param.Add(CgiKey.story_type_id, SessionManager.Story.StoryTypeId);
                    param.Add(CgiKey.choice_answer, SessionManager.Story.ChoiceNumber);
                    param.Add(CgiKey.offer_display_date, UserPrefs.ShowedOfferReadendDateAndTime);
                    param.Add(CgiKey.last_display_offer_id, UserPrefs.ShowedLastOfferId);
				}
                return param;
            }
        }
    }

    /// <summary>
    /// The story flags are tested before the season. As a result, an all-route-clear or promotion
    /// read in a Sequel season goes to its flag's endpoint, not the sequel one. StoryEndCgi uses a
    /// different order and tests Sequel before the all-route-clear flag. Params does not branch, so
    /// all four endpoints receive story_id and season_id.
    /// </summary>
    private class SelectStoryStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name 
        {
            get
            {
                if (SessionManager.Story.IsEventAllRouteClearStoryRead)
                {
                    return "chara_file_select_story_start_api.php" + AccessCodeCommon;
                }
                else if (SessionManager.Story.IsPromotionStoryRead)
                {
                    return "promotion_story_select_start_api.php" + AccessCodeCommon;
                }
                else if(SessionManager.Story.SeasonId == SeasonId.Sequel)
                {
                    return "sequel_event_select_story_start_api.php" + AccessCodeCommon;
                }
                else
                {
                    return "select_story_start_api.php" + AccessCodeCommon;
                }
            }
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }

    /// <summary>
    /// Name has three branches but Params has only two. Event sends event_story_id, and every other
    /// season, Sequel included, sends story_id, so sequel_ticket_use_api.php receives the story id
    /// under story_id. The body carries no season_id.
    /// </summary>
    private class UseTicketCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { 
                if (SessionManager.Story.SeasonId == SeasonId.Event) {
                    return "event_ticket_use_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.SeasonId == SeasonId.Sequel) {
                    return "sequel_ticket_use_api.php" + AccessCodeCommon;
                }
                else
                {
                    return "ticket_use_api.php" + AccessCodeCommon;
                }
            } 
        }
		public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
				if (SessionManager.Story.SeasonId == SeasonId.Event)
				{
					param.Add (CgiKey.event_story_id, SessionManager.Story.StoryId);
				} 
				else 
				{
					param.Add (CgiKey.story_id, SessionManager.Story.StoryId);
				}
                return param;
			}
		}
	}

    /// <summary>
    /// The season chooses one of four common-download endpoints, with DoubtThree getting its own.
    /// The body is only the four common entries, so the season reaches the server through the query
    /// string alone.
    /// </summary>
    private class DownloadListCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { 
                if (SessionManager.Story.SeasonId == SeasonId.Event) {
                    return "event_common_download_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.SeasonId == SeasonId.Sequel) {
                    return "sequel_event_common_download_api.php" + AccessCodeCommon;
                } else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
                    return "doubt3_common_download_api.php" + AccessCodeCommon;
                } else {
                    return "common_download_api.php" + AccessCodeCommon;
                }
            }
        }
        public override VFJsonDictionary Params { get { return CreateCommonParam(); } }
	}

    /// <summary>
    /// Sends SessionManager.Story.EpisodeId as episode_id. EventEpisodeDownloadListCgi sends the
    /// same session value under event_episode_id instead.
    /// </summary>
    private class EpisodeDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "episode_download_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
				param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
	}

    private class EventEpisodeDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_episode_download_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.event_episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    /// <summary>
    /// Builds the same name and body that DownloadListCgi produces when the season is Sequel, but
    /// without checking the season, so callers can fetch the sequel list whatever season is
    /// current.
    /// </summary>
    private class SequelEventDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "sequel_event_common_download_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The chara file id comes from SessionManager.OtokoFile.OtokoFileId. MypageCharaFileSettingCgi
    /// reads WebParamOtokoFileId from the same object instead.
    /// </summary>
    private class OtokoFileDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_download_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.chara_file_id, SessionManager.OtokoFile.OtokoFileId);
                return param;
            }
        }
    }

    /// <summary>
    /// The album request is keyed by SessionManager.StoryMap.AlbumEpisodeId, sent as m_episode_id,
    /// so the story map must hold the album's episode before the request is built.
    /// </summary>
    private class GetAlbumStillCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "album_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{ 
			get 
			{
				var param = CreateCommonParam();
		    	param.Add (CgiKey.m_episode_id, SessionManager.StoryMap.AlbumEpisodeId);
	       	    return param;
			}
		}
	}

    /// <summary>
    /// This class and ReceiveBoxWholeReceivexCgi target the same stock_receive_api.php. The list
    /// request sends only the common entries, and the whole-receive request adds u_stock_id, so
    /// that key is the only difference between what the two send.
    /// </summary>
    private class GetReceiveBoxCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "stock_receive_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params { get { return CreateCommonParam(); } }
    }

    private class ReceiveBoxWholeReceivexCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "stock_receive_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // The whole StockIdList is added as a single value under u_stock_id, so every
                // selected stock id goes in one request.
                param.Add(CgiKey.u_stock_id, SessionManager.Stock.StockIdList);
                return param;
            }
        }
    }

    private class GetSaveSlotCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name { get{ return "save_slot_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
      }
	}

    /// <summary>
    /// Sends the temporary last and first names held on UserStatus. These are filled by whatever
    /// screen collects the name, before this request is built.
    /// </summary>
    private class NameSettingCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "entry_name_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
			get 
			{
                var param = CreateCommonParam();
				param.Add(CgiKey.last_name , SessionManager.UserStatus.TmpUserLastName);
				param.Add(CgiKey.first_name, SessionManager.UserStatus.TmpUserFirstName);
				return param;
			}
		}
	}

    /// <summary>
    /// The doubt and sequel story maps add season_id to the common entries. The love map and the
    /// doubt-two and doubt-three maps send the common entries alone.
    /// </summary>
    private class StoryMapDoubtCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "doubt_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
	}

    private class StoryMapSequelCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "sequel_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
	}

    /// <summary>
    /// Purchases an epilogue set using SessionManager.StoryMap.PurchaseEpilogueSetRateId. Unlike
    /// the shop exchanges, it reads its rate id from the story map, not from SessionManager.Shop.
    /// </summary>
    private class StoryMapDoubtEndSetPurchaseCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "epilogue_set_exchange_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.epilogue_set_rate_id, SessionManager.StoryMap.PurchaseEpilogueSetRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				
                return param;
            }
        }
    }

    private class StoryMapLoveCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "love_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params { get { return CreateCommonParam(); } }
    }

    private class StoryMapEventCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_storymap_top_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
	}

    /// <summary>
    /// The event id comes from SessionManager.Event.ConfirmEventId and is sent as event_id.
    /// EvenetEndStatusPopupApi sends the same value under m_event_id.
    /// </summary>
    private class StoryMapEventDetailCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_storymap_detail_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.event_id, SessionManager.Event.ConfirmEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				
                return param;
            }
        }
    }

    private class StoryMapSequelEventDetailCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "sequel_event_storymap_detail_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.sequel_event_id, SessionManager.StoryMap.CurrentSequelEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// Reports the stored last-shown dates of the mypage popups, read from MyPagePrefs and
    /// UserPrefs at request time. campaign_announce_popup_display_date and entry_popup_display_date
    /// are both filled from ShowedEntryPopupDateAndTime. The doubt-two and doubt-three mypage
    /// requests send the same keys except doubt2_lead_popup_display_date, and take their
    /// early-clear pair from their own prefs classes.
    /// </summary>
    private class MyPageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get { return "mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_display_date, MyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_episode_id, MyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add (CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add (CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add (CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add (CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add(CgiKey.offer_display_date, UserPrefs.ShowedOfferMypageDateAndTime);
                param.Add(CgiKey.last_display_offer_id, UserPrefs.ShowedLastOfferId);
                param.Add (CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime); 
                param.Add (CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime);
                param.Add (CgiKey.doubt2_lead_popup_display_date, MyPagePrefs.ShowedDoubtTwoLeadPopupDateAndTime);
                param.Add (CgiKey.transfer_promotion_popup_display_date, MyPagePrefs.ShowedTransferPromotionPopupDateAndTime);
                // popup_display_flag is 0 after a promotion story has been read and 1 otherwise.
                // The same expression appears in the doubt-two and doubt-three mypage requests.
                param.Add (CgiKey.popup_display_flag, SessionManager.Story.IsPromotionStoryRead ? 0 : 1);
                param.Add (CgiKey.story_id, SessionManager.Story.StoryId);

                return param;
            }
        }
	}

    /// <summary>
    /// Sends the device and registration details on top of the common entries. Values from
    /// VFDeviceInfo, ConnectionUtil and VLinkPlugin are read when Params is accessed, so they
    /// reflect the device state at that moment. RegStep is cast to int, so its numeric value is
    /// sent.
    /// </summary>
    private class UserIdCreate : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "top_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{ 
			get 
			{
                var param = CreateCommonParam();
				param.Add(CgiKey.device_token_id, SessionManager.UserStatus.DeviceToken);
                param.Add(CgiKey.operating_system, VFDeviceInfo.OSVersion);
                param.Add(CgiKey.device_model, VFDeviceInfo.DeviceName);
                // device_identifier_key reads VFDeviceInfo.Vid at request time. The common
                // device_uid entry carries the same source as captured into DEVICE_UID when the
                // type was initialized.
                param.Add(CgiKey.device_identifier_key, VFDeviceInfo.Vid);
                param.Add(CgiKey.identifier_for_vendor, VFDeviceInfo.Idfv);
                param.Add(CgiKey.reg_step, (int)SessionManager.UserStatus.RegStep);
                param.Add(CgiKey.device_time, VFDeviceInfo.DeviceTime);
                param.Add(CgiKey.language, VFDeviceInfo.Language);
                param.Add(CgiKey.country, VFDeviceInfo.Country);
                // The illegal key carries UserStatus.C passed through ToBinaryString, the same
                // conversion SequelEventEntryStatusCgi applies to its entry flag.
                param.Add(CgiKey.illegal, SessionManager.UserStatus.C.ToBinaryString());
                param.Add(CgiKey.connection_type, ConnectionUtil.GetConnectionType());
                param.Add(CgiKey.provider_unique_key, VLinkPlugin.GetUniqueID());
                return param;
			}
		}
	}

    /// <summary>
    /// Compared with the ApServer.WebRoot requests above, the banner request is built differently.
    /// Its directory is a new VFServerDirectory under WebRoot on every read, with a subpath chosen
    /// by the configured environment. Its name has no query string, its body skips the common
    /// entries, and encryption and POST are both switched off.
    /// </summary>
    private class BannerCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory
        { 
            get{
                if (VFSettingManager.Config.Environment == VFEnvironment.Test)
                {
                    return new VFServerDirectory(ApServer.WebRoot, "lead_test/ggl");
                }
                return new VFServerDirectory(ApServer.WebRoot, "lead/ggl");
            }
        }
        public override string Name { get{ return "get_ps_lead_link.php"; } }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = new VFJsonDictionary();
                // The banner id and the user id are assigned through the indexer. The user id goes
                // out under uid, not dlap_uid, and mode is the fixed string "jsonu".
                param[CgiKey.link_id] = SessionManager.Banner.RequestBannerId;
                param[CgiKey.uid] = UserPrefs.DlapUid;
                param[CgiKey.mode] = "jsonu";
                return param;
            }
        }
        public override IVFEncryptType EncryptType { get{ return VFEncryptType.None; } }
		public override bool IsPost { get{ return false; } }
    }

    /// <summary>
    /// The appeal-start requests for the doubt, doubt-two and doubt-three parts all send the common
    /// entries alone. Only the event version adds a question id.
    /// </summary>
    private class AppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "appeal_time_start_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
	}

    /// <summary>
    /// When UserStatus.EventAppealTimeAllTestMode is set, the debug endpoint is used instead of the
    /// normal one. Params is the same either way.
    /// </summary>
    private class EventAppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { 
            get{ 
                if (SessionManager.UserStatus.EventAppealTimeAllTestMode) {
                    return "debug_event_appeal_time_start_api.php" + AccessCodeCommon;
                } else {
                    return "event_appeal_time_start_api.php" + AccessCodeCommon;
                }
            }
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                // The question id comes from UserPrefs.CoverageAppealTimeQuestionId, a stored
                // preference, not from session state like the end request's
                // SessionManager.EventAppealTime.EventQuestionId.
                param.Add(CgiKey.event_question_id,  UserPrefs.CoverageAppealTimeQuestionId);
                return param;
            }
        }
    }

    private class DoubtTwoAppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "doubt2_appeal_time_start_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// MultiMode on SessionManager.AppealTime chooses between the multi and single end endpoints.
    /// The body is the same in both cases: the question id and the chosen choice id. The doubt-two
    /// and doubt-three end requests follow the same pattern, each reading its own appeal-time
    /// session object.
    /// </summary>
    private class AppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{
            return SessionManager.AppealTime.MultiMode ? 
                "appeal_time_end_multi_api.php" + AccessCodeCommon : 
                "appeal_time_end_api.php" + AccessCodeCommon; } 
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.question_id,  SessionManager.AppealTime.QuestionId);
                param.Add(CgiKey.choices_id,  SessionManager.AppealTime.ChosenChoiceId);
                return param;
            }
        }
	}

    /// <summary>
    /// The event end request sends event-prefixed question and choice ids plus the list of used
    /// item ids, all from SessionManager.EventAppealTime. It has no multi-mode endpoint.
    /// </summary>
    private class EventAppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "event_appeal_time_end_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.event_question_id,  SessionManager.EventAppealTime.EventQuestionId);
                param.Add(CgiKey.event_choices_id,  SessionManager.EventAppealTime.EventChosenChoiceId);
                param.Add(CgiKey.event_used_item_id_list,  SessionManager.EventAppealTime.EventUsedItemIdList);
                return param;
            }
        }
    }

    private class DoubtTwoAppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{
            return SessionManager.DoubtTwoAppealTime.MultiMode ? 
                        "doubt2_appeal_time_end_multi_api.php" + AccessCodeCommon : 
                        "doubt2_appeal_time_end_api.php" + AccessCodeCommon; } 
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.question_id,  SessionManager.DoubtTwoAppealTime.QuestionId);
                param.Add(CgiKey.choices_id,  SessionManager.DoubtTwoAppealTime.ChosenChoiceId);
                return param;
            }
        }
    }

    private class DoubtThreeAppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "doubt3_appeal_time_start_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class DoubtThreeAppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return
                    SessionManager.DoubtThreeAppealTime.MultiMode ? 
                        "doubt3_appeal_time_end_multi_api.php" + AccessCodeCommon : 
                        "doubt3_appeal_time_end_api.php" + AccessCodeCommon; } 
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.question_id,  SessionManager.DoubtThreeAppealTime.QuestionId);
                param.Add(CgiKey.choices_id,  SessionManager.DoubtThreeAppealTime.ChosenChoiceId);
                return param;
            }
        }
    }

    /// <summary>
    /// Stamina recovery sends only the common entries. What is recovered is not described by
    /// anything in the body.
    /// </summary>
    private class StaminaRecoverCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "stamina_recover_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params { get{ return CreateCommonParam(); } }
	}

    /// <summary>
    /// The three incentive requests all add season_id and read their campaign or conversion details
    /// from SessionManager.Shop. This one sends the campaign type.
    /// </summary>
    private class IncentiveCampaignCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "incentive_campaign_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.campaign_type, SessionManager.Shop.CampaignType);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class IncentiveCampaignActivationCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "incentive_campaign_activation_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.m_incentive_campaign_id, SessionManager.Shop.CampaignId);
                // secure_udid reads VFDeviceInfo.Vid fresh at request time, from the same source
                // as DEVICE_UID. IncentiveConversionCgi sends that value again under
                // device_identifier_key.
                param.Add(CgiKey.secure_udid, VFDeviceInfo.Vid);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class IncentiveConversionCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "incentive_conversion_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.contents_id, SessionManager.Shop.ContentsId);
                param.Add(CgiKey.conversion_point_id, SessionManager.Shop.ConversionPointId);
                param.Add(CgiKey.device_identifier_key, VFDeviceInfo.Vid);
                return param;
            }
        }
    }

    /// <summary>
    /// The achievement, epilogue selection and love end-info requests send
    /// SessionManager.Story.EpisodeId as episode_id on top of the common entries. Of this group,
    /// only EndInfoCgi also adds season_id.
    /// </summary>
    private class AchievementCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "achievement_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
	}

    private class EpilogueSelectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "epilogue_selection_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
	}

    private class EndInfoCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get{ return "doubt_end_info_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class LovePartEndInfoCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "love_end_info_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    /// <summary>
    /// The page-style classes do not override Params, so the base class's defaults apply, and
    /// everything identifying travels in the encrypted query. The tf value is a page key encrypted
    /// with the same Cryption, giving a name of the form
    /// "common_index.php?dlap_uid=&lt;enc&gt;&amp;pf=&lt;enc&gt;&amp;pj=&lt;enc&gt;&amp;tf=&lt;enc&gt;".
    /// FlickBannerToWebCgi uses the same file and directory without tf.
    /// </summary>
    private class HelpAndFaqHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Common; } }
        public override string Name{ get{ return "common_index.php" + AccessCodeCommonEncrypt + "&tf="+ VFEncryptType.Cryption.Encrypt("help_faq_ggl"); } }
	}

    private class HowToPlayHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Common; } }
        public override string Name{ get{ return "common_index.php" + AccessCodeCommonEncrypt + "&tf="+ VFEncryptType.Cryption.Encrypt("help_howtoplay_ggl"); } }
	}

    private class StoryHowToPlayHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Common; } }
        public override string Name{ get{ return "common_index.php" + AccessCodeCommonEncrypt + "&tf="+ VFEncryptType.Cryption.Encrypt("storyhelp_howtoplay_ggl"); } }
	}

    private class ShopBargainAttentionHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Common; } }
        public override string Name{ get{ return "common_index.php" + AccessCodeCommonEncrypt + "&tf="+ VFEncryptType.Cryption.Encrypt("shop_notice_ggl"); } }
    }

    /// <summary>
    /// The news, event info and sequel event info pages share the encrypted query and differ only
    /// in their ApServer directory and page file.
    /// </summary>
    private class NewsHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.News; } }
        public override string Name{ get { return "index.php" + AccessCodeCommonEncrypt; } }
    }

    private class EventInfoHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Route; } }
        public override string Name{ get { return "info.php" + AccessCodeCommonEncrypt; } }
	}

    private class SequelEventInfoHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Sequel; } }
        public override string Name{ get { return "sequel_info.php" + AccessCodeCommonEncrypt; } }
    }

    /// <summary>
    /// Sends a single body key. A two-entry dictionary of dlap_uid and platform_id is serialized
    /// with .Json, encrypted, and stored under ada, so neither value is readable in the request
    /// without decryption. The target is InquireServer.Root, and the name has no query string.
    /// </summary>
    private class InquireCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return InquireServer.Root; } }
        public override string Name { get { return "view_inquire.cgi"; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = new VFJsonDictionary();
		
		        var ada = new VFJsonDictionary();
                ada[CgiKey.dlap_uid] = UserPrefs.DlapUid;
                ada[CgiKey.platform_id] = PLATFORM_ID;
		
                param[CgiKey.ada] = VFEncryptType.Cryption.Encrypt(ada.Json);

                return param;
            }
        }
    }

    private class FlickBannerToWebCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.Common; } }
        public override string Name { get { return "common_index.php" + AccessCodeCommonEncrypt; } }
    }

    /// <summary>
    /// The three character-profile pages each use their own ApServer directory and page file, with
    /// identification only in the encrypted query.
    /// </summary>
    private class StoryCharacterProfileCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.CharaProfile; } }
        public override string Name { get{ return "chara_profile.php" + AccessCodeCommonEncrypt; } }
    }

    private class DoubtTwoStoryCharacterProfileCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.Doubt2CharaProfile; } }
        public override string Name { get{ return "doubt2_chara_profile.php" + AccessCodeCommonEncrypt; } }
    }

    private class DoubtThreeStoryCharacterProfileCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.Doubt3CharaProfile; } }
        public override string Name { get{ return "doubt3_chara_profile.php" + AccessCodeCommonEncrypt; } }
	}

    /// <summary>
    /// Event selects the event endpoint, and every other season selects the sequel one. In the
    /// Event branch the episode id is sent twice, under episode_id and event_episode_id. Any other
    /// season sends it once, as sequel_event_episode_id. OtokoFileGainCgi branches in exactly the
    /// same way.
    /// </summary>
    private class EventAchievementCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name 
        { 
            get 
            { 
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    return "event_achievement_api.php" + AccessCodeCommon; 
                }
                else
                {
                    return "sequel_event_achievement_api.php" + AccessCodeCommon; 
                }
            }
        }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = CreateCommonParam();
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                    param.Add (CgiKey.event_episode_id, SessionManager.Story.EpisodeId);
                }
                else
                {
                    param.Add (CgiKey.sequel_event_episode_id, SessionManager.Story.EpisodeId);
                }
                return param;
            }
        }
	}

    private class OtokoFileGainCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name 
        { 
            get 
            { 
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    return "otokofile_gain_api.php" + AccessCodeCommon; 
                }
                else
                {
                    return "sequel_otokofile_gain_api.php" + AccessCodeCommon; 
                }
            }
        }
        public override VFJsonDictionary Params
        {
            get 
            {
                var param = CreateCommonParam();
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                    param.Add (CgiKey.event_episode_id, SessionManager.Story.EpisodeId);
                }
                else
                {
                    param.Add (CgiKey.sequel_event_episode_id, SessionManager.Story.EpisodeId);
                }
                return param;
            }
        }
    }

    /// <summary>
    /// Unlike OtokoFileGainCgi, this request does not branch on season. It always sends the episode
    /// id as episode_id to chara_file_gain_api.php.
    /// </summary>
    private class CharaFileGainCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_gain_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    /// <summary>
    /// The event mypage sends only the first four popup entries of MyPageCgi, from the same
    /// MyPagePrefs values, so both pages share those last-shown dates.
    /// </summary>
    private class EventMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get{ return "event_mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_display_date, MyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_episode_id, MyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add (CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                return param;
            }
        }
    }
    private class EvenetEndStatusPopupApi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "event_user_episode_end_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.m_event_id, SessionManager.Event.ConfirmEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    /// <summary>
    /// The sequel event id comes from SessionManager.StoryMap.CurrentSequelEventId, the same value
    /// the sequel entry-status and story-map detail requests send.
    /// </summary>
    private class SequelEventEndStatusPopupApi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "sequel_event_user_episode_end_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.sequel_event_id, SessionManager.StoryMap.CurrentSequelEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class OtokoZukanCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_collection_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
			}
		}
	}

    /// <summary>
    /// Sends the chara file id held on SessionManager.OtokoZukan, not the one on
    /// SessionManager.OtokoFile, plus season_id.
    /// </summary>
    private class OtokoZukanNewMarkCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_notice_ctrl_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
                param.Add(CgiKey.chara_file_id, SessionManager.OtokoZukan.OtokoFileId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
			}
		}
	}

    private class ZukanLevelNewMarkCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_collection_level_notice_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// target_range_type is filled from SessionManager.OtokoZukan.RankingBorderId. The same key
    /// carries EventRanking.BorderId, VoteRanking.BorderId and Matching.DisplayBorderId in the
    /// other ranking requests.
    /// </summary>
    private class ZukanRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "zukan_ranking_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.target_range_type, SessionManager.OtokoZukan.RankingBorderId);
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the current story id, so SessionManager.Story.StoryId must point at the selected
    /// ending story when this request is built.
    /// </summary>
    private class EventEndSelectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_end_select_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                return param;
            }
        }
    }

    /// <summary>
    /// The event round request and the policy, ranking-bonus, border-check and result-judge
    /// requests after it send the common entries alone.
    /// </summary>
    private class EventRoundRequestCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_round_request_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class PolicyCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "policy_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
				return param;
			}
		}
	}

    /// <summary>
    /// Builds its own dictionary without dlap_uid or device_uid, sending only platform, project
    /// version and season. Name still appends AccessCodeCommon, so dlap_uid from UserPrefs does
    /// reach the server through the query string.
    /// </summary>
    private class InitialPolicyCgi : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "initial_policy_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
		{
			get 
			{
                var param = new VFJsonDictionary();
                param.Add(CgiKey.platform_id, PLATFORM_ID);
                param.Add(CgiKey.project_version, PROJECT_VERSION);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
				return param;
			}
		}
	}

    /// <summary>
    /// exchange_target_id is added only when SessionManager.MyFile.isUpdateRequest is set.
    /// CurrentMyFileThumbNailDto is read only in that case, so it needs to hold a value only for
    /// update requests.
    /// </summary>
    private class EventMyFileCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_ranking_myfile_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                if (SessionManager.MyFile.isUpdateRequest)
                    param.Add(CgiKey.exchange_target_id, SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId);
                return param;
            }
        }
    }

    private class EventRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_ranking_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.target_range_type, SessionManager.EventRanking.BorderId);
                return param;
            }
        }
    }

    private class EventRankingBonusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_ranking_bonus_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class BorderCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_ranking_border_popup_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class EventResultJudgeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_result_judge_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The file-delete list request sends season_id and the current story episode.
    /// JudgeFileDeleteCgi uses a separate endpoint keyed by a judge id.
    /// </summary>
    private class FileDeletegCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "delete_file_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    private class EventDoubtPartInfoCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_doubt_part_info_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The question id comes from EventQuestionIdForDeleteQuestion, a separate field from the
    /// EventQuestionId used by the event appeal end request.
    /// </summary>
    private class EventAppealTimeDeleteSelectionCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "event_appeal_time_get_delete_selection_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.event_question_id, SessionManager.EventAppealTime.EventQuestionIdForDeleteQuestion);
                return param;
            }
        }
    }

    /// <summary>
    /// This class is public and has no shared field in WebCgi. Callers create an instance, set
    /// ErrorMessage, and then let the request read Params.
    /// </summary>
    public class ErrorSendCgi : AbstractVFCgi
    {
        public string ErrorMessage;
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "error_send_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // When ErrorMessage is null or empty, it is replaced with a fixed fallback text
                // and Debug.LogError is called. Because the field itself is overwritten, a second
                // read of Params on the same instance finds a non-empty message and neither
                // replaces it nor logs again.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    ErrorMessage = "エラーメッセージがありません。";
                    Debug.LogError("エラーメッセージがないのにErrorSendAPIが実行されました");
                }
                param.Add(CgiKey.error_message, ErrorMessage);
                return param;
            }
        }
    }

    private class DoubtTwoTutorialTopCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "doubt2_tutorial_top_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        { 
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// Sends whatever SessionManager.Story.SeasonId holds when the request is built, both in the
    /// query and in the body. The season chosen must be stored there before the request runs.
    /// </summary>
    private class SwitchSeasonCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name { get{ return "choose_play_season_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the same popup keys as MyPageCgi except doubt2_lead_popup_display_date, with the
    /// early-clear date and episode taken from DoubtTwoMyPagePrefs. The order of the later keys
    /// differs from MyPageCgi but the values match.
    /// </summary>
    private class DoubtTwoMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get{ return "doubt2_mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_display_date, DoubtTwoMyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_episode_id, DoubtTwoMyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add (CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add (CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add (CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add (CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add (CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime); 
                param.Add (CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime); 
                param.Add (CgiKey.popup_display_flag, SessionManager.Story.IsPromotionStoryRead ? 0 : 1);
                param.Add (CgiKey.story_id, SessionManager.Story.StoryId);
                param.Add(CgiKey.offer_display_date, UserPrefs.ShowedOfferMypageDateAndTime);
                param.Add(CgiKey.last_display_offer_id, UserPrefs.ShowedLastOfferId);
                param.Add (CgiKey.transfer_promotion_popup_display_date, MyPagePrefs.ShowedTransferPromotionPopupDateAndTime);
                return param;
            }
        }
    }

    private class DoubtTwoStoryMapDoubtCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "doubt2_doubt_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params { get { return CreateCommonParam(); } }
    }

    private class DoubtThreeStoryMapDoubtCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "doubt3_doubt_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params { get { return CreateCommonParam(); } }
    }

    /// <summary>
    /// Mirrors DoubtTwoMypageCgi key for key, taking the early-clear pair from
    /// DoubtThreeMyPagePrefs.
    /// </summary>
    private class DoubtThreeMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get{ return "doubt3_mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_display_date, DoubtThreeMyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add (CgiKey.early_clear_popup_episode_id, DoubtThreeMyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add (CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add (CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add (CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add (CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add (CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime); 
                param.Add (CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime); 
                param.Add (CgiKey.popup_display_flag, SessionManager.Story.IsPromotionStoryRead ? 0 : 1);
                param.Add (CgiKey.story_id, SessionManager.Story.StoryId);
                param.Add (CgiKey.offer_display_date, UserPrefs.ShowedOfferMypageDateAndTime);
                param.Add (CgiKey.last_display_offer_id, UserPrefs.ShowedLastOfferId);
                param.Add (CgiKey.transfer_promotion_popup_display_date, MyPagePrefs.ShowedTransferPromotionPopupDateAndTime);
                return param;
            }
        }
	}

    private class PromotionDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "promotion_download_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // story_id is assigned through the indexer rather than Add. The value is
                // SessionManager.Story.StoryId, so the promotion story must be current before the
                // request is built.
                param[CgiKey.story_id] = SessionManager.Story.StoryId;
                return param;
            }
        }
    }

    /// <summary>
    /// The all-episode list, idfv update and illegal update requests send the common entries alone.
    /// </summary>
    private class AllEpisodeIdListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "all_episode_id_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class IdfvUpdateCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "idfv_update_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class IllegalUpdateCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "illegal_update_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

	/// <summary>
	/// Sends the registered password, mail address and timestamp from the non-Tmp UserStatus
	/// fields, unlike TransferSettingCgi and TransferInfoMailSendCgi, which send the Tmp pair.
	/// </summary>
	private class TransferRegistCgi : AbstractVFCgi
	{
		protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
		public override string Name { get{ return "transfer_regist_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = CreateCommonParam();
				param.Add(CgiKey.password, SessionManager.UserStatus.TranferRegistPassword);
				param.Add(CgiKey.mail_address, SessionManager.UserStatus.TranferRegistMailAddress);
				param.Add(CgiKey.timestamp, SessionManager.UserStatus.TranferRegistTimeStamp);
				return param;
			}
		}
	}

	private class TransferInfoMailSendCgi : AbstractVFCgi
	{
		/// <summary>
		/// Uses TransferMailServer.WebRoot rather than ApServer.WebRoot. The name and body are
		/// built the same way as the other common requests.
		/// </summary>
		protected override IVFDirectory Directory { get{ return TransferMailServer.WebRoot; } }
		public override string Name { get{ return "transfer_info_mail_send_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = CreateCommonParam();
				param.Add(CgiKey.password, SessionManager.UserStatus.TmpTranferRegistPassword);
				param.Add(CgiKey.mail_address, SessionManager.UserStatus.TmpTranferRegistMailAddress);
				return param;
			}
		}
	}

	/// <summary>
	/// Reports a download's type, event id, time and file count from SessionManager.Download. The
	/// event id goes under m_event_id, the same key EvenetEndStatusPopupApi uses.
	/// </summary>
	private class DownloadTimeRegistCgi : AbstractVFCgi
	{
		protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
		public override string Name { get{ return "download_time_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = CreateCommonParam();
				param.Add(CgiKey.download_type, SessionManager.Download.DownloadType);
				param.Add(CgiKey.m_event_id, SessionManager.Download.DownloadEventId);
				param.Add(CgiKey.download_time, SessionManager.Download.DownloadTime);
				param.Add(CgiKey.download_file_count, SessionManager.Download.DownloadFileCount);
				return param;
			}
		}
	}

	/// <summary>
	/// A web-view page under ApServer.WebViewRoot, identified only by the encrypted query.
	/// JudgeNewsCgi follows the same pattern.
	/// </summary>
	private class ItemUseCampaignCgi : AbstractVFCgi
	{
		protected override IVFDirectory Directory { get{ return ApServer.WebViewRoot; } }
		public override string Name { get{ return "item_use_campaign_detail.php" + AccessCodeCommonEncrypt; } }
	}

    /// <summary>
    /// The three offer-history requests all read SessionManager.Offer.CurrentOfferDto, so an offer
    /// must be current before any of them is built. This one adds the bought payment item, the
    /// exchange one adds the exchanged episode rate, and the display one adds the offer's timing
    /// type.
    /// </summary>
    private class OfferPaymentHistoryCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "offer_payment_history_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.m_offer_id, SessionManager.Offer.CurrentOfferDto.OfferId);
                param.Add(CgiKey.m_payment_item_id, SessionManager.Offer.BuyPaymentId);
                return param;
            }
        }
    }

    private class OfferEpisodeExchangeHistoryCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "offer_episode_exchange_history_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.m_offer_id, SessionManager.Offer.CurrentOfferDto.OfferId);
                param.Add(CgiKey.m_episode_rate_id, SessionManager.Offer.ExchangeEpisodeRateId);
                return param;
            }
        }
    }

    private class OfferDisplayHistoryCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "offer_display_history_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.m_offer_id, SessionManager.Offer.CurrentOfferDto.OfferId);
                param.Add(CgiKey.offer_timing_type, SessionManager.Offer.CurrentOfferDto.OfferTimingType);
                return param;
            }
        }
    }

	/// <summary>
	/// This class and TransferFbSettingCgi send the same fourteen profile fields from
	/// SessionManager.Facebook on top of the common entries. Only their endpoint files differ, so a
	/// field added to one usually belongs in both.
	/// </summary>
	private class AppliRegInfoFbCgi : AbstractVFCgi
	{
		protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
		public override string Name { get{ return "fb_info_regist_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = CreateCommonParam();
				param.Add(CgiKey.facebook_id, SessionManager.Facebook.FacebookId);
				param.Add(CgiKey.login_state, SessionManager.Facebook.LoginState);
				param.Add(CgiKey.email, SessionManager.Facebook.Email);
				param.Add(CgiKey.name, SessionManager.Facebook.Name);
				param.Add(CgiKey.first_name, SessionManager.Facebook.FirstName);
				param.Add(CgiKey.last_name, SessionManager.Facebook.LastName);
				param.Add(CgiKey.max_age, SessionManager.Facebook.MaxAge);
				param.Add(CgiKey.min_age, SessionManager.Facebook.MinAge);
				param.Add(CgiKey.link, SessionManager.Facebook.Link);
				param.Add(CgiKey.gender, SessionManager.Facebook.Gender);
				param.Add(CgiKey.locale, SessionManager.Facebook.Locale);
				param.Add(CgiKey.picture, SessionManager.Facebook.Picture);
				param.Add(CgiKey.timezone, SessionManager.Facebook.Timezone);
				param.Add(CgiKey.updated_time, SessionManager.Facebook.UpdatedTime);
				return param;
			}
		}
	}

	private class TransferFbSettingCgi : AbstractVFCgi
	{
		protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
		public override string Name { get{ return "user_takeover_data_fb_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = CreateCommonParam();
				param.Add(CgiKey.facebook_id, SessionManager.Facebook.FacebookId);
				param.Add(CgiKey.login_state, SessionManager.Facebook.LoginState);
				param.Add(CgiKey.email, SessionManager.Facebook.Email);
				param.Add(CgiKey.name, SessionManager.Facebook.Name);
				param.Add(CgiKey.first_name, SessionManager.Facebook.FirstName);
				param.Add(CgiKey.last_name, SessionManager.Facebook.LastName);
				param.Add(CgiKey.max_age, SessionManager.Facebook.MaxAge);
				param.Add(CgiKey.min_age, SessionManager.Facebook.MinAge);
				param.Add(CgiKey.link, SessionManager.Facebook.Link);
				param.Add(CgiKey.gender, SessionManager.Facebook.Gender);
				param.Add(CgiKey.locale, SessionManager.Facebook.Locale);
				param.Add(CgiKey.picture, SessionManager.Facebook.Picture);
				param.Add(CgiKey.timezone, SessionManager.Facebook.Timezone);
				param.Add(CgiKey.updated_time, SessionManager.Facebook.UpdatedTime);
				return param;
			}
		}
	}

	private class ChatWorkApi : AbstractVFCgi
	{
		/// <summary>
		/// The name is empty, so the request goes to the ChatWorkServer.API directory itself.
		/// EncryptType and IsEncrypt are both switched off, so the body goes out unencrypted.
		/// </summary>
		protected override IVFDirectory Directory { get{ return ChatWorkServer.API; } }
		public override string Name { get{ return ""; } }
		public override IVFEncryptType EncryptType { get{ return VFEncryptType.None; } }
		public override bool IsEncrypt { get{ return false; } }

		public override VFJsonDictionary Params 
		{
			get 
			{
				var param = new VFJsonDictionary ();
				// The body skips the common entries and carries only the message read from
				// ErrorSendHelper.ErrorMessage at request time, not from an instance field as in
				// ErrorSendCgi.
				param.Add (CgiKey.error_message, ErrorSendHelper.ErrorMessage);
				return param;
			}
		}
		/// <summary>
		/// Returns a new dictionary on every read, declaring a form-urlencoded content type and
		/// adding the service's token header alongside it.
		/// </summary>
		public override Dictionary<string, string> Headers 
		{
			get 
			{
				var headers = new Dictionary<string, string>();
				headers.Add("Content-type", "application/x-www-form-urlencoded");
				headers.Add("X-ChatWorkToken", "YOUR_CHATWORK_API_TOKEN");
				return headers;
			}
		}
	}

    /// <summary>
    /// Event selects the event endpoint and sends event_story_id. Every other season selects the
    /// sequel endpoint and sends sequel_event_story_id. Both branches carry
    /// SessionManager.Story.StoryId.
    /// </summary>
    private class EventStorySelectionCharaCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { 
            get 
            {
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    return "event_story_selection_chara_api.php" + AccessCodeCommon;
                }
                else
                {
                    return "sequel_event_story_selection_chara_api.php" + AccessCodeCommon;
                }
            }
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    param.Add (CgiKey.event_story_id, SessionManager.Story.StoryId);
                }
                else
                {
                    param.Add (CgiKey.sequel_event_story_id, SessionManager.Story.StoryId);
                }
                
                return param;
            }
        }
    }

    /// <summary>
    /// The chara file id comes from WebParamOtokoFileId, and season_id comes from
    /// SessionManager.OtokoFile.SeasonId without the int cast the other getters apply to
    /// Story.SeasonId. The value is sent as whatever type that property holds.
    /// </summary>
    private class MypageCharaFileSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "chara_file_setting_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.chara_file_id, SessionManager.OtokoFile.WebParamOtokoFileId);
                param.Add(CgiKey.season_id, SessionManager.OtokoFile.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// The endpoint follows the season in three ways. The body does not branch: StoryId is sent
    /// under both event_story_id and story_id, so all three endpoints receive the same body.
    /// </summary>
    private class DebugNextEventStoryCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { 
            get 
            { 
                if (SessionManager.Story.SeasonId == SeasonId.Event) 
                {
                    return "debug_next_event_story_api.php" + AccessCodeCommon;
                } 
                else if (SessionManager.Story.SeasonId == SeasonId.Sequel)
                {
                    return "debug_next_sequel_event_story_api.php" + AccessCodeCommon;
                }
                else
                {
                    return "debug_next_story_api.php" + AccessCodeCommon;
                }
            } 
        }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.event_story_id, SessionManager.Story.StoryId);
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the last news-popup and logo-effect display dates stored in JudgeMypagePrefs.
    /// </summary>
    private class JudgeMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory{ get { return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add (CgiKey.news_popup_display_date, JudgeMypagePrefs.NewsPopupDisplayDate);
                param.Add (CgiKey.logo_effect_display_date, JudgeMypagePrefs.LogoEffectDisplayDate);
                return param;
            }
        }
    }

    private class JudgeNewsCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebViewRoot; } }
        public override string Name{ get{ return "judge_news.php" + AccessCodeCommonEncrypt; } }
    }

    private class JudgeVoteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_vote_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the plan id, the currency use type and amount, and the fever flag, all read from
    /// SessionManager.Judge when the request is built.
    /// </summary>
    private class JudgeVoteExecuteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_vote_execute_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.m_judge_plan_id, SessionManager.Judge.PlanId);
                param.Add(CgiKey.use_type, SessionManager.Judge.UseType);
                param.Add(CgiKey.use_amount, SessionManager.Judge.UseAmount);
                param.Add(CgiKey.fever_flag, SessionManager.Judge.FeverFlag);
                return param;
            }
        }
    }

    private class JudgeForecastCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_forecast_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    /// <summary>
    /// The forecast's use type goes under the same use_type key as the vote execute request, but is
    /// read from SessionManager.Judge.ForecastUseType. The chosen forecasts go in one value as
    /// forecast_choice_list.
    /// </summary>
    private class JudgeForecastExecuteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_forecast_execute_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.use_type, SessionManager.Judge.ForecastUseType);
                param.Add(CgiKey.forecast_choice_list, SessionManager.Judge.ForecastChoiceList);
                return param;
            }
        }
    }

    /// <summary>
    /// target_range_type is filled from SessionManager.VoteRanking.BorderId, so the selected border
    /// range decides which slice of the ranking is requested.
    /// </summary>
    private class VoteRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_vote_ranking_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.target_range_type, SessionManager.VoteRanking.BorderId);
                return param;
            }
        }
    }

    private class VoteRankingBonusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_vote_ranking_bonus_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class VoteRankingBorderCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_vote_ranking_border_popup_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The judge status, result, comment-tab and profile-setting requests that follow send the
    /// common entries alone.
    /// </summary>
    private class JudgeStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeResultMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_result_mypage_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeResultEffectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_result_announce_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeResultDisplayCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_result_display_check_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeCommentSendTabCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_comment_send_tab_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The plan enum is sent by name in lower case, so a member named, say, Basic would go out as
    /// basic. The comment type is sent as its int value. JudgeCommentCompleteCgi builds the same
    /// three entries from the same session comment, so the confirm and complete steps carry
    /// identical content.
    /// </summary>
    private class JudgeCommentSendPopUpCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_comment_confirm_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.plan_name, SessionManager.CommentSend.Comment.Plan.ToString().ToLower());
                param.Add(CgiKey.comment_type, (int)SessionManager.CommentSend.Comment.Type.Value);
                param.Add(CgiKey.body, SessionManager.CommentSend.Comment.Body.Message);
                return param;
            }
        }
    }

    private class JudgeCommentCompleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_comment_complete_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.plan_name, SessionManager.CommentSend.Comment.Plan.ToString().ToLower());
                param.Add(CgiKey.comment_type, (int)SessionManager.CommentSend.Comment.Type.Value);
                param.Add(CgiKey.body, SessionManager.CommentSend.Comment.Body.Message);
                return param;
            }
        }
    }

    private class JudgeCommentListTabCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_comment_list_tab_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeProfileSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_profile_setting_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the job id, birth date and job detail held on SessionManager.CommentSend.
    /// </summary>
    private class JudgeProfileUpdateCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_profile_update_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.job_id, SessionManager.CommentSend.Job.JobId);
                param.Add(CgiKey.birthday, SessionManager.CommentSend.BirthDate);
                param.Add(CgiKey.job_detail, SessionManager.CommentSend.JobDetail);
                return param;
            }
        }
    }

    /// <summary>
    /// Sends the border range and character selected for display on SessionManager.Matching.
    /// </summary>
    private class JudgeMatchingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_love_ranking_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.target_range_type, SessionManager.Matching.DisplayBorderId);
                param.Add(CgiKey.chara_id, SessionManager.Matching.DisplayCharaId);
                return param;
            }
        }
    }

    private class JudgeResultMapCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_result_map_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class GetGradeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_get_grade_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    /// <summary>
    /// The result-map detail and forecast-result requests both send
    /// SessionManager.Matching.DisplayJudgeId as select_m_judge_id.
    /// </summary>
    private class JudgeResultMapDetailCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_result_map_detail_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.select_m_judge_id, SessionManager.Matching.DisplayJudgeId);
                return param;
            }
        }
    }

    private class JudgeForecastResultCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_forecast_result_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.select_m_judge_id, SessionManager.Matching.DisplayJudgeId);
                return param;
            }
        }
    }

    /// <summary>
    /// The character id comes from DisplayGradeCharaId, a different field from the DisplayCharaId
    /// that JudgeMatchingCgi sends under the same key.
    /// </summary>
    private class CharaGradeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "judge_grade_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.chara_id, SessionManager.Matching.DisplayGradeCharaId);;
                return param;
            }
        }
	}

    /// <summary>
    /// Sends the challenge type from SessionManager.Challenge. The reward request below sends
    /// MChallengeStatusIdList as a single value under m_challenge_status_id.
    /// </summary>
    private class ChallengeList : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "challenge_list_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
				param.Add(CgiKey.challenge_type_id, SessionManager.Challenge.challenge_type_id);
				return param;
			}
		}
	}

    private class ChallengeRewardReceive : AbstractVFCgi
	{
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "challenge_reward_receive_api.php" + AccessCodeCommon; } }
		public override VFJsonDictionary Params 
		{
			get 
			{
                var param = CreateCommonParam();
				param.Add(CgiKey.m_challenge_status_id, SessionManager.Challenge.MChallengeStatusIdList);
				return param;
			}
		}
	}

    private class MainSeasonListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get{ return ApServer.WebRoot; } }
        public override string Name{ get{ return "main_season_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                return param;
            }
        }
    }

    private class JudgeFileDeleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_delete_file_list_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                // When JudgeId is 0, ResultJudgeId is sent instead. For example, JudgeId 0 and
                // ResultJudgeId 12 send judge_id 12, while JudgeId 7 sends 7 whatever
                // ResultJudgeId holds.
                if (SessionManager.Judge.JudgeId == 0)
                {
                    param.Add(CgiKey.judge_id, SessionManager.Judge.ResultJudgeId);
                }
                else
                {
                    param.Add(CgiKey.judge_id, SessionManager.Judge.JudgeId);
                }
                return param;
            }
        }
    }

    private class JudgeEntryStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
        public override string Name { get { return "judge_entry_status_api.php" + AccessCodeCommon; } }
        public override VFJsonDictionary Params 
        {
            get 
            {
                var param = CreateCommonParam();
                // The entry flag is sent unconverted, as in EventEntryStatusCgi, together with
                // season_id.
                param.Add(CgiKey.entry_execute_flag, SessionManager.Judge.EntryExecuteFlag);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                
                return param;
            }
        }
    }
}
