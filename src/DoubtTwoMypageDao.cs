/*
 * Turns the JSON reply of the DoubtTwoMypage CGI into a MyPageDto, and writes several values into
 * SessionManager and DoubtTwoMyPagePrefs as it goes. GetResult overrides the base class's result
 * hook and is the only method that reads the top level of the reply. It copies the flags and
 * balloon data, then builds the notice bar, flick banner and badge lists through small Create
 * helpers. It also collects textures that are missing from persistent storage and rebuilds the
 * session offer from the optional offer block. Popups are handled last: CreateMyPagePopupItem
 * builds the ones the server sent, and the news, challenge-clear and transfer-promotion popups are
 * appended after them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ダブル中MyPageデータアクセスオブジェクト.
/// </summary>
#pragma warning disable ns_d0001
public class DoubtTwoMypageDao : AbstractVFHttpConnectDicDao<MyPageDto>
{
    /// <summary>
    /// Json処理のキー定義用enum.
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// GetResult and the helper methods pass these members straight to the VFJsonDictionary
        /// getters, ContainsKey and GetJsonArray, so each member stands for one field name in the
        /// mypage reply. Nested fields such as stamp_x or badge_x are looked up inside the
        /// sub-dictionary they belong to, not at the top level.
        /// </summary>
        popup_display_list = 0,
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
        get_chara_file_list,
        download_path,
        get_flag,
        image_download_list,
        download_image_file_name,
        setting_chara_file,
        /// <summary>
        /// 背景イメージファイル名.
        /// </summary>
        bg_image_file_name,
        /// <summary>
        /// カスタムバルーン画像ファイル名.
        /// </summary>
        balloon_thumb_file_name,
    }

    /// <summary>
    /// Json処理のキー定義用enum.
    /// </summary>
    private enum OfferJsonKey
    {
        /// <summary>
        /// Keys for the optional offer block and its nested item and episode entries. Because this
        /// enum is separate from JsonKey, icon_image_file_name and name here are only ever looked
        /// up inside offer dictionaries.
        /// </summary>
        offer = 0,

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

        summary_index,
    }

    /// <summary>
    /// ポップアップの種別ID.
    /// マジックナンバの種類が多くなるので、必要とする場所にEnumを定義した.
    /// </summary>
    private enum PopupType
    {
        /// <summary>
        /// ログインボーナスポップアップ.
        /// </summary>
        LoginBonus = 1,

        /// <summary>
        /// リードポップアップ.
        /// </summary>
        Lead = 2,

        /// <summary>
        /// 受取済みミルミポップアップ.
        /// </summary>
        ReceivedBonusMilume = 3,

        /// <summary>
        /// お知らせポップアップ.
        /// </summary>
        Announcement = 4,

        /// <summary>
        /// 早期クリアポップアップ.
        /// </summary>
        EarlyClear = 5,

        /// <summary>
        /// 総愛季解放ポップアップ.
        /// </summary>
        LoveSeasonReleased = 6,

        /// <summary>
        /// アイテム使用キャンペーンポップアップ.
        /// </summary>
        Campaign = 7,

        /// <summary>
        /// イベント受取ポップアップ.
        /// </summary>
        EventPopup = 8,

        /// <summary>
        /// 図鑑レベルアップポップアップ.
        /// </summary>
        ZukanLevelUp = 9,

        /// <summary>
        /// ダブル中専用のリードポップアップ.
        /// </summary>
        DoubtTwoLeadPopup = 10,

        /// <summary>
        /// オトコファイル初獲得時ポップアップ.
        /// </summary>
        UnNotifiedCharaFile = 11,

        /// <summary>
        /// イベントランキング報酬ポップアップ.
        /// </summary>
        EventRankingBonusPopup = 12,

        /// <summary>
        /// 期間限定ログインボーナスポップアップ.
        /// </summary>
        LimitedLoginBonus = 13,

        /// <summary>
        /// スタンプ発掘タイムセール.
        /// </summary>
        FileHuntTimeSalePopup = 14,

        /// <summary>
        /// 初心者お試しセットポップアップ.
        /// </summary>
        BeginnerSetSalePopup = 15,

        /// <summary>
        /// カムバックボーナスポップアップ.
        /// </summary>
        ComebackBonus = 18,
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">コールバックデリゲート</param>
    public DoubtTwoMypageDao(Action<MyPageDto> callback) : base(callback, null)
    {
    }

    /// <summary>
    /// CGIコードの取得.
    /// </summary>
    protected override IVFCgi Cgi
    {
        // Fixes which CGI this DAO talks to; GetResult parses the reply of this endpoint.
        get { return WebCgi.DoubtTwoMypage; }
    }

    /// <summary>
    /// ローディング・インジケーターを表示するかどうか.
    /// @see AbstractVFHttpConnectDicDao.IsShowIndicator
    /// </summary>
    protected override bool IsShowIndicator
    {
        // Asks the base class to show the loading indicator for this request.
        get { return true; }
    }

    /// <summary>
    /// ローディング・インジケーターを隠すかどうか.
    /// @see AbstractVFHttpConnectDicDao.IsHideIndicator
    /// </summary>
    protected override bool IsHideIndicator
    {
        // Answers false to the base class's hide query, in contrast to the true returned for
        // showing it.
        get { return false; }
    }

    /// <summary>
    /// 結果を返す.
    /// @see AbstractVFHttpConnectDicDao.GetResult()
    /// </summary>
    /// <returns>マイページ情報.</returns>
    /// <param name="result">レスポンスのJSON.</param>
    protected override MyPageDto GetResult(VFJsonDictionary result)
    {
        // FALSE化
        SessionManager.MyPage.IsLeadPopupNeed = false;

        // ダブル中からイベントが流れてくるので、そこから復帰時に戻りタイトルを変更する為、EventIdを保存しておく
        SessionManager.Event.EventId = result.GetInt(JsonKey.event_id);
        // An event_id of 0 means no event: a reply with 0 sets IsEventOpen to false, and any other
        // value, such as 12, sets it to true.
        SessionManager.Event.IsEventOpen = SessionManager.Event.EventId != 0;

        // The popup list starts empty here and is only filled at the end of this method, after all
        // other parsing is done.
        MyPageDto dto = new MyPageDto();
        dto.MyPagePopupList = new List<IMyPagePopup>();
        // These three flags are copied as sent. TransferPromotionFlagFromWeb is read again at the
        // end to decide whether a TransferPromotionPopup is appended.
        dto.AppealTimeReleaseFlagFromWeb = result.GetBool(JsonKey.appeal_time_release_flag);
        dto.SaveSlotFlagFromWeb = result.GetBool(JsonKey.save_slot_flag);
        dto.TransferPromotionFlagFromWeb = result.GetBool(JsonKey.transfer_promotion_flag);

        // イベント参加規約同意促進バルーンを更新するのに必要
        dto.EventTermNoticeBalloonText = result.GetString(JsonKey.event_term_notice_balloon_text);
        string balloonImage = result.GetString(JsonKey.event_term_notice_balloon_image_file_name);
        // An empty or missing balloon image name leaves EventTermNoticeBalloonImageFile
        // unassigned, while the balloon text above is copied in every case.
        if (!String.IsNullOrEmpty(balloonImage))
        {
            // The balloon image is resolved from the MyPageTexture resource directory, not from
            // the download directory used for the other images below.
            dto.EventTermNoticeBalloonImageFile = new VFTexture(balloonImage, ResourceDirectory.MyPageTexture);
        }

        List<MyPageNoticeBarDto> noticeBarDtos = new List<MyPageNoticeBarDto>();
        VFJsonDictionary noticeBarInfo = result.GetJsonDic(JsonKey.notification);
        foreach (string key in noticeBarInfo.SortedKeys)
        {
            // Each entry under notification is itself a dictionary, and NoticeBarDtoList follows
            // the SortedKeys order of those entries.
            noticeBarDtos.Add(CreateMyPageNoticeBarDto(noticeBarInfo.GetJsonDic(key)));
        }
        dto.NoticeBarDtoList = noticeBarDtos;

        List<MyPageFlickBannerDto> flickBannerDtos = new List<MyPageFlickBannerDto>();
        VFJsonDictionary flickBannerInfo = result.GetJsonDic(JsonKey.flick_banner);
        foreach (string key in flickBannerInfo.SortedKeys)
        {
            // Flick banners are converted the same way as notice bars, in SortedKeys order, one
            // DTO per entry.
            flickBannerDtos.Add(CreateMyPageFlickBannerDto(flickBannerInfo.GetJsonDic(key)));
        }
        dto.FlickBannerDtoList = flickBannerDtos;

        List<MyPageBadgeDto> badgeList = new List<MyPageBadgeDto>();
        VFJsonDictionary badgeInfo = result.GetJsonDic(JsonKey.badge_list);
        // badge_list is null-checked, so a reply without badges still gets an empty BadgeDtoList
        // instead of no list.
        if (badgeInfo != null)
        {
            foreach (string key in badgeInfo.SortedKeys)
            {
                // CreateMyPageBadgerDto can also write OneTimeBadgeId into the session while it
                // builds each badge.
                badgeList.Add(this.CreateMyPageBadgerDto(badgeInfo.GetJsonDic(key)));
            }
        }

        dto.BadgeDtoList = badgeList;

        // ダウンロードチェック.
        List<IVFTexture> downloadlist = new List<IVFTexture>();
        VFJsonArray getChara = result.GetJsonArray(JsonKey.get_chara_file_list);
        // Only entries whose get_flag is true are considered. For each one, the thumbnail is
        // looked up under the persistent download directory and queued from its own download_path
        // only if the file is not there. An entry with get_flag false is skipped even when its
        // thumbnail is missing.
        for (int i = 0; i < getChara.Count; i++)
        {
            VFJsonDictionary checkDownload = getChara.GetJsonDic(i);
            if (checkDownload.GetBool(JsonKey.get_flag))
            {
                // The existence check uses the same thumbnail_image_file_name that becomes the
                // VFTexture name, so the queued file is the one this check will find on a later
                // reply.
                string checkFile = System.IO.Path.Combine(VFDownloadDirectory.Persistent.Path, checkDownload.GetString(JsonKey.thumbnail_image_file_name));
                IVFServerDirectory serverDir = new VFServerDirectory(checkDownload.GetString(JsonKey.download_path));
                if (!File.Exists(checkFile))
                {
                    downloadlist.Add(new VFTexture(checkDownload.GetString(JsonKey.thumbnail_image_file_name), VFDownloadDirectory.Persistent, serverDir));
                }
            }
        }

        // image_download_list is optional. Its entries have no get_flag and are queued whenever
        // download_image_file_name is absent from persistent storage, into the same list as the
        // character file thumbnails.
        if (result.ContainsKey(JsonKey.image_download_list))
        {
            VFJsonArray imageList = result.GetJsonArray(JsonKey.image_download_list);
            for (int i = 0; i < imageList.Count; i++)
            {
                VFJsonDictionary checkDownload = imageList.GetJsonDic(i);

                // DL後にのみ存在するファイルの存在チェック
                string checkFile = System.IO.Path.Combine(
                            VFDownloadDirectory.Persistent.Path,
                            checkDownload.GetString(JsonKey.download_image_file_name));
                IVFServerDirectory serverDir = new VFServerDirectory(checkDownload.GetString(JsonKey.download_path));

                if (!File.Exists(checkFile))
                {
                    // 該当ファイルが無い場合に、DLリストに加える
                    downloadlist.Add(new VFTexture(checkDownload.GetString(JsonKey.download_image_file_name), VFDownloadDirectory.Persistent, serverDir));
                }
            }
        }

        // DownloadImageList therefore holds only files that are missing locally. When both source
        // lists are absent, or every file is already present, it is an empty list, not null.
        dto.DownloadImageList = downloadlist;

        if (result.ContainsKey(JsonKey.setting_chara_file))
        {
            // Assigned only when setting_chara_file is present; otherwise CharaFileName keeps
            // whatever value a new MyPageDto starts with.
            dto.CharaFileName = result.GetString(JsonKey.setting_chara_file); // 今のアタリファイル.
        }

        // 初回用にOfferを初期化しておく
        SessionManager.Offer.ResetSession();
        // ResetSession above runs on every reply, while CurrentOfferDto is only assigned inside
        // this block, so a reply without offer stores no new offer.
        if (result.ContainsKey(OfferJsonKey.offer))
        {
            List<IVFTexture> downloadListOffer = new List<IVFTexture>();
            VFJsonDictionary offerInfo = result.GetJsonDic(OfferJsonKey.offer);
            OfferDto offeredCampaignInfo = new OfferDto();

            offeredCampaignInfo.OfferId = offerInfo.GetInt(OfferJsonKey.m_offer_id);
            offeredCampaignInfo.OfferType = offerInfo.GetInt(OfferJsonKey.offer_type);
            offeredCampaignInfo.OfferTimingType = offerInfo.GetInt(OfferJsonKey.offer_timing_type);
            offeredCampaignInfo.TimeLimitDisplayFlag = offerInfo.GetBool(OfferJsonKey.timelimit_display_flag);
            offeredCampaignInfo.LimitCheckFlag = offerInfo.GetBool(OfferJsonKey.limit_check_flag);
            // All four texture fields are assigned even for empty names. Only non-empty animation
            // names are also added to OfferAnimationImageList, each resolved against
            // SrcServer.Image into the persistent directory. The popup background is never put in
            // that list.
            offeredCampaignInfo.PopupBackgroundFileName = new DlTexture(offerInfo.GetString(OfferJsonKey.popup_background_image_file_name));
            offeredCampaignInfo.OfferAnimationImageFileNameLeft = new DlTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_left));
            offeredCampaignInfo.OfferAnimationImageFileNameRight = new DlTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_right));
            offeredCampaignInfo.OfferAnimationImageFileNameCenter = new DlTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_center));

            // ファイルチェックの為に追加
            if (!String.IsNullOrEmpty(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_left)))
            {
                downloadListOffer.Add(new VFTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_left), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            if (!String.IsNullOrEmpty(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_right)))
            {
                downloadListOffer.Add(new VFTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_right), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            if (!String.IsNullOrEmpty(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_center)))
            {
                downloadListOffer.Add(new VFTexture(offerInfo.GetString(OfferJsonKey.offer_animation_image_file_name_center), VFDownloadDirectory.Persistent, SrcServer.Image));
            }

            offeredCampaignInfo.OfferAnimationImageList = downloadListOffer;

            // offer_item_list and offer_episode_list are each optional. When one is missing, the
            // matching list on OfferDto is left unassigned; when present, its entries are
            // converted in SortedKeys order.
            if (offerInfo.ContainsKey(OfferJsonKey.offer_item_list))
            {
                List<OfferItemDto> tempOfferItemList = new List<OfferItemDto>();
                VFJsonDictionary offerItemInfo = offerInfo.GetJsonDic(OfferJsonKey.offer_item_list);
                foreach (string key in offerItemInfo.SortedKeys)
                {
                    tempOfferItemList.Add(CreateOfferItemDto(offerItemInfo.GetJsonDic(key)));
                }

                offeredCampaignInfo.OfferItemDtoList = tempOfferItemList;
            }

            if (offerInfo.ContainsKey(OfferJsonKey.offer_episode_list))
            {
                List<OfferEpisodeDto> tempOfferEpisodeList = new List<OfferEpisodeDto>();
                VFJsonDictionary offerEpisodeInfo = offerInfo.GetJsonDic(OfferJsonKey.offer_episode_list);
                foreach (string key in offerEpisodeInfo.SortedKeys)
                {
                    tempOfferEpisodeList.Add(CreateOfferEpisodeDto(offerEpisodeInfo.GetJsonDic(key)));
                }

                offeredCampaignInfo.OfferEpisodeDtoList = tempOfferEpisodeList;
            }

            // The finished offer reaches callers only through the session, because the returned
            // MyPageDto has no offer field set here.
            SessionManager.Offer.CurrentOfferDto = offeredCampaignInfo;
        }

        // These counts and the notice flag go to the session rather than the DTO.
        // mission_clear_notice_flag is read a second time below for the DTO.
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.present_receivable_count);
        SessionManager.MyPage.ChallengeReceivableCount = result.GetInt(JsonKey.challenge_clear_count);
        SessionManager.MyPage.IsChallengeNoticeFlag = result.GetBool(JsonKey.mission_clear_notice_flag);
        VFJsonDictionary popupInfo = result.GetJsonDic(JsonKey.popup_display_list);
        if (popupInfo != null)
        {
            foreach (string key in popupInfo.SortedKeys)
            {
                // Server-sent popups come first, one per entry in SortedKeys order. Whatever
                // CreateMyPagePopupItem returns for an entry is added as is.
                dto.MyPagePopupList.Add(CreateMyPagePopupItem(popupInfo.GetJsonDic(key)));
            }
        }

        // ニュースのポップアップを上記までの順番でとんできた中で、一番最後(下に)配置する為の処理
        if (!SessionManager.MyPage.IsNewsPopupShowed && (int)SessionManager.UserStatus.RegStep > 180)
        {
            // The news popup is appended only if it has not been shown yet and the int value of
            // RegStep exceeds 180; RegStep 180 gives no news popup, while 181 does. Because it is
            // appended after the server list, it sits behind every server-sent popup.
            dto.MyPagePopupList.Add(new NewsPopup());
        }

        // チャレンジミッション達成通知
        if ((int)SessionManager.UserStatus.RegStep > 170)
        {
            // The threshold here is 170, lower than the one for news, so RegStep 175 can get the
            // challenge popup without the news popup. At 170 or below, IsMissionClearNotice is not
            // assigned at all.
            dto.IsMissionClearNotice = result.GetBool(JsonKey.mission_clear_notice_flag);
            if (dto.IsMissionClearNotice)
            {
                dto.MyPagePopupList.Add(new ChallengeClearPopup());
            }
        }

        // 引き継ぎ促進ポップアップ通知
        if (dto.TransferPromotionFlagFromWeb)
        {
            // Appended last, so when present it comes after the news and challenge popups.
            dto.MyPagePopupList.Add(new TransferPromotionPopup());
        }

        return dto;
    }
    #region 共通処理

    /// <summary>
    /// お知らせバーのDtoを作成する.
    /// </summary>
    /// <returns>お知らせバーのDto.</returns>
    /// <param name="singleNoticeBarInfo">お知らせバーの詳細.</param>
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        // Only message is read; no other field of a notification entry is used.
        return new MyPageNoticeBarDto
        {
            NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message)
        };
    }

    /// <summary>
    /// フリックバナーのDtoを作成する.
    /// </summary>
    /// <returns>フリックバナーのDto.</returns>
    /// <param name="singleFlickBannerInfo">フリックバナーの詳細.</param>
    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo)
    {
        // link_type is cast straight to TransitType. C# allows this cast for any int, so a value
        // with no matching member still yields a TransitType.
        return new MyPageFlickBannerDto
        {
            FileName = singleFlickBannerInfo.GetString(JsonKey.file_name),
            TransitToward = singleFlickBannerInfo.GetString(JsonKey.link),
            TransitType = (TransitType)singleFlickBannerInfo.GetInt(JsonKey.link_type)
        };
    }

    /// <summary>
    /// オトコファイルのDtoを作成する共通処理.
    /// </summary>
    /// <returns>初獲得ポップアップ用のDto.</returns>
    /// <param name="gainCharaFileInfo">オトコファイルの基本情報.</param>
    private OtokoFileDto CreateCharaFileGainDto(VFJsonDictionary gainCharaFileInfo)
    {
        // The thumbnail name is kept twice, once as a DlTexture and once as the raw string. The
        // condition title and caption are wrapped in VFMessage.
        return new OtokoFileDto
        {
            OtokoFileThumbnail = new DlTexture(gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name)),
            OtokoFileThumbnailName = gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name),
            FileNumber = gainCharaFileInfo.GetInt(JsonKey.file_number),
            Rarity = gainCharaFileInfo.GetInt(JsonKey.rarity),
            GetConditionTitle = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_title)),
            GetConditionCaption = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_caption))
        };
    }

    /// <summary>
    /// バッジのDtoを作成する.
    /// </summary>
    /// <returns>バッジのDto.</returns>
    /// <param name="singleBadgeInfo">バッジの詳細.</param>
    private MyPageBadgeDto CreateMyPageBadgerDto(VFJsonDictionary singleBadgeInfo)
    {
        MyPageBadgeDto dto = new MyPageBadgeDto();
        dto.BadgeId = singleBadgeInfo.GetInt(JsonKey.m_mypage_badge_id);
        dto.BadgeFilePath = singleBadgeInfo.GetString(JsonKey.badge_file_path);
        dto.BadgeType = (BadgeType)singleBadgeInfo.GetInt(JsonKey.badge_type);
        // Badge coordinates arrive as ints and become a float position with z fixed at 0; for
        // example, badge_x 120 and badge_y 40 give (120, 40, 0).
        dto.BadgePosition = new VFPosition(
            (float)singleBadgeInfo.GetInt(JsonKey.badge_x),
            (float)singleBadgeInfo.GetInt(JsonKey.badge_y),
            0);
        // A badge_type of 1 also records the badge id in the session. When several type-1 badges
        // arrive, each one overwrites the previous, so the last in SortedKeys order wins.
        if (singleBadgeInfo.GetInt(JsonKey.badge_type) == 1)
        {
            SessionManager.MyPage.OneTimeBadgeId = singleBadgeInfo.GetInt(JsonKey.m_mypage_badge_id);
        }

        return dto;
    }

    /// <summary>
    /// オファーアイテム情報(ビューア用)のDtoを作成する.
    /// </summary>
    /// <returns>オファーアイテム情報(ビューア用)のDto.</returns>
    /// <param name="singleOfferItemInfo">オファーアイテム情報.</param>
    private OfferItemDto CreateOfferItemDto(VFJsonDictionary singleOfferItemInfo)
    {
        OfferItemDto dto = new OfferItemDto();
        dto.PaymentId = singleOfferItemInfo.GetInt(OfferJsonKey.m_payment_item_id);
        dto.ProductId = singleOfferItemInfo.GetString(OfferJsonKey.product_number);
        dto.IsPurchase = singleOfferItemInfo.GetBool(OfferJsonKey.purchase_flag);
        dto.AnalyticsToken = singleOfferItemInfo.GetString(OfferJsonKey.analytics_token);
        dto.Price = singleOfferItemInfo.GetInt(OfferJsonKey.price);
        dto.Name = singleOfferItemInfo.GetString(OfferJsonKey.name);
        dto.ItemText = singleOfferItemInfo.GetString(OfferJsonKey.item_text);
        // An empty icon name leaves IconImageFileName unassigned instead of creating a DlTexture
        // with no name.
        if (!String.IsNullOrEmpty(singleOfferItemInfo.GetString(OfferJsonKey.icon_image_file_name)))
        {
            dto.IconImageFileName = new DlTexture(singleOfferItemInfo.GetString(OfferJsonKey.icon_image_file_name));
        }
        return dto;
    }

    /// <summary>
    /// オファーエピソード情報(ビューア用)のDtoを作成する.
    /// </summary>
    /// <returns>オファーエピソード情報(ビューア用)のDto.</returns>
    /// <param name="singleOfferEpisodeInfo">オファーエピソード情報.</param>
    private OfferEpisodeDto CreateOfferEpisodeDto(VFJsonDictionary singleOfferEpisodeInfo)
    {
        OfferEpisodeDto dto = new OfferEpisodeDto();
        dto.CoinCount = singleOfferEpisodeInfo.GetInt(OfferJsonKey.coin_count);
        dto.EpisodeRateId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_rate_id);
        dto.EpisodeId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_id);
        dto.EpisodeTypeId = singleOfferEpisodeInfo.GetInt(OfferJsonKey.m_episode_type_id);
        dto.ConversionToken = singleOfferEpisodeInfo.GetString(OfferJsonKey.conversion_token);
        dto.Name = singleOfferEpisodeInfo.GetString(OfferJsonKey.name);
        dto.Caption = singleOfferEpisodeInfo.GetString(OfferJsonKey.caption);
        dto.StoryText = singleOfferEpisodeInfo.GetString(OfferJsonKey.story_text);
        // Same rule as for offer items: the icon texture exists only when a name was sent.
        if (!String.IsNullOrEmpty(singleOfferEpisodeInfo.GetString(OfferJsonKey.icon_image_file_name)))
        {
            dto.IconImageFileName = new DlTexture(singleOfferEpisodeInfo.GetString(OfferJsonKey.icon_image_file_name));
        }
        // summary_index is copied into LoveSummaryEpisodeIndex as a plain int.
        dto.LoveSummaryEpisodeIndex = singleOfferEpisodeInfo.GetInt(OfferJsonKey.summary_index);
        return dto;
    }

    #endregion 共通処理

    /// <summary>
    /// マイページポップアップを作成する.
    /// </summary>
    /// <returns>作成したマイページポップアップ.</returns>
    /// <param name="popupItem">ポップアップの詳細.</param>
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem)
    {
        // Each popup entry is a dictionary keyed by popup type id. Every branch of the switch
        // returns, so only the first key in SortedKeys order decides the result and any further
        // keys are never read.
        foreach (string key in popupItem.SortedKeys)
        {
            // int.Parse throws FormatException for a key that is not a decimal integer, and that
            // exception propagates out of GetResult.
            switch (int.Parse(key))
            {
                case (int)PopupType.LoginBonus:
                {
                    // Every field is read from the type's own sub-dictionary,
                    // popupItem.GetJsonDic(key), which is fetched again for each field.
                    LoginBonusPopup dto = new LoginBonusPopup();
                    dto.GotItemObjectFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name);
                    dto.GotBonusBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name);
                    dto.StampCount = popupItem.GetJsonDic(key).GetInt(JsonKey.stamp_count);
                    dto.StampboardFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name);
                    dto.CommentSubject = popupItem.GetJsonDic(key).GetString(JsonKey.subject);
                    // Without stamp_list, StampPositionList and StampBoardStampList are both left
                    // unassigned on this popup.
                    if (popupItem.GetJsonDic(key).ContainsKey(JsonKey.stamp_list))
                    {
                        VFJsonDictionary stampList = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.stamp_list);
                        List<VFPosition> tempStampPositionList = new List<VFPosition>();
                        List<DlTexture> tempStampList = new List<DlTexture>();
                        // stamp_list is walked by Keys, not SortedKeys. A position and a texture
                        // are appended together, so index n in both lists describes the same
                        // stamp.
                        foreach (string num in stampList.Keys)
                        {
                            VFJsonDictionary getStampList = stampList.GetJsonDic(num);
                            tempStampPositionList.Add(new VFPosition(
                                    (float)getStampList.GetInt(JsonKey.stamp_x),
                                    (float)getStampList.GetInt(JsonKey.stamp_y),
                                    0));
                            string stampImage = getStampList.GetString(JsonKey.icon_image_file_name);
                            tempStampList.Add(new DlTexture(stampImage));
                        }

                        dto.StampPositionList = tempStampPositionList;
                        dto.StampBoardStampList = tempStampList;
                    }

                    return dto;
                }

                // リードポップアップ.
                case (int)PopupType.Lead:
                    // GetResult cleared this flag before parsing, so setting it here makes
                    // IsLeadPopupNeed true only when this reply contains a Lead popup.
                    SessionManager.MyPage.IsLeadPopupNeed = true;
                    return new LeadPopup();

                // 受取済みミルミポップアップ.
                case (int)PopupType.ReceivedBonusMilume:
                    // Carries no data from the reply; only the type id matters.
                    return new ReceivedBonusMilumePopup();

                // お知らせポップアップ.
                case (int)PopupType.Announcement:
                {
                    // The announcement id and URL are both read from this type's sub-dictionary.
                    return new AnnouncementPopup
                    {
                        AnnouncementId = popupItem.GetJsonDic(key).GetInt(JsonKey.announcement_id),
                        AnnouncementUrl = popupItem.GetJsonDic(key).GetString(JsonKey.announcement_url)
                    };
                }

                // 早期クリアポップアップ.
                case (int)PopupType.EarlyClear:
                {
                    DoubtTwoEarlyClearPopup dto = new DoubtTwoEarlyClearPopup();
                    dto.EarlyClearDeadline = popupItem.GetJsonDic(key).GetString(JsonKey.early_clear_deadline);
                    dto.EarlyClearDoubtIcon = new DlTexture(popupItem.GetJsonDic(key).GetString(JsonKey.early_clear_episode_icon_file_name));
                    dto.EarlyClearHurdleMilume = popupItem.GetJsonDic(key).GetInt(JsonKey.early_clear_hurdle_milume);
                    // Building this popup also stores the episode id in DoubtTwoMyPagePrefs, so
                    // that write happens while the reply is being parsed.
                    DoubtTwoMyPagePrefs.ShowedEarlyClearPopupEpisodeId = popupItem.GetJsonDic(key).GetInt(JsonKey.early_clear_episode_id);
                    return dto;
                }

                // 総愛季解放ポップアップ.
                case (int)PopupType.LoveSeasonReleased:
                {
                    return new LoveSeasonReleasePopup
                    {
                        ReleasedLoveSeasonEpisodeTypeId = popupItem.GetJsonDic(key).GetInt(JsonKey.released_love_season_episode_type_id),
                        ReleasedLoveSeasonEpisodeTypeName = popupItem.GetJsonDic(key).GetString(JsonKey.released_love_season_episode_type_name),
                    };
                }

                // アイテム使用キャンペーンポップアップ.
                case (int)PopupType.Campaign:
                {
                    ItemUseCampaignEntryPopup dto = new ItemUseCampaignEntryPopup();
                    dto.ItemUseCampaignId = popupItem.GetJsonDic(key).GetInt(JsonKey.item_use_campaign_id);
                    dto.EntryBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_background_file_name);
                    dto.EntryButtonFileName = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_button_file_name);

                    // The campaign id selects the server directory for both images. Background and
                    // button are added to TextureList in that order, targeting the persistent
                    // directory.
                    IVFServerDirectory serverPath = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(key).GetInt(JsonKey.item_use_campaign_id));
                    dto.TextureList = new List<IVFTexture>();
                    dto.TextureList.Add(new VFTexture(popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_background_file_name), VFDownloadDirectory.Persistent, serverPath));
                    dto.TextureList.Add(new VFTexture(popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_button_file_name), VFDownloadDirectory.Persistent, serverPath));
                    dto.AnnounceDeadline = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_deadline);
                    return dto;
                }

                // イベント開催お知らせ
                case (int)PopupType.EventPopup:
                    // Carries no data from the reply; only the type id matters.
                    return new EventEntryPopup();

                // 図鑑レベルアップポップアップ.
                case (int)PopupType.ZukanLevelUp:
                {
                    MyPageZukanLevelUpPopup dto = new MyPageZukanLevelUpPopup();
                    // is_otoko_file_get true picks the special background and false picks the
                    // normal one. The two level fields are copied as ints.
                    dto.BackgroundTexture = (popupItem.GetJsonDic(key).GetBool(JsonKey.is_otoko_file_get) == true
                                            ? MyPageTexture.ZukanLevelUpPopupBGSpecal
                                            : MyPageTexture.ZukanLevelUpPopupBGNormal);
                    dto.CurrentLevel = popupItem.GetJsonDic(key).GetInt(JsonKey.collection_level);
                    dto.PreviousLevel = popupItem.GetJsonDic(key).GetInt(JsonKey.previous_collection_level);
                    return dto;
                }

                // オトコファイル初獲得ポップアップ.
                case (int)PopupType.UnNotifiedCharaFile:
                {
                    // The field mapping is shared through CreateCharaFileGainDto, and the popup
                    // only wraps the resulting OtokoFileDto.
                    OtokoFileDto tempOtokoFileDto = this.CreateCharaFileGainDto(popupItem.GetJsonDic(key));
                    CharaFileGainPopup dto = new CharaFileGainPopup();
                    dto.Dto = tempOtokoFileDto;
                    return dto;
                }

                case (int)PopupType.LimitedLoginBonus:
                {   // 期間限定ログインボーナス
                    var dto = new LimitedLoginBonusStampBoardBuildHelper();
                    // File names get .png appended unless they already contain it: stamp_a becomes
                    // stamp_a.png, and stamp_a.png stays as is. The check is Contains rather than
                    // EndsWith, so a name such as a.png.bak is also left unchanged.
                    dto.GotItemObjectFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name).Contains(".png")
                        ? popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name)
                        : popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name) + ".png";
                    dto.GotBonusBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name).Contains(".png")
                        ? popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name)
                        : popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name) + ".png";
                    dto.StampCount = popupItem.GetJsonDic(key).GetInt(JsonKey.stamp_count);
                    dto.StampboardFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name).Contains(".png")
                        ? popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name)
                        : popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name) + ".png";
                    dto.CommentSubject = popupItem.GetJsonDic(key).GetString(JsonKey.subject);
                    // Unlike the regular login bonus, stamp_list is read here with no ContainsKey
                    // check; a missing or null stamp_list leaves both lists empty.
                    var stampList = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.stamp_list);
                    var tempStampPositionList = new List<VFPosition>();
                    var tempStampList = new List<DlTexture>();
                    if (stampList != null)
                    foreach (var num in stampList.Keys)
                    {
                        var getStampList = stampList.GetJsonDic(num);
                        // Positions and textures are appended together, so both lists share
                        // indexes. Stamp image names get the same .png rule as the fields above.
                        tempStampPositionList
                            .Add(new VFPosition(getStampList.GetInt(JsonKey.stamp_x), getStampList.GetInt(JsonKey.stamp_y), 0));
                        var stampImage = getStampList.GetString(JsonKey.icon_image_file_name).Contains(".png")
                            ? getStampList.GetString(JsonKey.icon_image_file_name)
                            : getStampList.GetString(JsonKey.icon_image_file_name) + ".png";
                        tempStampList
                            .Add(new DlTexture(stampImage));
                    }
                    dto.StampPositionList = tempStampPositionList;
                    dto.StampBoardStampList = tempStampList;
                    return dto;
                }
                case (int)PopupType.ComebackBonus:
                {   // カムバックボーナス
                    // Only the two image file names are read for the comeback popup.
                    var dto = new ComebackAnimationBuildHelper();
                    dto.BalloonThumbFileName = popupItem.GetJsonDic(key).GetString(JsonKey.balloon_thumb_file_name);
                    dto.BgImageFileName = popupItem.GetJsonDic(key).GetString(JsonKey.bg_image_file_name);
                    return dto;
                }
                // Any type id without a case here, for example 10, 12, 14 or 15 from PopupType,
                // ends with null.
                default:
                    return null;
            }
        }

        // Reached only when popupItem has no keys at all.
        return null;
    }
}
#pragma warning restore ns_d0001
