/*
 * Holds the status popup's texture handles. BgPopUp is created as a DlTexture. Every other field
 * goes through CreateTexture, which resolves its name in ResourceDirectory.StatusPopupTexture.
 */
using LANNEZO.Core;

/// <summary>
/// ＳｔａｔｕｓＰｏｐｕｐ　Ｔｅｘｔｕｒｅ
/// </summary>
public static class StatusPopupTexture
{
    public static readonly IVFTexture BgPopUp = new DlTexture("bg_status_popup.png");
    public static readonly IVFTexture LovePartSecretCover = CreateTexture("object_status_popup_love_part_cover_secret");
    public static readonly IVFTexture DoubtPartSubject = CreateTexture("object_status_popup_doubt_part_subject.png");
    public static readonly IVFTexture DoubtTwoSubject = CreateTexture("d2_object_status_popup_doubt_part_subject.png");
    public static readonly IVFTexture DoubtThreeSubject = CreateTexture("d3_object_status_popup_doubt_part_subject.png");
    public static readonly IVFTexture TabDoubtOff = CreateTexture("button_status_popup_tab_doubt_off.png");
    public static readonly IVFTexture TabDoubtOn = CreateTexture("button_status_popup_tab_doubt_on.png");
    public static readonly IVFTexture TabLoveOff = CreateTexture("button_status_popup_tab_love_off.png");
    public static readonly IVFTexture TabLoveOn = CreateTexture("button_status_popup_tab_love_on.png");

    /// <summary>
    /// Keeps the shared directory in one place, so each texture field below gives only its file
    /// name.
    /// </summary>
    private static IVFTexture CreateTexture(string name)
    {
        return new VFTexture(name, ResourceDirectory.StatusPopupTexture);
    }
}
