/*
 * Holds the event my-page data the scene's loader fills: notice and flick-banner entries, display
 * flags, queued popups and story images to download.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventMyPageDto
{
    public List<MyPageNoticeBarDto> NoticeBarDtoList { get; set; }
    public List<MyPageFlickBannerDto> FlickBannerDtoList { get; set; }
    public bool IsAppealTimeRelease { get; set; }
    public bool IsRankingBadgeDisplay { get; set; }
    public IList<IMyPagePopup> MyPagePopupList { get; set; }
    //フィーバー参加フラグ
    public bool IsEntryFever { get; set; }
    //ストーリー画像
    public List<IVFTexture> CharaFileImageList{ get; set; }
}
