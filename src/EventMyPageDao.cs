/*
 * Assembles the event my-page screen data from one response into an EventMyPageDto. GetResult
 * fills the notice bar and flick banner lists in SortedKeys order. It records the entry-fever flag
 * in the appeal-time session and, when the flag is set, adds an entry popup built from the
 * top-level response. It then collects thumbnails of characters whose get_flag is true but whose
 * file is not yet in the persistent directory. IsShowIndicator returns true and IsHideIndicator
 * returns false, whereas the ranking calls in this set return true for both.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using System.IO;
using System;

/// <summary>
/// 探菌イベントのマイページＡＰＩ。
/// </summary>
public class EventMyPageDao : AbstractVFHttpConnectDicDao<EventMyPageDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventMyPageDao(Action<EventMyPageDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventMypage; }
    }

    /// <summary>
    /// インジケータ表示の可否。
    /// </summary>
    protected override Boolean IsShowIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// インジケータ非表示の可否。
    /// </summary>
    protected override Boolean IsHideIndicator
    {
        get { return false; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override EventMyPageDto GetResult(VFJsonDictionary result)
    {
        var _returnDto = new EventMyPageDto();
        // The popup list is created empty up front, so callers get an empty list rather than null
        // when no popup applies.
        _returnDto.MyPagePopupList = new List<IMyPagePopup>();

        _returnDto.IsAppealTimeRelease = result.GetBool(JsonKey.appeal_time_release_flag, false);

        // お知らせバー情報
        var __noticeBarDto = new List<MyPageNoticeBarDto>();
        VFJsonDictionary noticeBarInfo = result.GetJsonDic(JsonKey.notification);
        // Entries are visited in SortedKeys order, and every one goes to CreateMyPageNoticeBarDto;
        // unlike the loops in the other calls, none is skipped for not being a dictionary.
        foreach (var key in noticeBarInfo.SortedKeys)
        {
            __noticeBarDto.Add(this.CreateMyPageNoticeBarDto(noticeBarInfo.GetJsonDic(key)));
        }
        _returnDto.NoticeBarDtoList = __noticeBarDto;

        // フリックバナー情報
        var __flickBannerDto = new List<MyPageFlickBannerDto>();
        VFJsonDictionary flickBannerInfo = result.GetJsonDic(JsonKey.flick_banner);
        foreach (var key in flickBannerInfo.SortedKeys)
        {
            __flickBannerDto.Add(this.CreateMyPageFlickBannerDto(flickBannerInfo.GetJsonDic(key)));
        }
        _returnDto.FlickBannerDtoList = __flickBannerDto;

        // ポップアップ判定
        // イベント入場
        var __eventEntryPopupFlag = result.GetBool(JsonKey.entry_fever_flag, false);
        // The flag is written to the session before the popup check, so a false response clears an
        // earlier true.
        SessionManager.EventAppealTime.EventEntryFeverStartFlag = __eventEntryPopupFlag;
        if (__eventEntryPopupFlag)
        {
            // The whole top-level response is passed in because the popup fields sit beside
            // entry_fever_flag, not in a nested dictionary.
            var entryPopup = this.CreateMyPagePopupEntry(result);
            _returnDto.MyPagePopupList.Add(entryPopup);
        }

        // キャラ図鑑画像情報
        var __charaGetList = new List<IVFTexture>();
        VFJsonArray charaInfolist = result.GetJsonArray(JsonKey.get_chara_file_list);
        for (int i = 0; i < charaInfolist.Count; i++)
        {
            var charaInfo = charaInfolist.GetJsonDic(i);
            // Only characters marked as obtained are considered; the others are ignored even if
            // their images are missing.
            if (charaInfo.GetBool(JsonKey.get_flag, false))
            {
                // キャラ画像を取得する
                var __ImgFilePath = Path.Combine(VFDownloadDirectory.Persistent.Path, charaInfo.GetString(JsonKey.thumbnail_image_file_name, String.Empty));
                // Each character carries its own server path, so a separate VFServerDirectory is
                // built per entry.
                var __ImgServerDir = new VFServerDirectory(charaInfo.GetString(JsonKey.download_path, String.Empty));
                if (!File.Exists(__ImgFilePath))
                {
                    __charaGetList.Add(new VFTexture(charaInfo.GetString(JsonKey.thumbnail_image_file_name, String.Empty), VFDownloadDirectory.Persistent, __ImgServerDir));
                }
            }
        }
        _returnDto.CharaFileImageList = __charaGetList;

        return _returnDto;
    }

    //----------------------------------------------------
    // 内部メソッド
    //----------------------------------------------------
    /// <summary>
    /// マイページ情報（お知らせバー）
    /// </summary>
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        var _dtoNoticeBar = new MyPageNoticeBarDto
        {
            NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message, String.Empty),
        };
        return _dtoNoticeBar;
    }

    /// <summary>
    /// マイページ情報（フリックバナー）
    /// </summary>
    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo)
    {
        var _dtoFlickBanner = new MyPageFlickBannerDto
        {
            FileName = singleFlickBannerInfo.GetString(JsonKey.file_name, String.Empty),
            TransitToward = singleFlickBannerInfo.GetString(JsonKey.link, String.Empty),
            TransitType = (TransitType)singleFlickBannerInfo.GetInt(JsonKey.link_type, 0)
        };
        return _dtoFlickBanner;
    }

    /// <summary>
    /// マイページ情報（ポップアップ）
    /// </summary>
    private IMyPagePopup CreateMyPagePopupEntry(VFJsonDictionary popupInfo)
    {
        var _dtoPopup = new EventEntryFeverPopup
        {
            EntryFeverMotedoGetRate = popupInfo.GetString(JsonKey.entry_fever_motedo_get_rate, String.Empty),
            EntryFeverTermLimitDate = popupInfo.GetString(JsonKey.entry_fever_term_limit_date, String.Empty),
            EntryFeverTermText = popupInfo.GetString(JsonKey.entry_fever_term_text, String.Empty),
            EntryFeverPopupImage = popupInfo.GetString(JsonKey.entry_fever_popup_image, String.Empty)
        };
        return _dtoPopup;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        notification = 0,                          //お知らせバー
        message,                                   //メッセージ
        flick_banner,                              //フリックバナー
        file_name,                                 //ファイル名
        link,                                      //遷移先
        link_type,                                 //遷移先タイプ
        appeal_time_release_flag,                  //アピールタイム解放判定

        entry_fever_flag,                          //入場演出フラグ判定
        entry_fever_motedo_get_rate,               //入場演出モテ男獲得倍率
        entry_fever_term_limit_date,               //入場演出期間期限日
        entry_fever_term_text,                     //入場演出期日詳細
        entry_fever_popup_image,                   //入場演出ポップアップ画像

        get_chara_file_list,                       //キャラ図鑑画像情報
        thumbnail_image_file_name,                 //キャラクター図鑑サムネイル画像ファイル名
        download_path,                             //キャラ画像パス
        get_flag,                                  //取得フラグ
    }
}
