/*
 * Holds downloadable textures for the status popup as static read-only fields, each built from one
 * image file name.
 */
using LANNEZO.Core;

/// <summary>
///    ステータスポップアップテクスチャ
/// </summary>
public static class DoubtThreeStatusPopupTexture
{
    public static readonly IVFTexture BgPopUpStatus = new DlTexture("d3_bg_status_popup_status.png");
    public static readonly IVFTexture DamemberEndOff = new DlTexture("object_status_popup_doubt_part_damember_off.png");
    public static readonly IVFTexture DamemberEndOn = new DlTexture("object_status_popup_doubt_part_damember_on.png");
}
