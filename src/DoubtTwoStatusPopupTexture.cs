/*
 * Declares the images used by the doubt-two status popup as shared static readonly IVFTexture
 * instances, each a DlTexture made from one file name. The season selection panel reads its
 * background, season button, play button and thumbnail entries from here. It swaps between them by
 * assigning their GetTexture results when a button is clicked. Because each file has a single
 * shared instance, every caller gets the same texture object for that file.
 */
using LANNEZO.Core;

public static class DoubtTwoStatusPopupTexture {

    /// <summary>
    /// Background of the status page; the select-play-doubt background on the next entry is the one
    /// the season selection panel draws under its buttons.
    /// </summary>
    public static readonly IVFTexture BgPopUpStatus = new DlTexture("d2_bg_status_popup_status.png");

    public static readonly IVFTexture BgPopUpSelectPlayDoubt = new DlTexture("d2_bg_status_popup_select_play_doubt.png");

    /// <summary>
    /// Tab images come in off and on pairs for a two-tab and a three-tab layout, and the three-tab
    /// layout adds a love tab.
    /// </summary>
    public static readonly IVFTexture Tab2DoubtOff = new DlTexture("d2_button_status_popup_2tab_doubt_off.png");
    public static readonly IVFTexture Tab2DoubtOn = new DlTexture("d2_button_status_popup_2tab_doubt_on.png");
    public static readonly IVFTexture Tab3DoubtOff = new DlTexture("d2_button_status_popup_3tab_doubt_off.png");
    public static readonly IVFTexture Tab3DoubtOn = new DlTexture("d2_button_status_popup_3tab_doubt_on.png");
    public static readonly IVFTexture Tab3LoveOff = new DlTexture("d2_button_status_popup_3tab_love_off.png");
    public static readonly IVFTexture Tab3LoveOn = new DlTexture("d2_button_status_popup_3tab_love_on.png");

    /// <summary>
    /// Tabs for the season selection view, again paired off and on for both layouts.
    /// </summary>
    public static readonly IVFTexture Tab2PlayDoubtSelectOff = new DlTexture("d2_button_status_popup_2tab_select_doubt_off.png");
    public static readonly IVFTexture Tab2PlayDoubtSelectOn = new DlTexture("d2_button_status_popup_2tab_select_doubt_on.png");
    public static readonly IVFTexture Tab3PlayDoubtSelectOff = new DlTexture("d2_button_status_popup_3tab_select_doubt_off.png");
    public static readonly IVFTexture Tab3PlayDoubtSelectOn = new DlTexture("d2_button_status_popup_3tab_select_doubt_on.png");

    public static readonly IVFTexture DamemberEndOff = new DlTexture("object_status_popup_doubt_part_damember_off.png");
    public static readonly IVFTexture DamemberEndOn = new DlTexture("object_status_popup_doubt_part_damember_on.png");

    /// <summary>
    /// Season buttons: Pink names use the color_on files and Glay names the color_off files, each
    /// with a select off and on state. The selection panel shows the playing season in Glay and the
    /// other season in Pink.
    /// </summary>
    public static readonly IVFTexture Doubt1ButtonPinkSelectOff = new DlTexture("d2_button_status_popup_select_off_color_on_doubt_1.png");
    public static readonly IVFTexture Doubt1ButtonPinkSelectOn = new DlTexture("d2_button_status_popup_select_on_color_on_doubt_1.png");
    public static readonly IVFTexture Doubt1ButtonGlaySelectOff = new DlTexture("d2_button_status_popup_select_off_color_off_doubt_1.png");
    public static readonly IVFTexture Doubt1ButtonGlaySelectOn = new DlTexture("d2_button_status_popup_select_on_color_off_doubt_1.png");
    public static readonly IVFTexture Doubt2ButtonPinkSelectOff = new DlTexture("d2_button_status_popup_select_off_color_on_doubt_2.png");
    public static readonly IVFTexture Doubt2ButtonPinkSelectOn = new DlTexture("d2_button_status_popup_select_on_color_on_doubt_2.png");
    public static readonly IVFTexture Doubt2ButtonGlaySelectOff = new DlTexture("d2_button_status_popup_select_off_color_off_doubt_2.png");
    public static readonly IVFTexture Doubt2ButtonGlaySelectOn = new DlTexture("d2_button_status_popup_select_on_color_off_doubt_2.png");
    public static readonly IVFTexture Doubt2Button = new DlTexture("d2_button_status_popup_doubt_2.png");

    /// <summary>
    /// Off and on play buttons, drawn at the same spot with only one of them visible.
    /// </summary>
    public static readonly IVFTexture PlayDoubtButtonOff = new DlTexture("d2_button_status_popup_play_doubt_off.png");
    public static readonly IVFTexture PlayDoubtButtonOn = new DlTexture("d2_button_status_popup_play_doubt_on.png");

    /// <summary>
    /// Thumbnails: NowPlay marks the running season, and PlayConfirm is shown after the other
    /// season is picked.
    /// </summary>
    public static readonly IVFTexture Doubt1ThumnailNowPlay = new DlTexture("d2_object_status_popup_thum_now_doubt_1.png");
    public static readonly IVFTexture Doubt1ThumnailPlayConfirm = new DlTexture("d2_object_status_popup_thum_play_doubt_1.png");
    public static readonly IVFTexture Doubt2ThumnailNowPlay = new DlTexture("d2_object_status_popup_thum_now_doubt_2.png");
    public static readonly IVFTexture Doubt2ThumnailPlayConfirm = new DlTexture("d2_object_status_popup_thum_play_doubt_2.png");
    public static readonly IVFTexture PlayDoubtSelectPlate = new DlTexture("d2_object_status_popup_select.png");

    public static readonly IVFTexture NowPlayFrame = new DlTexture("d2_object_status_popup_now_play_frame2.png");
}
