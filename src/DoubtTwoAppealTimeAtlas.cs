/*
 * Declares the atlas that appeal-time images are loaded from, giving its name and local directory,
 * and exposes several named sprites. Each sprite goes through the nested Sprite class, which binds
 * it to the shared ResourceAtlas.
 */
using LANNEZO.Core;

/// <summary>
/// アピールタイムで使う画像と画像を持ったアトラス
/// </summary>
public class DoubtTwoAppealTimeAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Returned by Name, so the atlas is looked up by this fixed string.
    /// </summary>
    private const string AtlasName = "AppealTimeAtlas";

    /// <summary>
    /// アトラス名
    /// </summary>
    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }

    /// <summary>
    /// アトラスのローカルディレクトリ
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.AppealTimeAtlas;
        }
    }

    /// <summary>
    /// リソースアトラス（なぞ回答の選択する用の設定部分）
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new AppealTimeAtlas();
    /// <summary>
    /// 結果表示のフィーバータイム
    /// </summary>
    public static readonly IVFSprite AppealTimeResultFever
    = new Sprite("object_appealtime_result_get_motedo_fever");
    /// <summary>
    /// ポップアップのスタミナ回復アイテムを使用からのアピールタイムの挑戦回数増加
    /// </summary>
    public static readonly IVFSprite StaminaRecoverButton = new Sprite("button_popup_stamina_recover");
    /// <summary>
    /// ポップアップの課金からのアピールタイムの挑戦回数増加
    /// </summary>
    public static readonly IVFSprite GoCoinShopButton = new Sprite("button_go_coinshop");
    /// <summary>
    /// ポップアップのアイテム獲得と課金を促すポップアップ見出し（「バッグの中に、研ぎ方キットがありません！」　元はfont_popup_bag_pick_kitkit）
    /// </summary>
    public static readonly IVFSprite ObjectPopupCharmBishopRight = new Sprite("object_popup_charm_bishop_right");

    /// <summary>
    /// Lets every sprite field name only its image, with the atlas supplied in one place.
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Static fields are set up in the order they are written, and ResourceAtlas comes before
        /// the sprites, so it is already assigned when these constructors run.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }
}
