using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// マイページ情報
/// </summary>
public class MyPageDto
{
    /// <summary>
    /// Filled from the server response like the other FromWeb flags; false until assigned.
    /// </summary>
    public bool SaveSlotFlagFromWeb
    {
        get;
        set;
    }

    /// <summary>
    /// MyPageNoticeBarDtoリスト
    /// </summary>
    public List<MyPageNoticeBarDto> NoticeBarDtoList
    {
        get;
        set;
    }

    /// <summary>
    /// MyPageFlickBannerDtoリスト
    /// </summary>
    public List<MyPageFlickBannerDto> FlickBannerDtoList
    {
        get;
        set;
    }

    /// <summary>
    /// MyPageBadgeDtoリスト
    /// </summary>
    public List<MyPageBadgeDto> BadgeDtoList
    {
        // The lists are auto-properties and stay null until assigned, so readers must allow a
        // missing list as well as an empty one.
        get;
        set;
    }

    /// <summary>
    /// アピールタイムを開放するか
    /// </summary>
    public bool AppealTimeReleaseFlagFromWeb
    {
        get;
        set;
    }

    /// <summary>
    /// ストーリーマップにバッジを表示するか
    /// </summary>
    public bool StoryMapBadgeDisplayFlagFromWeb
    {
        get;
        set;
    }

    /// <summary>
    /// 転校通知機能を開放するか
    /// </summary>
    public bool TransferPromotionFlagFromWeb
    {
        get;
        set;
    }
    
    /// <summary>
    /// IMyPagePopupのリスト
    /// </summary>
    public IList<IMyPagePopup> MyPagePopupList
    {
        // Declared as IList, so any list implementation can be assigned.
        get;
        set;
    }

    /// <summary>
    /// 「イベント開催終了まであと●日」のバルーンテキスト
    /// </summary>
    public string EventTermNoticeBalloonText
    {
        get;
        set;
    }

    /// <summary>
    /// 「イベント開催終了まであと●日」のバルーン画像
    /// </summary>
    public IVFTexture EventTermNoticeBalloonImageFile
    {
        // Null until assigned, as with the other reference-typed properties here.
        get;
        set;
    }

    /// <summary>
    /// バナーをタップした際に表示するWebViewのURL
    /// </summary>
    public string WebViewUrl
    {
        get;
        set;
    }

    /// <summary>
    /// ダウンロード完了を保証する画像リスト
    /// </summary>
    public List<IVFTexture> DownloadImageList
    {
        get;
        set;
    }

    /// <summary>
    /// WebAPIから取得したキャラファイル名
    /// </summary>
    public string CharaFileName
    {
        get;
        set;
    }

    /// <summary>
    /// ミッション達成お知らせが存在するか
    /// </summary>
    public bool IsMissionClearNotice
    {
        get;
        set;
    }
}
