/*
 * Holds the textures for the help and settings screen and its popups as static readonly fields,
 * created once when the class is first used. BgHelp is a DlTexture built from a file name that
 * includes its extension. The popup backgrounds are VFTexture entries, named without an extension,
 * under the HelpAndSettingTexture resource directory. The transfer popups use four separate
 * backgrounds, one for each state of app and Google account linking.
 */
using LANNEZO.Core;

public static class HelpAndSettingTexture {

    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFTexture BgHelp = new DlTexture ("bg_help.png");

    /// <summary>
    /// [ポップアップ]背景・新規名前登録
    /// </summary>
    public static readonly IVFTexture BgNameRegister = new VFTexture ("bg_help_popup_nameregister", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・名前変更
    /// </summary>
    public static readonly IVFTexture BgNameEdit = new VFTexture ("bg_help_popup_nameedit", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・BGM・SE設定
    /// </summary>
    public static readonly IVFTexture BgBgms = new VFTexture ("bg_help_popup_bgmse", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・引き継ぎポップアップ
    /// </summary>
    public static readonly IVFTexture BgTrasferPopup = new VFTexture ("bg_help_transfer", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・アプリ連携登録できていない時
    /// </summary>
    public static readonly IVFTexture BgTrasferRegisterApp = new VFTexture ("bg_help_transfer_register_app", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・Google連携登録できていない時
    /// </summary>
    public static readonly IVFTexture BgTrasferRegisterGgl = new VFTexture ("bg_help_transfer_register_ggl", ResourceDirectory.HelpAndSettingTexture);

    /// <summary>
    /// [ポップアップ]背景・連携してるけど未登録だった時
    /// </summary>
    public static readonly IVFTexture BgTrasferReinstall = new VFTexture ("bg_help_transfer_reinstall", ResourceDirectory.HelpAndSettingTexture);
}
