/*
 * Defines the story map sprite atlas and exposes each of its sprites as a static field. Every
 * sprite is created through the nested Sprite class, which ties it to one shared atlas instance by
 * name.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーマップのAtlas定義。
/// </summary>
public class StoryMapAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Atlas path returned by the Name override. Every sprite field below is looked up inside this
    /// atlas.
    /// </summary>
    private const string AtlasName = "StoryMap/StoryMapAtlas";

    /// <summary>
    /// The one atlas instance that every Sprite is handed. It must stay declared above the sprite
    /// fields: static initializers run in textual order, so moving it lower would give the sprites
    /// a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StoryMapAtlas();

    /// <summary>
    /// バナー背景
    /// </summary>
    public static readonly IVFSprite TabBackground = new Sprite("bg_storymap_banner_back");

    /// <summary>
    /// タブボタン(本心パート通常状態)
    /// </summary>
    public static readonly IVFSprite TabDoubtOff = new Sprite("button_storymap_tab_doubt_off");

    /// <summary>
    /// タブボタン(本心パートアクティブ状態)
    /// </summary>
    public static readonly IVFSprite TabDoubtOn = new Sprite("button_storymap_tab_doubt_on");

    /// <summary>
    /// タブボタン(恋パート通常状態)
    /// </summary> 
    public static readonly IVFSprite TabLoveOff = new Sprite("button_storymap_tab_love_off");

    /// <summary>
    /// タブボタン(恋パートアクティブ状態)
    /// </summary>
    public static readonly IVFSprite TabLoveOn = new Sprite("button_storymap_tab_love_on");

    /// <summary>
    /// タブボタン(イベント通常状態)
    /// </summary>
    public static readonly IVFSprite TabEventOff = new Sprite("button_storymap_tab_event_off");

    /// <summary>
    /// タブボタン(イベントアクティブ状態)
    /// </summary>
    public static readonly IVFSprite TabEventOn = new Sprite("button_storymap_tab_event_on");

    /// <summary>
    /// タブボタン(シーケル通常状態)
    /// </summary>
    public static readonly IVFSprite TabSequelOff = new Sprite("button_storymap_tab_sequel_off");

    /// <summary>
    /// タブボタン(シーケルアクティブ状態)
    /// </summary>
    public static readonly IVFSprite TabSequelOn = new Sprite("button_storymap_tab_sequel_on");

    /// <summary>
    /// 恋パートのボタン
    /// </summary>
    public static readonly IVFSprite WhatsLovePartButton = new Sprite("button_storymap_whats_lovepart");

    /// <summary>
    /// NewアイコンのSprite
    /// </summary>
    public static readonly IVFSprite NewIcon = new Sprite("icon_storymap_new");

    /// <summary>
    /// 戻る
    /// </summary>
    public static readonly IVFSprite BackButton = new Sprite("button_storymap_back");

    /// <summary>
    /// 彼女の本心ボタン
    /// </summary>
    public static readonly IVFSprite HisTrueFaceButton = new Sprite("button_storymap_his_true_face");

    /// <summary>
    /// エピソード画面へボタン
    /// </summary>
    public static readonly IVFSprite GoChapterButton = new Sprite("button_storymap_go_chapter");

    /// <summary>
    /// アルバムへボタン
    /// </summary>
    public static readonly IVFSprite GoAlbumButton = new Sprite("button_storymap_go_album");

    /// <summary>
    /// 思いでへボタン
    /// </summary>
    public static readonly IVFSprite GoSummaryButton = new Sprite("button_storymap_go_summary");

    /// <summary>
    /// エピソードベロ
    /// </summary>
    public static readonly IVFSprite EpisodeScrollBackground = new Sprite("object_storymap_horizontal_scroll_belt");

    /// <summary>
    /// エピソード選択カーソル
    /// </summary>
    public static readonly IVFSprite EpisodeScrollCenterItemCursor = new Sprite("object_storymap_scroll_item_frame");

    /// <summary>
    /// アルバム背景
    /// </summary>
    public static readonly IVFSprite AlbumBackground = new Sprite("bg_storymap_album");

    /// <summary>
    /// キャラ詳細ボタン背景
    /// </summary>
    public static readonly IVFSprite CharDetailBackground = new Sprite("bg_storymap_chara_detail_popup");

    /// <summary>
    /// リソースアトラス名
    /// </summary>
    protected override string Name
    {
        get
        {
            // The base class gets the atlas path only through this override, so changing AtlasName
            // changes where every sprite in this class is resolved.
            return AtlasName;
        }
    }

    /// <summary>
    /// Binds a sprite name to ResourceAtlas, so a field declaration only needs the sprite name. All
    /// public sprite fields go through this one constructor.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
