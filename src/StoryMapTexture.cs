using LANNEZO.Core;

/// <summary>
/// ストーリーマップ画像定義。
/// </summary>
public class StoryMapTexture
{
    /// <summary>
    /// ポピュラーログインボーナス画像
    /// </summary>
    public static readonly IVFTexture PopularBackgound = new DlTexture("bg_storymap_appli.png");

    /// <summary>
    /// ポピュラーインストールボタン
    /// </summary>
    public static readonly IVFTexture PopularInstallButton = new VFTexture("button_promotion_install.png", ResourceDirectory.StoryMapTexture, null);

    /// <summary>
    /// ポピュラー開くボタン
    /// </summary>
    public static readonly IVFTexture PopularOpenButton = new VFTexture("button_storymap_appli_open.png", ResourceDirectory.StoryMapTexture, null);

    /// <summary>
    /// アルバム詳細背景
    /// </summary>
    public static readonly IVFTexture AlbumDetailBackground = new DlTexture("bg_album_detail.png");

    /// <summary>
    /// 壁紙保存ボタン
    /// </summary>
    public static readonly IVFTexture AlbumSaveIllustButton = new VFTexture("button_album_save_image.png", ResourceDirectory.StoryMapTexture, null);

}
