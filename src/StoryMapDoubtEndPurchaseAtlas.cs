using LANNEZO.Core;

/// <summary>
/// 「沼る」結末一覧のアトラス
/// </summary>
public static class StoryMapDoubtEndPurchaseAtlas
{
    /// <summary>
    /// 画像リソースアトラス
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new VFAtlas("EndPurchaseAtlas", ResourceDirectory.EndPurchaseAtlas);

    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFSprite Background = ResourceAtlas.GetSprite("bg_storymap_endpurchase_base_slice");

    /// <summary>
    /// 「沼ってDXを買って全部見る！」ボタン
    /// </summary>
    public static readonly IVFSprite ButtonEndSetLink = ResourceAtlas.GetSprite("button_storymap_endpurchase_link_endset");

    /// <summary>
    /// TRUE
    /// </summary>
    public static readonly IVFSprite ButtonTrueEnd = ResourceAtlas.GetSprite("button_storymap_endpurchase_base_true");

    /// <summary>
    /// SECRET
    /// </summary>
    public static readonly IVFSprite ButtonSecretEnd = ResourceAtlas.GetSprite("button_storymap_endpurchase_base_secret");

    /// <summary>
    /// LOVE
    /// </summary>
    public static readonly IVFSprite ButtonLoveEnd = ResourceAtlas.GetSprite("button_storymap_endpurchase_base_love");

    /// <summary>
    /// DAMEO
    /// </summary>
    public static readonly IVFSprite ButtonDameoEnd = ResourceAtlas.GetSprite("button_storymap_endpurchase_base_dameo");

    /// <summary>
    /// エンドセット領域
    /// </summary>
    public static readonly IVFSprite BgEndSet = ResourceAtlas.GetSprite("object_storymap_endpurchase_endset");

    /// <summary>
    /// 「沼って全部見る！」ボタン
    /// </summary>
    public static readonly IVFSprite ButtonEndSet = ResourceAtlas.GetSprite("button_storymap_endpurchase_base_endset");

    /// <summary>
    /// BAD
    /// </summary>
    public static readonly IVFSprite BgBadEnd = ResourceAtlas.GetSprite("object_storymap_endpurchase_bad");

    /// <summary>
    /// メリーバッドエンド
    /// </summary>
    public static readonly IVFSprite ButtonBadEnd = ResourceAtlas.GetSprite("button_storymap_endpurchase_play_bad");
}
