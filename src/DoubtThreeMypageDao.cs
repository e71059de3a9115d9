/// <summary>
/// Turns the my-page response dictionary into a MyPageDto, and while doing so writes several values
/// into SessionManager and DoubtThreeMyPagePrefs. The endpoint and indicator settings come from
/// overrides of the base DAO, and GetResult does the parsing. GetResult reads the top-level keys in
/// a fixed order and hands each nested entry to one of the private Create helpers. Order matters
/// because of shared state: GetResult clears IsLeadPopupNeed and resets the offer session before
/// parsing, and the popup and badge helpers may then set session fields again. Popups from
/// popup_display_list go into the list first, followed by the news, challenge-clear and
/// transfer-promotion popups added on the client side.
/// </summary>
public class DoubtThreeMypageDao :
    LANNEZO.Core.AbstractVFHttpConnectDicDao<MyPageDto> {
    /// <summary>
    /// Keys read from the top-level response and its nested my-page, dress-up and revisit
    /// dictionaries; the member names are spelled as the snake_case keys of the response and are
    /// passed straight to the VFJsonDictionary getters.
    /// </summary>
    private enum JsonKey {
        // マイページ
        popup_display_list, stamp_icon_image_file_name, got_bonus_background_file_name,
        stamp_count,
        stampboard_file_name, announcement_id, announcement_url,
        early_clear_deadline, early_clear_episode_id, early_clear_episode_icon_file_name,
        early_clear_hurdle_milume,
        released_love_season_episode_type_id,
        released_love_season_episode_type_name,
        item_use_campaign_id, campaign_announce_background_file_name,
        campaign_announce_button_file_name, campaign_announce_deadline,
        story_map_badge_flag, present_receivable_count, challenge_clear_count,
        mission_clear_notice_flag,
        notification, message,
        flick_banner, file_name, link, link_type,
        appeal_time_release_flag, save_slot_flag, transfer_promotion_flag,
        event_id, event_announce_deadline,
        collection_level, previous_collection_level, is_otoko_file_get,
        thumbnail_image_file_name, file_number, rarity,
        get_condition_title, get_condition_caption,
        subject, stamp_list, stamp_x, stamp_y, icon_image_file_name,
        badge_list, m_mypage_badge_id, badge_file_path,
        badge_type, badge_x, badge_y,
        event_term_notice_balloon_text,
        event_term_notice_balloon_image_file_name,
        // 着せ替え
        get_chara_file_list, download_path, get_flag,
        image_download_list, download_image_file_name,
        setting_chara_file,
        // 再訪
        bg_image_file_name, balloon_thumb_file_name,
    }
    /// <summary>
    /// Keys for the offer block and its item and episode entries. This enum has its own
    /// icon_image_file_name and name members, and the offer helpers pass these, not the JsonKey
    /// members with the same spelling.
    /// </summary>
    private enum OfferJsonKey {
        // オファー
        offer, m_offer_id, offer_type, offer_timing_type,
        timelimit_display_flag, limit_check_flag,
        popup_background_image_file_name,
        offer_animation_image_file_name_left,
        offer_animation_image_file_name_right,
        offer_animation_image_file_name_center,
        offer_item_list, m_payment_item_id, product_number,
        purchase_flag, analytics_token, price, item_text,
        offer_episode_list, icon_image_file_name, m_episode_id,
        m_episode_rate_id, m_episode_type_id, coin_count,
        conversion_token, name, caption, story_text, summary_index
    }
    /// <summary>
    /// The callback is typed to take a MyPageDto, the type GetResult builds; the second base
    /// argument is passed as null.
    /// </summary>
    public DoubtThreeMypageDao(System.Action<MyPageDto> callback) :
    base(callback, null) {
    }
    /// <summary>
    /// Selects the DoubtThreeMypage entry of WebCgi as the request target for this DAO.
    /// </summary>
    protected override LANNEZO.Core.IVFCgi Cgi {
        get { return WebCgi.DoubtThreeMypage; }
    }
    /// <summary>
    /// Show-indicator answers true, while the hide-indicator override below answers false.
    /// </summary>
    protected override bool IsShowIndicator {
        get { return true; }
    }
    protected override bool IsHideIndicator {
        get { return false; }
    }
    /// <summary>
    /// Builds the DTO from the parsed response. IsLeadPopupNeed is cleared first because the Lead
    /// case in CreateMyPagePopupItem sets it back to true, so after parsing it reflects only this
    /// response. The offer session is reset before the optional offer block is read. Missing scalar
    /// keys fall back to 0, false or an empty string, and several optional blocks are guarded with
    /// ContainsKey or a null check.
    /// </summary>
    protected override MyPageDto GetResult(LANNEZO.Core.VFJsonDictionary result) {
        SessionManager.MyPage.IsLeadPopupNeed = false;
        // A missing event_id defaults to 0, which IsEventOpen treats as no open event. For
        // example, event_id 12 gives EventId 12 and IsEventOpen true, and an absent key gives 0
        // and false.
        SessionManager.Event.EventId =
            result.GetInt(JsonKey.event_id, 0);
        SessionManager.Event.IsEventOpen = SessionManager.Event.EventId != 0;
        MyPageDto myPageDto =
            new MyPageDto();
        // Created empty up front so that the server popups and the popups appended later on the
        // client side share one list in a known order.
        myPageDto.MyPagePopupList =
            new System.Collections.Generic.List<IMyPagePopup>();
        myPageDto.AppealTimeReleaseFlagFromWeb =
            result.GetBool(JsonKey.appeal_time_release_flag, false);
        myPageDto.SaveSlotFlagFromWeb =
            result.GetBool(JsonKey.save_slot_flag, false);
        myPageDto.TransferPromotionFlagFromWeb =
            result.GetBool(JsonKey.transfer_promotion_flag, false);
        myPageDto.EventTermNoticeBalloonText =
            result.GetString(JsonKey.event_term_notice_balloon_text, string.Empty);
        string eventTermNoticeBalloonFileName =
            result.GetString(JsonKey.event_term_notice_balloon_image_file_name,
            string.Empty);
        // The balloon texture is built from the my-page texture directory only when the file name
        // is non-empty; otherwise EventTermNoticeBalloonImageFile keeps the initial value of a new
        // MyPageDto.
        if (!string.IsNullOrEmpty(eventTermNoticeBalloonFileName)) {
            myPageDto.EventTermNoticeBalloonImageFile =
                new LANNEZO.Core.VFTexture(
                    eventTermNoticeBalloonFileName,
                    ResourceDirectory.MyPageTexture,
                    null);
        }
        System.Collections.Generic.List<MyPageNoticeBarDto> noticeBarDtoList =
            new System.Collections.Generic.List<MyPageNoticeBarDto>();
        LANNEZO.Core.VFJsonDictionary jsonDicNoticeBar =
            result.GetJsonDic(JsonKey.notification);
        // Builds one notice bar per notification entry, in the order SortedKeys yields. Each value
        // is a nested dictionary from which only message is read.
        foreach (string noticeBarNum in jsonDicNoticeBar.SortedKeys) {
            noticeBarDtoList.Add(
                CreateMyPageNoticeBarDto(jsonDicNoticeBar.GetJsonDic(noticeBarNum)));
        }
        myPageDto.NoticeBarDtoList = noticeBarDtoList;
        System.Collections.Generic.List<MyPageFlickBannerDto> flickBannerDtoList =
            new System.Collections.Generic.List<MyPageFlickBannerDto>();
        LANNEZO.Core.VFJsonDictionary jsonDicFlickBanner =
            result.GetJsonDic(JsonKey.flick_banner);
        // Flick banners follow the same pattern: one MyPageFlickBannerDto per nested entry, in
        // SortedKeys order.
        foreach (string flickBannerNum in jsonDicFlickBanner.SortedKeys) {
            flickBannerDtoList.Add(
                CreateMyPageFlickBannerDto(
                    jsonDicFlickBanner.GetJsonDic(flickBannerNum)));
        }
        myPageDto.FlickBannerDtoList = flickBannerDtoList;
        System.Collections.Generic.List<MyPageBadgeDto> badgeDtoList =
            new System.Collections.Generic.List<MyPageBadgeDto>();
        LANNEZO.Core.VFJsonDictionary jsonDicBadge =
            result.GetJsonDic(JsonKey.badge_list);
        // badge_list may be absent, and BadgeDtoList is then still set, to an empty list. Creating
        // each badge can also overwrite OneTimeBadgeId in the session.
        if (jsonDicBadge != null) {
            foreach (string badgeNum in jsonDicBadge.SortedKeys) {
                badgeDtoList.Add(
                    CreateMyPageBadgerDto(jsonDicBadge.GetJsonDic(badgeNum)));
            }
        }
        myPageDto.BadgeDtoList = badgeDtoList;
        // One list collects every texture that still has to be downloaded: character-file
        // thumbnails first, then the entries of image_download_list.
        System.Collections.Generic.List<LANNEZO.Core.IVFTexture> downloadImageList =
            new System.Collections.Generic.List<LANNEZO.Core.IVFTexture>();
        LANNEZO.Core.VFJsonArray getCharaFileDicList =
            result.GetJsonArray(JsonKey.get_chara_file_list);
        for (int i = 0; i < getCharaFileDicList.Count; i++) {
            var gainCharaFileInfo =
                getCharaFileDicList.GetJsonDic(i);
            // Only entries whose get_flag is true are considered; the rest are skipped and queue
            // nothing.
            if (gainCharaFileInfo.GetBool(
                JsonKey.get_flag, false)) {
                // The local path to check is the persistent download directory joined with the
                // thumbnail name, e.g. Persistent.Path plus thumb_01.png. With an empty name,
                // Path.Combine returns the directory itself, and File.Exists returns false for a
                // directory, so such an entry is still queued.
                System.String charaFileThumbnailPath =
                    System.IO.Path.Combine(LANNEZO.Core.VFDownloadDirectory.Persistent.Path,
                                 gainCharaFileInfo.GetString(
                                    JsonKey.thumbnail_image_file_name, System.String.Empty));
                // The server directory comes from each entry's own download_path, so different
                // thumbnails can be fetched from different locations.
                LANNEZO.Core.IVFServerDirectory charaFileThumbnailServer =
                    new LANNEZO.Core.VFServerDirectory(gainCharaFileInfo.GetString(
                        JsonKey.download_path, System.String.Empty));
                // A file already on disk is not queued again. Only missing files are added, to be
                // fetched from the entry's server into the persistent directory.
                if (!System.IO.File.Exists(charaFileThumbnailPath)) {
                    downloadImageList.Add(
                        new LANNEZO.Core.VFTexture(
                            gainCharaFileInfo.GetString(
                                JsonKey.thumbnail_image_file_name,
                                System.String.Empty),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            charaFileThumbnailServer));
                }
            }
        }
        // image_download_list is optional. Each entry is handled like a character-file thumbnail,
        // but it is keyed by download_image_file_name and has no get_flag filter.
        if (result.ContainsKey(JsonKey.image_download_list)) {
            LANNEZO.Core.VFJsonArray downloadImageArray =
                result.GetJsonArray(JsonKey.image_download_list);
            for (int i = 0; i < downloadImageArray.Count; i++) {
                var downloadImageInfo =
                    downloadImageArray.GetJsonDic(i);
                System.String downloadImagePath =
                    System.IO.Path.Combine(LANNEZO.Core.VFDownloadDirectory.Persistent.Path,
                                 downloadImageInfo.GetString(
                                    JsonKey.download_image_file_name, System.String.Empty));
                LANNEZO.Core.IVFServerDirectory server =
                    new LANNEZO.Core.VFServerDirectory(downloadImageInfo.GetString(
                        JsonKey.download_path, System.String.Empty));
                if (!System.IO.File.Exists(downloadImagePath)) {
                    downloadImageList.Add(
                        new LANNEZO.Core.VFTexture(
                            downloadImageInfo.GetString(
                                JsonKey.download_image_file_name,
                                System.String.Empty),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            server));
                }
            }
        }
        myPageDto.DownloadImageList =
            downloadImageList;
        // CharaFileName is assigned only when setting_chara_file is present; otherwise it keeps
        // the initial value of a new MyPageDto.
        if (result.ContainsKey(JsonKey.setting_chara_file)) {
            myPageDto.CharaFileName =
                result.GetString(
                    JsonKey.setting_chara_file,
                    string.Empty);
        }
        // The reset runs on every response, so an offer from an earlier response does not survive
        // when this one has no offer key. CurrentOfferDto is assigned only at the end of the block
        // below.
        SessionManager.Offer.ResetSession();
        if (result.ContainsKey(OfferJsonKey.offer)) {
            System.Collections.Generic.List<LANNEZO.Core.IVFTexture>
                offerImageList =
                    new System.Collections.Generic.List<LANNEZO.Core.IVFTexture>();
            var offerDateJsonDict =
                result.GetJsonDic(OfferJsonKey.offer);
            OfferDto offerDto = new OfferDto();
            offerDto.OfferId =
                offerDateJsonDict.GetInt(
                    OfferJsonKey.m_offer_id, 0);
            offerDto.OfferType =
                offerDateJsonDict.GetInt(
                    OfferJsonKey.offer_type, 0);
            offerDto.OfferTimingType =
                offerDateJsonDict.GetInt(
                    OfferJsonKey.offer_timing_type, 0);
            offerDto.TimeLimitDisplayFlag =
                offerDateJsonDict.GetBool(
                    OfferJsonKey.timelimit_display_flag, false);
            offerDto.LimitCheckFlag =
                offerDateJsonDict.GetBool(
                    OfferJsonKey.limit_check_flag, false);
            // The four DlTexture fields are built for every offer, even when a file name is empty;
            // only the download list below filters out empty names.
            offerDto.PopupBackgroundFileName =
                new DlTexture(offerDateJsonDict.GetString(
                    OfferJsonKey.popup_background_image_file_name, string.Empty));
            offerDto.OfferAnimationImageFileNameLeft =
                new DlTexture(offerDateJsonDict.GetString(
                    OfferJsonKey.offer_animation_image_file_name_left, string.Empty));
            offerDto.OfferAnimationImageFileNameRight =
                new DlTexture(offerDateJsonDict.GetString(
                    OfferJsonKey.offer_animation_image_file_name_right, string.Empty));
            offerDto.OfferAnimationImageFileNameCenter =
                new DlTexture(offerDateJsonDict.GetString(
                    OfferJsonKey.offer_animation_image_file_name_center, string.Empty));
            // Non-empty animation names are queued for download from SrcServer.Image into the
            // persistent directory, in left, right, center order; the popup background is not
            // queued. For example, left a.png, right empty and center c.png give the list [a.png,
            // c.png].
            if (!string.IsNullOrEmpty(offerDateJsonDict.GetString(
                OfferJsonKey.offer_animation_image_file_name_left, string.Empty))) {
                offerImageList.Add(
                    new LANNEZO.Core.VFTexture(
                        offerDateJsonDict.GetString(
                            OfferJsonKey.offer_animation_image_file_name_left, string.Empty),
                        LANNEZO.Core.VFDownloadDirectory.Persistent,
                        SrcServer.Image));
            }
            if (!string.IsNullOrEmpty(offerDateJsonDict.GetString(
                OfferJsonKey.offer_animation_image_file_name_right, string.Empty))) {
                offerImageList.Add(
                    new LANNEZO.Core.VFTexture(
                        offerDateJsonDict.GetString(
                            OfferJsonKey.offer_animation_image_file_name_right, string.Empty),
                        LANNEZO.Core.VFDownloadDirectory.Persistent,
                        SrcServer.Image));
            }
            if (!string.IsNullOrEmpty(offerDateJsonDict.GetString(
                OfferJsonKey.offer_animation_image_file_name_center, string.Empty))) {
                offerImageList.Add(
                    new LANNEZO.Core.VFTexture(
                        offerDateJsonDict.GetString(
                            OfferJsonKey.offer_animation_image_file_name_center, string.Empty),
                        LANNEZO.Core.VFDownloadDirectory.Persistent,
                        SrcServer.Image));
            }
            offerDto.OfferAnimationImageList =
                offerImageList;
            // The item and episode lists are set only when their keys exist; otherwise those
            // properties keep the initial values of a new OfferDto.
            if (offerDateJsonDict.ContainsKey(
                OfferJsonKey.offer_item_list)) {
                System.Collections.Generic.List<OfferItemDto>
                    offerItemList =
                        new System.Collections.Generic.List<OfferItemDto>();
                var offerItemJsonDict =
                    offerDateJsonDict.GetJsonDic(
                        OfferJsonKey.offer_item_list);
                // Items are built by CreateOfferItemDto in SortedKeys order; episodes below follow
                // the same pattern with CreateOfferEpisodeDto.
                foreach (string offerItemNum in offerItemJsonDict.SortedKeys) {
                    offerItemList.Add(CreateOfferItemDto(
                        offerItemJsonDict.GetJsonDic(offerItemNum)));
                }
                offerDto.OfferItemDtoList =
                    offerItemList;
            }
            if (offerDateJsonDict.ContainsKey(
                OfferJsonKey.offer_episode_list)) {
                System.Collections.Generic.List<OfferEpisodeDto>
                    offerEpisodeList =
                        new System.Collections.Generic.List<OfferEpisodeDto>();
                var offerEpisodeJsonDict =
                    offerDateJsonDict.GetJsonDic(
                        OfferJsonKey.offer_episode_list);
                foreach (string offerEpisodeNum
                    in offerEpisodeJsonDict.SortedKeys) {
                    offerEpisodeList.Add(CreateOfferEpisodeDto(
                        offerEpisodeJsonDict.GetJsonDic(offerEpisodeNum)));
                }
                offerDto.OfferEpisodeDtoList =
                    offerEpisodeList;
            }
            // The finished offer reaches the session only here, after both optional lists have
            // been filled.
            SessionManager.Offer
                .CurrentOfferDto =
                offerDto;
        }
        // These three session values are written on every response and default to 0, 0 and false
        // when their keys are absent.
        SessionManager.MyPage.StockReceivableCount =
            result.GetInt(JsonKey.present_receivable_count, 0);
        SessionManager.MyPage.ChallengeReceivableCount =
            result.GetInt(JsonKey.challenge_clear_count, 0);
        SessionManager.MyPage.IsChallengeNoticeFlag =
            result.GetBool(JsonKey.mission_clear_notice_flag, false);
        var jsonDic =
        result.GetJsonDic(JsonKey.popup_display_list);
        // popup_display_list may be absent. Each entry goes through CreateMyPagePopupItem, and its
        // return value is appended in SortedKeys order, so server popups always come before the
        // popups appended below.
        if (jsonDic != null) {
            foreach (string popupKey in jsonDic.SortedKeys) {
                myPageDto.MyPagePopupList.Add(
                    CreateMyPagePopupItem(jsonDic.GetJsonDic(popupKey)));
            }
        }
        // The news popup is added only while it has not been shown this session and the
        // registration step is past TUTORIAL_TA01.
        if (!SessionManager.MyPage.IsNewsPopupShowed
            && SessionManager.UserStatus.RegStep > UStatusRegStep.TUTORIAL_TA01) {
            myPageDto
            .MyPagePopupList
            .Add(new NewsPopup());
        }
        // mission_clear_notice_flag was already copied into the session above, whatever the step.
        // The DTO flag and the challenge-clear popup are set only past TUTORIAL_TA00.
        if (SessionManager.UserStatus.RegStep > UStatusRegStep.TUTORIAL_TA00) {
            myPageDto.IsMissionClearNotice =
                result.GetBool(JsonKey.mission_clear_notice_flag, false);
            if (myPageDto.IsMissionClearNotice) {
                myPageDto
                    .MyPagePopupList
                        .Add(new ChallengeClearPopup());
            }
        }
        // This popup depends only on the flag read at the start, not on the registration step.
        // When added, it is the last entry of the list.
        if (myPageDto.TransferPromotionFlagFromWeb) {
            myPageDto
                .MyPagePopupList
                .Add(new TransferPromotionPopup());
        }
        return myPageDto;
    }
    /// <summary>
    /// Builds a notice bar from one notification entry. Only message is read, and it defaults to an
    /// empty string.
    /// </summary>
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(
        LANNEZO.Core.VFJsonDictionary singleNoticeBarInfo) {
        MyPageNoticeBarDto noticeBarDto =
            new MyPageNoticeBarDto();
        noticeBarDto.NoticeBarLabel =
            singleNoticeBarInfo.GetString(
                JsonKey.message, string.Empty);
        return noticeBarDto;
    }
    /// <summary>
    /// Builds one flick banner from its file name, link target and link type. link_type is cast
    /// straight to TransitType, so a missing key gives the member numbered 0, and a number with no
    /// matching member is kept as an unnamed enum value.
    /// </summary>
    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(
        LANNEZO.Core.VFJsonDictionary singleFlickBannerInfo) {
        MyPageFlickBannerDto myPageFlickBannerDto =
            new MyPageFlickBannerDto();
        myPageFlickBannerDto.FileName =
            singleFlickBannerInfo.GetString(
                JsonKey.file_name,
                string.Empty);
        myPageFlickBannerDto.TransitToward =
            singleFlickBannerInfo.GetString(
                JsonKey.link,
                string.Empty);
        myPageFlickBannerDto.TransitType =
            (TransitType)
            singleFlickBannerInfo.GetInt(
                JsonKey.link_type,
                0);
        return myPageFlickBannerDto;
    }
    /// <summary>
    /// Builds the character-file DTO used by the UnNotifiedCharaFile popup. The thumbnail name is
    /// stored twice, once as a DlTexture and once as the raw string. The condition title and
    /// caption are wrapped in VFMessage objects, and missing numbers default to 0.
    /// </summary>
    private OtokoFileDto CreateCharaFileGainDto(
        LANNEZO.Core.VFJsonDictionary gainCharaFileInfo) {
        OtokoFileDto gainCharaFileDto =
            new OtokoFileDto();
        gainCharaFileDto.OtokoFileThumbnail =
            new DlTexture(
                gainCharaFileInfo.GetString(
                    JsonKey.thumbnail_image_file_name,
                    string.Empty));
        gainCharaFileDto.OtokoFileThumbnailName =
            gainCharaFileInfo.GetString(
                    JsonKey.thumbnail_image_file_name,
                    string.Empty);
        gainCharaFileDto.FileNumber =
            gainCharaFileInfo.GetInt(
                    JsonKey.file_number,
                    0);
        gainCharaFileDto.Rarity =
            gainCharaFileInfo.GetInt(
                    JsonKey.rarity,
                    0);
        gainCharaFileDto.GetConditionTitle =
            new LANNEZO.Core.VFMessage(
                gainCharaFileInfo.GetString(
                    JsonKey.get_condition_title,
                    string.Empty));
        gainCharaFileDto.GetConditionCaption =
            new LANNEZO.Core.VFMessage(
                gainCharaFileInfo.GetString(
                    JsonKey.get_condition_caption,
                    string.Empty));
        return gainCharaFileDto;
    }
    /// <summary>
    /// Builds one badge with its id, file path, type and an (x, y) position whose third coordinate
    /// is fixed at 0. A badge whose raw badge_type is 1 also writes its id into
    /// SessionManager.MyPage.OneTimeBadgeId. With several such badges the last one read wins:
    /// type-1 ids 5 then 9 leave 9. If no badge has type 1, the field is left unchanged.
    /// </summary>
    private MyPageBadgeDto CreateMyPageBadgerDto(
        LANNEZO.Core.VFJsonDictionary singleBadgeInfo) {
        MyPageBadgeDto myPageBadgeDto =
            new MyPageBadgeDto();
        myPageBadgeDto.BadgeId =
            singleBadgeInfo.GetInt(
                JsonKey.m_mypage_badge_id,
                0);
        myPageBadgeDto.BadgeFilePath =
            singleBadgeInfo.GetString(
                JsonKey.badge_file_path,
                string.Empty);
        myPageBadgeDto.BadgeType =
            (BadgeType)
            singleBadgeInfo.GetInt(
                JsonKey.badge_type,
                0);
        myPageBadgeDto.BadgePosition =
            new LANNEZO.Core.VFPosition(
                singleBadgeInfo.GetInt(
                    JsonKey.badge_x,
                    0),
                singleBadgeInfo.GetInt(
                    JsonKey.badge_y,
                    0),
                0);
        if (singleBadgeInfo.GetInt(
            JsonKey.badge_type,
            0) == 1) {
            SessionManager.MyPage.OneTimeBadgeId =
                singleBadgeInfo.GetInt(
                    JsonKey.m_mypage_badge_id,
                    0);
        }
        return myPageBadgeDto;
    }
    /// <summary>
    /// Copies one offer item's fields, with missing values defaulting to 0, false or an empty
    /// string. IconImageFileName is assigned only for a non-empty icon name; otherwise it keeps the
    /// initial value of a new OfferItemDto.
    /// </summary>
    private OfferItemDto CreateOfferItemDto(
        LANNEZO.Core.VFJsonDictionary singleOfferItemInfo) {
        OfferItemDto dto =
            new OfferItemDto();
        dto.PaymentId =
            singleOfferItemInfo.GetInt(OfferJsonKey.m_payment_item_id, 0);
        dto.ProductId =
            singleOfferItemInfo.GetString(OfferJsonKey.product_number, string.Empty);
        dto.IsPurchase =
            singleOfferItemInfo.GetBool(OfferJsonKey.purchase_flag, false);
        dto.AnalyticsToken =
            singleOfferItemInfo.GetString(OfferJsonKey.analytics_token, string.Empty);
        dto.Price =
            singleOfferItemInfo.GetInt(OfferJsonKey.price, 0);
        dto.Name =
            singleOfferItemInfo.GetString(OfferJsonKey.name, string.Empty);
        dto.ItemText =
            singleOfferItemInfo.GetString(OfferJsonKey.item_text, string.Empty);
        if (!string.IsNullOrEmpty(singleOfferItemInfo.GetString(
            OfferJsonKey.icon_image_file_name, string.Empty))) {
            dto.IconImageFileName =
                new DlTexture(singleOfferItemInfo.GetString(
                    OfferJsonKey.icon_image_file_name, string.Empty));
        }
        return dto;
    }
    /// <summary>
    /// Has the same shape as CreateOfferItemDto, for one offer episode. The icon is set only for a
    /// non-empty name, and summary_index becomes LoveSummaryEpisodeIndex, defaulting to 0.
    /// </summary>
    private OfferEpisodeDto CreateOfferEpisodeDto(
        LANNEZO.Core.VFJsonDictionary singleOfferEpisodeInfo) {
        OfferEpisodeDto dto =
            new OfferEpisodeDto();
        dto.CoinCount =
            singleOfferEpisodeInfo.GetInt(OfferJsonKey.coin_count, 0);
        dto.EpisodeRateId =
            singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_rate_id, 0);
        dto.EpisodeId =
            singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_id, 0);
        dto.EpisodeTypeId =
            singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_type_id, 0);
        dto.ConversionToken =
            singleOfferEpisodeInfo.GetString(OfferJsonKey.conversion_token, string.Empty);
        dto.Name =
            singleOfferEpisodeInfo.GetString(OfferJsonKey.name, string.Empty);
        dto.Caption =
            singleOfferEpisodeInfo.GetString(OfferJsonKey.caption, string.Empty);
        dto.StoryText =
            singleOfferEpisodeInfo.GetString(OfferJsonKey.story_text, string.Empty);
        if (!string.IsNullOrEmpty(singleOfferEpisodeInfo.GetString(
            OfferJsonKey.icon_image_file_name, string.Empty))) {
            dto.IconImageFileName =
                new DlTexture(singleOfferEpisodeInfo.GetString(
                    OfferJsonKey.icon_image_file_name, string.Empty));
        }
        dto.LoveSummaryEpisodeIndex =
            singleOfferEpisodeInfo.GetInt(OfferJsonKey.summary_index, 0);
        return dto;
    }
    /// <summary>
    /// Turns one popup_display_list entry into a popup object. The entry's key is a number that
    /// selects the PopupType and also indexes the nested dictionary holding that popup's data; for
    /// example, an entry keyed 5 builds a DoubtThreeEarlyClearPopup from its inner dictionary.
    /// Every switch branch returns, so only the first key in SortedKeys order is ever used.
    /// </summary>
    private IMyPagePopup CreateMyPagePopupItem(
        LANNEZO.Core.VFJsonDictionary popupItem) {
        string popupType;
        foreach (string popupKey in popupItem.SortedKeys) {
            popupType = popupKey;
            // Int32.Parse throws FormatException for a key that is not an integer, and the
            // exception propagates out of this method and out of GetResult.
            switch ((PopupType)
                System.Int32.Parse(popupType)) {
                case PopupType.LoginBonus:
                    LoginBonusPopup loginBonusPopup =
                        new LoginBonusPopup();
                    loginBonusPopup.GotItemObjectFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.stamp_icon_image_file_name,
                                        System.String.Empty);
                    loginBonusPopup.GotBonusBackgroundFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.got_bonus_background_file_name,
                                        System.String.Empty);
                    loginBonusPopup.StampCount =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.stamp_count, 0);
                    loginBonusPopup.StampboardFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.stampboard_file_name,
                                        System.String.Empty);
                    loginBonusPopup.CommentSubject =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.subject, string.Empty);
                    // stamp_list is optional for this type. When it is absent, StampPositionList
                    // and StampBoardStampList on the popup are not assigned at all.
                    if (popupItem.GetJsonDic(popupType)
                        .ContainsKey(JsonKey.stamp_list)) {
                        var stampJsonDic =
                        popupItem.GetJsonDic(popupType)
                            .GetJsonDic(JsonKey.stamp_list);
                        System.Collections.Generic.List<LANNEZO.Core.VFPosition>
                            stampPositionList =
                                new System.Collections.Generic.List<LANNEZO.Core.VFPosition>();
                        System.Collections.Generic.List<DlTexture>
                            stampBoardStampList =
                                new System.Collections.Generic.List<DlTexture>();
                        // Iterates Keys rather than SortedKeys, so stamps follow that
                        // enumeration's order. Position and texture are appended together, so
                        // index i of both lists always describes the same stamp.
                        foreach (string num in stampJsonDic.Keys) {
                            var singleStampJsonDic =
                                stampJsonDic.GetJsonDic(num);
                            stampPositionList
                                .Add(new LANNEZO.Core.VFPosition(
                                    singleStampJsonDic.GetInt(
                                        JsonKey.stamp_x, 0),
                                    singleStampJsonDic.GetInt(
                                        JsonKey.stamp_y, 0),
                                    0));
                            System.String fileName =
                                singleStampJsonDic.GetString(
                                    JsonKey.icon_image_file_name,
                                    System.String.Empty);
                            stampBoardStampList.Add(new DlTexture(fileName));
                        }
                        loginBonusPopup.StampPositionList = stampPositionList;
                        loginBonusPopup.StampBoardStampList = stampBoardStampList;
                    }
                    return loginBonusPopup;
                // Sets IsLeadPopupNeed, which GetResult cleared before parsing popups, so the flag
                // ends true only when this response contains a Lead popup.
                case PopupType.Lead:
                    SessionManager.MyPage.IsLeadPopupNeed = true;
                    LeadPopup leadPopup = new LeadPopup();
                    return leadPopup;
                case PopupType.ReceivedBonusMilume:
                    ReceivedBonusMilumePopup receivedBonusMilumePopup =
                        new ReceivedBonusMilumePopup();
                    return receivedBonusMilumePopup;
                // The announcement id defaults to 0 and the URL to an empty string when their keys
                // are missing from the inner dictionary.
                case PopupType.Announcement:
                    return new AnnouncementPopup {
                        AnnouncementId =
                            popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.announcement_id,
                                    0),
                        AnnouncementUrl =
                            popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.announcement_url,
                                        System.String.Empty),
                    };
                case PopupType.EarlyClear:
                    DoubtThreeEarlyClearPopup earlyClearPopup =
                        new DoubtThreeEarlyClearPopup();
                    earlyClearPopup.EarlyClearDeadline =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.early_clear_deadline,
                                        string.Empty);
                    earlyClearPopup.EarlyClearDoubtIcon =
                        new DlTexture(
                            popupItem.GetJsonDic(popupType)
                                .GetString(JsonKey.early_clear_episode_icon_file_name,
                                            string.Empty));
                    earlyClearPopup.EarlyClearHurdleMilume =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.early_clear_hurdle_milume, 0);
                    // The episode id is written to DoubtThreeMyPagePrefs while the response is
                    // being parsed, before the popup is returned; a missing id writes 0.
                    DoubtThreeMyPagePrefs.ShowedEarlyClearPopupEpisodeId =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.early_clear_episode_id, 0);
                    return earlyClearPopup;
                case PopupType.LoveSeasonReleased:
                    return new LoveSeasonReleasePopup() {
                        ReleasedLoveSeasonEpisodeTypeId =
                            popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.released_love_season_episode_type_id,
                                    0),
                        ReleasedLoveSeasonEpisodeTypeName =
                            popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.released_love_season_episode_type_name,
                                        System.String.Empty),
                    };
                // Both campaign textures come from the directory chosen by item_use_campaign_id,
                // listed background first and then button. They are added even when a file name is
                // empty.
                case PopupType.Campaign:
                    var campaignPopup =
                    new ItemUseCampaignEntryPopup();
                    campaignPopup.ItemUseCampaignId =
                        popupItem.GetJsonDic(popupType).GetInt(JsonKey.item_use_campaign_id, 0);
                    campaignPopup.EntryBackgroundFileName =
                        popupItem.GetJsonDic(popupType).GetString(JsonKey.campaign_announce_background_file_name, string.Empty);
                    campaignPopup.EntryButtonFileName =
                        popupItem.GetJsonDic(popupType).GetString(JsonKey.campaign_announce_button_file_name, string.Empty);
                    LANNEZO.Core.IVFServerDirectory campaignServer =
                    SrcServer.GetCampaignDirectory(
                        popupItem.GetJsonDic(popupType).GetInt(JsonKey.item_use_campaign_id, 0));
                    campaignPopup.TextureList = new System.Collections.Generic.List<LANNEZO.Core.IVFTexture>();
                    campaignPopup.TextureList.Add(
                        new LANNEZO.Core.VFTexture(
                            popupItem.GetJsonDic(popupType).GetString(JsonKey.campaign_announce_background_file_name, string.Empty),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            campaignServer));
                    campaignPopup.TextureList.Add(
                        new LANNEZO.Core.VFTexture(
                            popupItem.GetJsonDic(popupType).GetString(JsonKey.campaign_announce_button_file_name, string.Empty),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            campaignServer));
                    campaignPopup.AnnounceDeadline =
                        popupItem.GetJsonDic(popupType).GetString(JsonKey.campaign_announce_deadline, string.Empty);
                    return campaignPopup;
                case PopupType.EventPopup:
                    EventEntryPopup eventPopup =
                        new EventEntryPopup();
                    return eventPopup;
                case PopupType.ZukanLevelUp:
                    MyPageZukanLevelUpPopup levelUpPopup =
                        new MyPageZukanLevelUpPopup();
                    // The background is the special texture when is_otoko_file_get is true and the
                    // normal one otherwise; the cast gives both branches of the conditional the
                    // common IVFTexture type.
                    levelUpPopup.BackgroundTexture =
                        popupItem
                            .GetJsonDic(popupType)
                            .GetBool(
                                JsonKey.is_otoko_file_get,
                                false) ?
                                    MyPageTexture.ZukanLevelUpPopupBGSpecal as LANNEZO.Core.IVFTexture : MyPageTexture.ZukanLevelUpPopupBGNormal;
                    levelUpPopup.CurrentLevel =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.collection_level, 0);
                    levelUpPopup.PreviousLevel =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.previous_collection_level, 0);
                    return levelUpPopup;
                // Delegates to CreateCharaFileGainDto and wraps the result in a
                // CharaFileGainPopup.
                case PopupType.UnNotifiedCharaFile:
                    var otokoFileDto =
                        CreateCharaFileGainDto(popupItem.GetJsonDic(popupType));
                    var charaFileGainPopup =
                        new CharaFileGainPopup();
                    charaFileGainPopup.Dto =
                        otokoFileDto;
                    return charaFileGainPopup;
                case PopupType.LimitedLoginBonus:
                    LimitedLoginBonusStampBoardBuildHelper limitedLoginBonusPopup =
                        new LimitedLoginBonusStampBoardBuildHelper();
                    // Unlike LoginBonus, each file name here gets .png appended when it does not
                    // already contain .png anywhere. So stamp_a becomes stamp_a.png, a.png stays
                    // as it is, and an empty name becomes .png.
                    limitedLoginBonusPopup.GotItemObjectFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.stamp_icon_image_file_name,
                                        System.String.Empty)
                                            .Contains(".png") ?
                                                popupItem.GetJsonDic(popupType)
                                                    .GetString(JsonKey.stamp_icon_image_file_name,
                                                                System.String.Empty) : popupItem.GetJsonDic(popupType)
                                                                                            .GetString(JsonKey.stamp_icon_image_file_name,
                                                                                            System.String.Empty) + ".png";
                    limitedLoginBonusPopup.GotBonusBackgroundFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.got_bonus_background_file_name,
                                        System.String.Empty)
                                            .Contains(".png") ?
                                                popupItem.GetJsonDic(popupType)
                                                    .GetString(JsonKey.got_bonus_background_file_name,
                                                                System.String.Empty) : popupItem.GetJsonDic(popupType)
                                                                                            .GetString(JsonKey.got_bonus_background_file_name,
                                                                                            System.String.Empty) + ".png";
                    limitedLoginBonusPopup.StampCount =
                        popupItem.GetJsonDic(popupType)
                            .GetInt(JsonKey.stamp_count, 0);
                    limitedLoginBonusPopup.StampboardFileName =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.stampboard_file_name,
                                        System.String.Empty)
                                            .Contains(".png") ?
                                                popupItem.GetJsonDic(popupType)
                                                    .GetString(JsonKey.stampboard_file_name,
                                                                System.String.Empty) : popupItem.GetJsonDic(popupType)
                                                                                            .GetString(JsonKey.stampboard_file_name,
                                                                                            System.String.Empty) + ".png";
                    limitedLoginBonusPopup.CommentSubject =
                        popupItem.GetJsonDic(popupType)
                            .GetString(JsonKey.subject, string.Empty);
                    var limitedLoginBonusStampJsonDic =
                        popupItem.GetJsonDic(popupType)
                            .GetJsonDic(JsonKey.stamp_list);
                    System.Collections.Generic.List<LANNEZO.Core.VFPosition>
                        limitedLoginBonusStampPositionList =
                            new System.Collections.Generic.List<LANNEZO.Core.VFPosition>();
                    System.Collections.Generic.List<DlTexture>
                        limitedLoginBonusStampBoardStampList =
                            new System.Collections.Generic.List<DlTexture>();
                    // stamp_list is checked for null instead of with ContainsKey, so both stamp
                    // lists are always assigned, possibly empty. Stamps follow Keys order, as in
                    // LoginBonus.
                    if (limitedLoginBonusStampJsonDic != null)
                    foreach (string num in limitedLoginBonusStampJsonDic.Keys) {
                        var singleStampJsonDic = limitedLoginBonusStampJsonDic.GetJsonDic(num);
                        limitedLoginBonusStampPositionList.Add(new LANNEZO.Core.VFPosition(
                                                             singleStampJsonDic.GetInt(JsonKey.stamp_x, 0),
                                                             singleStampJsonDic.GetInt(JsonKey.stamp_y, 0),
                                                             0));
                        // Applies the same .png rule to each stamp icon name before its DlTexture
                        // is made.
                        System.String fileName = singleStampJsonDic.GetString(JsonKey.icon_image_file_name, System.String.Empty).Contains(".png") ? singleStampJsonDic.GetString(JsonKey.icon_image_file_name, System.String.Empty)
                                                                                                                                                           : singleStampJsonDic.GetString(JsonKey.icon_image_file_name, System.String.Empty) + ".png";
                        limitedLoginBonusStampBoardStampList.Add(new DlTexture(fileName));
                    }
                    limitedLoginBonusPopup.StampPositionList = limitedLoginBonusStampPositionList;
                    limitedLoginBonusPopup.StampBoardStampList = limitedLoginBonusStampBoardStampList;
                    return limitedLoginBonusPopup;
                // Reads only the balloon thumbnail and background file names, each defaulting to
                // an empty string.
                case PopupType.ComebackBonus:
                    return new ComebackAnimationBuildHelper {
                        BalloonThumbFileName = popupItem.GetJsonDic(popupType).GetString(JsonKey.balloon_thumb_file_name, string.Empty),
                        BgImageFileName = popupItem.GetJsonDic(popupType).GetString(JsonKey.bg_image_file_name, string.Empty)
                    };
                // PopupType members that have no case here, such as 10, 12, 14 and 15, and numbers
                // outside the enum return null.
                default:
                    return null;
            }
        }
        // Reached only when the entry has no keys, because every switch branch returns.
        return null;
    }
    /// <summary>
    /// The numbers are the keys that CreateMyPagePopupItem parses from popup_display_list entries;
    /// 16 and 17 are not defined.
    /// </summary>
    private enum PopupType {
        LoginBonus = 1,
        Lead = 2,
        ReceivedBonusMilume = 3,
        Announcement = 4,
        EarlyClear = 5,
        LoveSeasonReleased = 6,
        Campaign = 7,
        EventPopup = 8,
        ZukanLevelUp = 9,
        DoubtThreeLeadPopup = 10,
        UnNotifiedCharaFile = 11,
        EventRankingBonusPopup = 12,
        LimitedLoginBonus = 13,
        FileHuntTimeSalePopup = 14,
        BeginnerSetSalePopup = 15,
        ComebackBonus = 18,
    }
}
