/*
 * Turns the my page reply into a MyPageDto and updates shared session and preference state while
 * reading it. GetResult reads the reply in a fixed order: header flags first, then notice bar,
 * flick banners and badges through small Create helpers. It then builds one download list of
 * character file thumbnails and listed images not yet on disk, then an optional offer kept in
 * SessionManager.Offer, then receivable counts. Server popups come last, built by
 * CreateMyPagePopupItem from each entry's numeric type key, and client-side popups are appended
 * after them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANNEZO.Core;

/// <summary>
///  MyPage画面を構成するのに必要なデータの取得を行います。
/// </summary>
public class MyPageDao : AbstractVFHttpConnectDicDao<MyPageDto>
{
    /// <summary>
    /// Keys handed to the VFJsonDictionary getters for the top-level reply and for the nested
    /// notice, banner, badge, character file, download and popup dictionaries.
    /// </summary>
    private enum JsonKey
    {
        popup_display_list,
        stamp_icon_image_file_name,
        got_bonus_background_file_name,
        stamp_count,
        stampboard_file_name,
        announcement_id,
        announcement_url,
        early_clear_deadline,
        early_clear_episode_id,
        early_clear_episode_icon_file_name,
        early_clear_hurdle_milume,
        released_love_season_episode_type_id,
        released_love_season_episode_type_name,
        item_use_campaign_id,
        campaign_announce_background_file_name,
        campaign_announce_button_file_name,
        campaign_announce_deadline,
        story_map_badge_flag,
        present_receivable_count,
        challenge_clear_count,
        mission_clear_notice_flag,
        notification,
        message,
        flick_banner,
        file_name,
        link,
        link_type,
        appeal_time_release_flag,
        save_slot_flag,
        transfer_promotion_flag,
        event_id,
        event_announce_deadline,
        collection_level,
        previous_collection_level,
        is_otoko_file_get,
        thumbnail_image_file_name,
        file_number,
        rarity,
        get_condition_title,
        get_condition_caption,
        subject,
        stamp_list,
        stamp_x,
        stamp_y,
        icon_image_file_name,
        badge_list,
        m_mypage_badge_id,
        badge_file_path,
        badge_type,
        badge_x,
        badge_y,
        event_term_notice_balloon_text,
        event_term_notice_balloon_image_file_name,
        return_url,
        get_chara_file_list,
        download_path,
        get_flag,
        image_download_list,
        download_image_file_name,
        setting_chara_file,
        bg_image_file_name,
        balloon_thumb_file_name
    }

    /// <summary>
    /// Keys for the offer block and its entries; offer itself is looked up on the top-level reply,
    /// the rest on the offer dictionary, its item entries and its episode entries.
    /// </summary>
    private enum OfferJsonKey
    {
        offer,
        m_offer_id,
        offer_type,
        offer_timing_type,
        timelimit_display_flag,
        limit_check_flag,
        popup_background_image_file_name,
        offer_animation_image_file_name_left,
        offer_animation_image_file_name_right,
        offer_animation_image_file_name_center,
        offer_item_list,
        m_payment_item_id,
        product_number,
        purchase_flag,
        analytics_token,
        price,
        item_text,
        offer_episode_list,
        icon_image_file_name,
        m_episode_id,
        m_episode_rate_id,
        m_episode_type_id,
        coin_count,
        conversion_token,
        name,
        caption,
        story_text,
        summary_index
    }

    /// <summary>
    /// Popup type ids compared against the parsed keys of popup_display_list entries. Counting up
    /// from LoginBonus = 1 gives Lead 2, Announcement 4, ZukanLevelUp 9, UnNotifiedCharaFile 11,
    /// LimitedLoginBonus 13 and BeginnerSetSalePopup 15. ComebackBonus is pinned to 18, so 16 and
    /// 17 have no member.
    /// </summary>
    private enum PopupType
    {
        LoginBonus = 1,
        Lead,
        ReceivedBonusMilume,
        Announcement,
        EarlyClear,
        LoveSeasonReleased,
        Campaign,
        EventPopup,
        ZukanLevelUp,
        DoubtTwoLeadPopup,
        UnNotifiedCharaFile,
        EventRankingBonusPopup,
        LimitedLoginBonus,
        FileHuntTimeSalePopup,
        BeginnerSetSalePopup,
        ComebackBonus = 18
    }

    /// <summary>
    /// The callback goes to the base class together with a null second argument; nothing else is
    /// set up here.
    /// </summary>
    public MyPageDao(Action<MyPageDto> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.MyPage; }
    }

    protected override bool IsShowIndicator
    {
        get { return true; }
    }

    protected override bool IsHideIndicator
    {
        get { return false; }
    }

    /// <summary>
    /// Builds the DTO from the reply and, along the way, writes event, offer, counts, badge and
    /// popup-related state into SessionManager and MyPagePrefs, so calling it has effects beyond
    /// its return value.
    /// </summary>
    protected override MyPageDto GetResult(VFJsonDictionary result)
    {
        // Cleared first so the flag ends true only when this reply's popup list holds a Lead
        // entry, which CreateMyPagePopupItem sets later; moving this line after the popup loop
        // would wipe that.
        SessionManager.MyPage.IsLeadPopupNeed = false;
        // A missing event_id reads as 0.
        SessionManager.Event.EventId = result.GetInt(JsonKey.event_id, 0);
        // An event is open while the reply names one (the season two and three my pages do the same).
        SessionManager.Event.IsEventOpen = SessionManager.Event.EventId != 0;

        // The popup list starts empty because the popup loop and the client-side checks below add
        // to it; absent flags read as false and the balloon text as an empty string.
        var returnValue = new MyPageDto
        {
            MyPagePopupList = new List<IMyPagePopup>(),
            AppealTimeReleaseFlagFromWeb = result.GetBool(JsonKey.appeal_time_release_flag, false),
            SaveSlotFlagFromWeb = result.GetBool(JsonKey.save_slot_flag, false),
            StoryMapBadgeDisplayFlagFromWeb = result.GetBool(JsonKey.story_map_badge_flag, false),
            TransferPromotionFlagFromWeb = result.GetBool(JsonKey.transfer_promotion_flag, false),
            EventTermNoticeBalloonText = result.GetString(JsonKey.event_term_notice_balloon_text, string.Empty)
        };

        var eventTermNoticeBalloonImageFileName = result.GetString(JsonKey.event_term_notice_balloon_image_file_name, string.Empty);
        // The balloon texture is built only for a non-empty name, so
        // EventTermNoticeBalloonImageFile stays unassigned otherwise; it loads from the my page
        // texture directory with no server directory.
        if (!string.IsNullOrEmpty(eventTermNoticeBalloonImageFileName))
        {
            returnValue.EventTermNoticeBalloonImageFile
                = new VFTexture(eventTermNoticeBalloonImageFileName, ResourceDirectory.MyPageTexture, null);
        }

        // An empty return_url is also one of the conditions for the NewsPopup further down.
        returnValue.WebViewUrl = result.GetString(JsonKey.return_url, string.Empty);

        var noticeBarList = new List<MyPageNoticeBarDto>();
        // One MyPageNoticeBarDto is made per child dictionary of notification, in SortedKeys
        // order, so the bar order follows the key order.
        var noticeBarDic = result.GetJsonDic(JsonKey.notification);
        foreach (var key in noticeBarDic.SortedKeys)
        {
            noticeBarList.Add(this.CreateMyPageNoticeBarDto(noticeBarDic.GetJsonDic(key)));
        }

        returnValue.NoticeBarDtoList = noticeBarList;

        var flickBannerList = new List<MyPageFlickBannerDto>();
        // Flick banners are built the same way, one per child of flick_banner in SortedKeys order.
        var flickBannerDic = result.GetJsonDic(JsonKey.flick_banner);
        foreach (var key in flickBannerDic.SortedKeys)
        {
            flickBannerList.Add(this.CreateMyPageFlickBannerDto(flickBannerDic.GetJsonDic(key)));
        }

        returnValue.FlickBannerDtoList = flickBannerList;

        var badgeList = new List<MyPageBadgeDto>();

        var badgeDic = result.GetJsonDic(JsonKey.badge_list);
        // badge_list may be absent; the null check then leaves BadgeDtoList as an empty list. Each
        // badge goes through CreateMyPageBadgerDto, which can also set the session's one-time
        // badge id.
        if (badgeDic != null)
        {
            foreach (var key in badgeDic.SortedKeys)
            {
                badgeList.Add(this.CreateMyPageBadgerDto(badgeDic.GetJsonDic(key)));
            }
        }

        returnValue.BadgeDtoList = badgeList;

        // One list gathers every image that still has to be fetched: owned character file
        // thumbnails and the entries of image_download_list.
        List<IVFTexture> downloadList = new List<IVFTexture>();
        VFJsonArray array = result.GetJsonArray(JsonKey.get_chara_file_list);
        for (int i = 0; i < array.Count; i++)
        {
            VFJsonDictionary status = array.GetJsonDic(i);
            bool isGet = status.GetBool(JsonKey.get_flag, false);
            // Only entries with get_flag true are considered, and only when the thumbnail is not
            // yet in the persistent download directory. Example: two entries, one with get_flag
            // false and one true whose thumbnail is missing on disk, give one VFTexture fetched
            // from that entry's download_path.
            if (isGet == true)
            {
                // The on-disk check joins the thumbnail name to the persistent download path, the
                // same name and directory the queued texture uses.
                var path = Path.Combine(VFDownloadDirectory.Persistent.Path, status.GetString(JsonKey.thumbnail_image_file_name, string.Empty));
                IVFServerDirectory serverDir = new VFServerDirectory(status.GetString(JsonKey.download_path, string.Empty));
                if (!File.Exists(path))
                {
                    downloadList.Add(new VFTexture(
                            status.GetString(JsonKey.thumbnail_image_file_name, string.Empty),
                            VFDownloadDirectory.Persistent,
                            serverDir
                        ));
                }
            }
        }

        // image_download_list is optional and has no get_flag; each listed file missing from the
        // persistent directory is queued with its own download_path as server directory.
        if (result.ContainsKey(JsonKey.image_download_list))
        {
            VFJsonArray list = result.GetJsonArray(JsonKey.image_download_list);
            for (int i = 0; i < list.Count; i++)
            {
                VFJsonDictionary status = list.GetJsonDic(i);
                var path = Path.Combine(VFDownloadDirectory.Persistent.Path, status.GetString(JsonKey.download_image_file_name, string.Empty));
                IVFServerDirectory newServerDir = new VFServerDirectory(status.GetString(JsonKey.download_path, string.Empty));
                if (!File.Exists(path))
                {
                    downloadList.Add(new VFTexture(
                            status.GetString(JsonKey.download_image_file_name, string.Empty),
                            VFDownloadDirectory.Persistent,
                            newServerDir
                        ));
                }
            }
        }

        returnValue.DownloadImageList = downloadList;

        // CharaFileName is assigned only when the reply carries setting_chara_file, otherwise it
        // keeps the DTO's default.
        if (result.ContainsKey(JsonKey.setting_chara_file))
        {
            returnValue.CharaFileName = result.GetString(JsonKey.setting_chara_file, string.Empty);
        }

        // Called on every reply, whether or not an offer is present; CurrentOfferDto is assigned
        // only at the end of the offer branch below.
        SessionManager.Offer.ResetSession();

        if (result.ContainsKey(OfferJsonKey.offer))
        {
            List<IVFTexture> OfferDLList = new List<IVFTexture>();

            var offerDic = result.GetJsonDic(OfferJsonKey.offer);
            // All four image fields get a DlTexture even for an empty name; ids and types default
            // to 0 and the flags to false.
            var offerDto = new OfferDto
            {
                OfferId = offerDic.GetInt(OfferJsonKey.m_offer_id, 0),
                OfferType = offerDic.GetInt(OfferJsonKey.offer_type, 0),
                OfferTimingType = offerDic.GetInt(OfferJsonKey.offer_timing_type, 0),
                TimeLimitDisplayFlag = offerDic.GetBool(OfferJsonKey.timelimit_display_flag, false),
                LimitCheckFlag = offerDic.GetBool(OfferJsonKey.limit_check_flag, false),
                PopupBackgroundFileName = new DlTexture(offerDic.GetString(OfferJsonKey.popup_background_image_file_name, string.Empty)),
                OfferAnimationImageFileNameLeft = new DlTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_left, string.Empty)),
                OfferAnimationImageFileNameRight = new DlTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_right, string.Empty)),
                OfferAnimationImageFileNameCenter = new DlTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_center, string.Empty))
            };

            // Only non-empty animation names are queued for download from SrcServer.Image into the
            // persistent directory, in left, right, center order; the background image is not
            // queued. Example: left "l.png", right empty and center "c.png" give a two-entry list.
            if (string.IsNullOrEmpty(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_left, string.Empty)) == false)
            {
                OfferDLList.Add(new VFTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_left, string.Empty), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            if (string.IsNullOrEmpty(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_right, string.Empty)) == false)
            {
                OfferDLList.Add(new VFTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_right, string.Empty), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            if (string.IsNullOrEmpty(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_center, string.Empty)) == false)
            {
                OfferDLList.Add(new VFTexture(offerDic.GetString(OfferJsonKey.offer_animation_image_file_name_center, string.Empty), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            offerDto.OfferAnimationImageList = OfferDLList;

            // Item and episode lists are assigned only when their keys exist, so either can stay
            // unassigned on the offer; entries are built in SortedKeys order.
            if (offerDic.ContainsKey(OfferJsonKey.offer_item_list))
            {
                var offerItemList = new List<OfferItemDto>();

                var offerItems = offerDic.GetJsonDic(OfferJsonKey.offer_item_list);

                foreach (var key in offerItems.SortedKeys)
                {
                    offerItemList.Add(this.CreateOfferItemDto(offerItems.GetJsonDic(key)));
                }

                offerDto.OfferItemDtoList = offerItemList;
            }

            if (offerDic.ContainsKey(OfferJsonKey.offer_episode_list))
            {
                var offerEpisodeList = new List<OfferEpisodeDto>();

                var offerEpisodes = offerDic.GetJsonDic(OfferJsonKey.offer_episode_list);

                foreach (var key in offerEpisodes.SortedKeys)
                {
                    offerEpisodeList.Add(this.CreateOfferEpisodeDto(offerEpisodes.GetJsonDic(key)));
                }

                offerDto.OfferEpisodeDtoList = offerEpisodeList;
            }

            // The offer reaches the rest of the program through the session, not through the
            // returned DTO.
            SessionManager.Offer.CurrentOfferDto = offerDto;
        }

        // These counts and the notice flag go straight into session state; missing keys read as 0
        // or false.
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.present_receivable_count, 0);
        SessionManager.MyPage.ChallengeReceivableCount = result.GetInt(JsonKey.challenge_clear_count, 0);
        SessionManager.MyPage.IsChallengeNoticeFlag = result.GetBool(JsonKey.mission_clear_notice_flag, false);

        var popupDictionary = result.GetJsonDic(JsonKey.popup_display_list);

        // Server popups are added first, one per child of popup_display_list in SortedKeys order.
        // An entry whose type has no case yields null, and that null is added to the list as is.
        if (popupDictionary != null)
        {
            foreach (var key in popupDictionary.SortedKeys)
            {
                returnValue.MyPagePopupList.Add(this.CreateMyPagePopupItem(popupDictionary.GetJsonDic(key)));
            }
        }

        // Client-side popups are appended after every server popup. DoubtSelectPopup is added
        // unless the preference turns it off.
        if (!MyPagePrefs.DisableDoubtSelectPopup)
        {
            returnValue.MyPagePopupList.Add(new DoubtSelectPopup());
        }

        // NewsPopup needs all three conditions: not yet shown this session, a registration step
        // above 180, and no return_url. Example: step 181 with an empty return_url adds it; the
        // same step with a non-empty return_url does not.
        if (!SessionManager.MyPage.IsNewsPopupShowed
                && (int)SessionManager.UserStatus.RegStep > 180
                && string.IsNullOrEmpty(returnValue.WebViewUrl))
        {
            returnValue.MyPagePopupList.Add(new NewsPopup());
        }

        if (returnValue.TransferPromotionFlagFromWeb)
        {
            returnValue.MyPagePopupList.Add(new TransferPromotionPopup());
        }

        // mission_clear_notice_flag is read a second time here, but IsMissionClearNotice is set
        // only above step 170. Below that it keeps its default and no ChallengeClearPopup is
        // added, even though the session flag above was still set from the same key.
        if ((int)SessionManager.UserStatus.RegStep > 170)
        {
            returnValue.IsMissionClearNotice = result.GetBool(JsonKey.mission_clear_notice_flag, false);
            if (returnValue.IsMissionClearNotice)
            {
                returnValue.MyPagePopupList.Add(new ChallengeClearPopup());
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Reads only the message field; a missing message gives an empty label.
    /// </summary>
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        return new MyPageNoticeBarDto
        {
            NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message, string.Empty)
        };
    }

    /// <summary>
    /// link_type is cast straight to TransitType, so a missing value becomes TransitType 0 and an
    /// id with no matching member keeps its number.
    /// </summary>
    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo)
    {
        return new MyPageFlickBannerDto
        {
            FileName = singleFlickBannerInfo.GetString(JsonKey.file_name, string.Empty),
            TransitToward = singleFlickBannerInfo.GetString(JsonKey.link, string.Empty),
            TransitType = (TransitType)singleFlickBannerInfo.GetInt(JsonKey.link_type, 0)
        };
    }

    /// <summary>
    /// Builds the data for the UnNotifiedCharaFile popup. The thumbnail name is kept both as a
    /// DlTexture and as a plain string, and the condition title and caption are wrapped in
    /// VFMessage.
    /// </summary>
    private OtokoFileDto CreateCharaFileGainDto(VFJsonDictionary gainCharaFileInfo)
    {
        return new OtokoFileDto
        {
            OtokoFileThumbnail = new DlTexture(gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name, string.Empty)),
            OtokoFileThumbnailName = gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name, string.Empty),
            FileNumber = gainCharaFileInfo.GetInt(JsonKey.file_number, 0),
            Rarity = gainCharaFileInfo.GetInt(JsonKey.rarity, 0),
            GetConditionTitle = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_title, string.Empty)),
            GetConditionCaption = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_caption, string.Empty))
        };
    }

    /// <summary>
    /// A badge_type of 1 also stores the badge id in SessionManager.MyPage.OneTimeBadgeId; when
    /// several such badges arrive, the last one in the caller's SortedKeys order wins. A missing
    /// badge_type reads as 0 and sets nothing. The position uses badge_x and badge_y with a z of 0.
    /// </summary>
    private MyPageBadgeDto CreateMyPageBadgerDto(VFJsonDictionary singleBadgeInfo)
    {
        var returnValue = new MyPageBadgeDto();

        returnValue.BadgeId = singleBadgeInfo.GetInt(JsonKey.m_mypage_badge_id, 0);
        returnValue.BadgeFilePath = singleBadgeInfo.GetString(JsonKey.badge_file_path, string.Empty);
        returnValue.BadgeType = (BadgeType)singleBadgeInfo.GetInt(JsonKey.badge_type, 0);
        returnValue.BadgePosition
            = new VFPosition(
                singleBadgeInfo.GetInt(JsonKey.badge_x, 0),
                singleBadgeInfo.GetInt(JsonKey.badge_y, 0),
                0f
            );

        if (singleBadgeInfo.GetInt(JsonKey.badge_type, 0) == 1)
        {
            SessionManager.MyPage.OneTimeBadgeId = singleBadgeInfo.GetInt(JsonKey.m_mypage_badge_id, 0);
        }

        return returnValue;
    }

    /// <summary>
    /// IconImageFileName is set only for a non-empty icon name, so a missing icon leaves it
    /// unassigned rather than holding an empty DlTexture; other fields fall back to 0, false or an
    /// empty string.
    /// </summary>
    private OfferItemDto CreateOfferItemDto(VFJsonDictionary singleOfferItemInfo)
    {
        var returnValue = new OfferItemDto
        {
            PaymentId = singleOfferItemInfo.GetInt(OfferJsonKey.m_payment_item_id, 0),
            ProductId = singleOfferItemInfo.GetString(OfferJsonKey.product_number, string.Empty),
            IsPurchase = singleOfferItemInfo.GetBool(OfferJsonKey.purchase_flag, false),
            AnalyticsToken = singleOfferItemInfo.GetString(OfferJsonKey.analytics_token, string.Empty),
            Price = singleOfferItemInfo.GetInt(OfferJsonKey.price, 0),
            Name = singleOfferItemInfo.GetString(OfferJsonKey.name, string.Empty),
            ItemText = singleOfferItemInfo.GetString(OfferJsonKey.item_text, string.Empty)
        };

        if (!string.IsNullOrEmpty(singleOfferItemInfo.GetString(OfferJsonKey.icon_image_file_name, string.Empty)))
        {
            returnValue.IconImageFileName = new DlTexture(singleOfferItemInfo.GetString(OfferJsonKey.icon_image_file_name, string.Empty));
        }

        return returnValue;
    }

    /// <summary>
    /// Same pattern as the item entries: the icon is set only when named, and a missing
    /// summary_index gives a LoveSummaryEpisodeIndex of 0.
    /// </summary>
    private OfferEpisodeDto CreateOfferEpisodeDto(VFJsonDictionary singleOfferEpisodeInfo)
    {
        var returnValue = new OfferEpisodeDto
        {
            CoinCount = singleOfferEpisodeInfo.GetInt(OfferJsonKey.coin_count, 0),
            EpisodeRateId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_rate_id, 0),
            EpisodeId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_id, 0),
            EpisodeTypeId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_type_id, 0),
            ConversionToken = singleOfferEpisodeInfo.GetString(OfferJsonKey.conversion_token, string.Empty),
            Name = singleOfferEpisodeInfo.GetString(OfferJsonKey.name, string.Empty),
            Caption = singleOfferEpisodeInfo.GetString(OfferJsonKey.caption, string.Empty),
            StoryText = singleOfferEpisodeInfo.GetString(OfferJsonKey.story_text, string.Empty)
        };

        if (!string.IsNullOrEmpty(singleOfferEpisodeInfo.GetString(OfferJsonKey.icon_image_file_name, string.Empty)))
        {
            returnValue.IconImageFileName =
                new DlTexture(
                        singleOfferEpisodeInfo.GetString(OfferJsonKey.icon_image_file_name, string.Empty)
                    );
        }

        returnValue.LoveSummaryEpisodeIndex = singleOfferEpisodeInfo.GetInt(OfferJsonKey.summary_index, 0);

        return returnValue;
    }

    /// <summary>
    /// ポップアップのDTOを作成し、返却します。
    /// </summary>
    /// <param name="popupItem">ポップアップ情報のjson</param>
    /// <returns>DTO</returns>
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem)
    {
        // Each entry is a dictionary keyed by the popup type id as a string. Every switch branch
        // returns, so only the first key in SortedKeys is ever used.
        string popupId;
        foreach (var key in popupItem.SortedKeys)
        {
            popupId = key;
            // int.Parse throws on a key that is not a whole number. Example: an entry {"4":
            // {announcement_id: 12}} parses to 4 and becomes an AnnouncementPopup with id 12. Ids
            // 10, 12, 14, 15, 16 and 17 have no case and reach default.
            switch (int.Parse(popupId))
            {
                // ログインボーナスポップアップ
                case (int)PopupType.LoginBonus:
                    var loginBonus = new LoginBonusPopup();
                    loginBonus.GotItemObjectFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.stamp_icon_image_file_name, string.Empty);
                    loginBonus.GotBonusBackgroundFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.got_bonus_background_file_name, string.Empty);
                    loginBonus.StampCount = popupItem.GetJsonDic(popupId).GetInt(JsonKey.stamp_count, 0);
                    loginBonus.StampboardFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.stampboard_file_name, string.Empty);
                    loginBonus.CommentSubject = popupItem.GetJsonDic(popupId).GetString(JsonKey.subject, string.Empty);
                    // stamp_list is walked in Keys order, not SortedKeys. Positions and icon
                    // textures are filled side by side, so index i of StampPositionList and
                    // StampBoardStampList describes the same stamp. Without stamp_list both stay
                    // unassigned.
                    if (popupItem.GetJsonDic(popupId).ContainsKey(JsonKey.stamp_list))
                    {
                        var stampList = popupItem.GetJsonDic(popupId).GetJsonDic(JsonKey.stamp_list);
                        var stampPositionList = new List<VFPosition>();
                        var stampBoardFileList = new List<DlTexture>();
                        foreach (var node in stampList.Keys)
                        {
                            var position = stampList.GetJsonDic(node);
                            stampPositionList.Add(new VFPosition(position.GetInt(JsonKey.stamp_x, 0), position.GetInt(JsonKey.stamp_y, 0), 0f));
                            var fileName = position.GetString(JsonKey.icon_image_file_name, string.Empty);
                            stampBoardFileList.Add(new DlTexture(fileName));
                        }

                        loginBonus.StampPositionList = stampPositionList;
                        loginBonus.StampBoardStampList = stampBoardFileList;
                    }

                    return loginBonus;

                //　リードポップアップ
                case (int)PopupType.Lead:
                    // This is the only place the flag is set back to true after GetResult clears
                    // it.
                    SessionManager.MyPage.IsLeadPopupNeed = true;
                    var leadPopup = new LeadPopup();
                    return leadPopup;

                // 恋するミルメ配布ポップアップ
                case (int)PopupType.ReceivedBonusMilume:

                    // No data is read from the entry for this type.
                    var popup = new ReceivedBonusMilumePopup();

                    return popup;

                // お知らせポップアップ
                case (int)PopupType.Announcement:
                    return new AnnouncementPopup
                    {
                        AnnouncementId = popupItem.GetJsonDic(popupId).GetInt(JsonKey.announcement_id, 0),
                        AnnouncementUrl = popupItem.GetJsonDic(popupId).GetString(JsonKey.announcement_url, string.Empty)
                    };

                // 早読みポップアップ
                case (int)PopupType.EarlyClear:
                    var earlyClearPopup = new EarlyClearPopup();
                    earlyClearPopup.EarlyClearDeadline = popupItem.GetJsonDic(popupId).GetString(JsonKey.early_clear_deadline, string.Empty);
                    earlyClearPopup.EarlyClearDoubtIcon = new DlTexture(popupItem.GetJsonDic(popupId).GetString(JsonKey.early_clear_episode_icon_file_name, string.Empty));
                    earlyClearPopup.EarlyClearHurdleMilume = popupItem.GetJsonDic(popupId).GetInt(JsonKey.early_clear_hurdle_milume, 0);
                    // The episode id goes into preferences as soon as the reply is parsed, before
                    // the popup is shown.
                    MyPagePrefs.ShowedEarlyClearPopupEpisodeId = popupItem.GetJsonDic(popupId).GetInt(JsonKey.early_clear_episode_id, 0);
                    return earlyClearPopup;

                // 恋する解禁ポップアップ
                case (int)PopupType.LoveSeasonReleased:
                    return new LoveSeasonReleasePopup
                    {
                        ReleasedLoveSeasonEpisodeTypeId = popupItem.GetJsonDic(popupId).GetInt(JsonKey.released_love_season_episode_type_id, 0),
                        ReleasedLoveSeasonEpisodeTypeName = popupItem.GetJsonDic(popupId).GetString(JsonKey.released_love_season_episode_type_name, string.Empty)
                    };

                // キャンペーン告知ポップアップ
                case (int)PopupType.Campaign:
                    var campaignPopup = new ItemUseCampaignEntryPopup();
                    campaignPopup.ItemUseCampaignId = popupItem.GetJsonDic(popupId).GetInt(JsonKey.item_use_campaign_id, 0);
                    campaignPopup.EntryBackgroundFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.campaign_announce_background_file_name, string.Empty);
                    campaignPopup.EntryButtonFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.campaign_announce_button_file_name, string.Empty);

                    // Both textures come from the campaign's own server directory, chosen by
                    // item_use_campaign_id, and are added background first, then button.
                    var src = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(popupId).GetInt(JsonKey.item_use_campaign_id, 0));
                    campaignPopup.TextureList = new List<IVFTexture>();
                    campaignPopup.TextureList.Add(
                            new VFTexture(
                                popupItem.GetJsonDic(popupId).GetString(JsonKey.campaign_announce_background_file_name, string.Empty),
                                VFDownloadDirectory.Persistent,
                                src
                            )
                        );
                    campaignPopup.TextureList.Add(
                            new VFTexture(
                                popupItem.GetJsonDic(popupId).GetString(JsonKey.campaign_announce_button_file_name, string.Empty),
                                VFDownloadDirectory.Persistent,
                                src
                            )
                        );

                    campaignPopup.AnnounceDeadline = popupItem.GetJsonDic(popupId).GetString(JsonKey.campaign_announce_deadline, string.Empty);
                    return campaignPopup;

                // イベントポップアップ
                case (int)PopupType.EventPopup:
                    return new EventEntryPopup();

                // 図鑑レベルポップアップ
                case (int)PopupType.ZukanLevelUp:
                    // A true is_otoko_file_get picks the special background over the normal one;
                    // missing levels read as 0.
                    return new MyPageZukanLevelUpPopup
                    {
                        BackgroundTexture = popupItem.GetJsonDic(popupId).GetBool(JsonKey.is_otoko_file_get, false)
                            ? MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal,
                        CurrentLevel = popupItem.GetJsonDic(popupId).GetInt(JsonKey.collection_level, 0),
                        PreviousLevel = popupItem.GetJsonDic(popupId).GetInt(JsonKey.previous_collection_level, 0)
                    };

                // 男ファイル獲得ポップアップ
                case (int)PopupType.UnNotifiedCharaFile:
                    // The whole entry dictionary is passed to CreateCharaFileGainDto.
                    var otokoFileGain = this.CreateCharaFileGainDto(popupItem.GetJsonDic(popupId));
                    return new CharaFileGainPopup { Dto = otokoFileGain };

                // 期間限定オーダーシートポップアップ
                case (int)PopupType.LimitedLoginBonus:
                    // Reads the same fields as the login bonus case, including the stamp_list walk
                    // in Keys order, but fills a LimitedLoginBonusStampBoardBuildHelper instead.
                    var limitedLoginBonus = new LimitedLoginBonusStampBoardBuildHelper();
                    limitedLoginBonus.GotItemObjectFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.stamp_icon_image_file_name, string.Empty);
                    limitedLoginBonus.GotBonusBackgroundFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.got_bonus_background_file_name, string.Empty);
                    limitedLoginBonus.StampCount = popupItem.GetJsonDic(popupId).GetInt(JsonKey.stamp_count, 0);
                    limitedLoginBonus.StampboardFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.stampboard_file_name, string.Empty);
                    limitedLoginBonus.CommentSubject = popupItem.GetJsonDic(popupId).GetString(JsonKey.subject, string.Empty);
                    if (popupItem.GetJsonDic(popupId).ContainsKey(JsonKey.stamp_list))
                    {
                        var stampList = popupItem.GetJsonDic(popupId).GetJsonDic(JsonKey.stamp_list);
                        var stampPositionList = new List<VFPosition>();
                        var stampBoardFileList = new List<DlTexture>();
                        foreach (var node in stampList.Keys)
                        {
                            var position = stampList.GetJsonDic(node);
                            stampPositionList.Add(new VFPosition(position.GetInt(JsonKey.stamp_x, 0), position.GetInt(JsonKey.stamp_y, 0), 0f));
                            var fileName = position.GetString(JsonKey.icon_image_file_name, string.Empty);
                            stampBoardFileList.Add(new DlTexture(fileName));
                        }

                        limitedLoginBonus.StampPositionList = stampPositionList;
                        limitedLoginBonus.StampBoardStampList = stampBoardFileList;
                    }

                    return limitedLoginBonus;
                case (int)PopupType.ComebackBonus:
                    // Only the balloon thumbnail and background names are read for id 18.
                    return new ComebackAnimationBuildHelper
                    {
                        BalloonThumbFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.balloon_thumb_file_name, string.Empty),
                        BgImageFileName = popupItem.GetJsonDic(popupId).GetString(JsonKey.bg_image_file_name, string.Empty)
                    };

                // Ids without a case give null rather than an exception.
                default:
                    return null;
            }
        }

        // Reached only when the entry has no keys at all.
        return null;
    }
}
