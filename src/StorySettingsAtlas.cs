using LANNEZO.Core;

/// <summary>
/// Sprites for the story menu, settings and log screens. All resolve through the one shared atlas
/// instance.
/// </summary>
public class StorySettingsAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// アトラス名
    /// </summary>
    private const string AtlasName = "StorySettingsAtlas";

    /// <summary>
    /// アトラス
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new StorySettingsAtlas();

    /// <summary>
    /// メニューバック画像
    /// </summary>
    public static readonly IVFSprite MenuBackground = new Sprite("bg_story_option_tile");

    /// <summary>
    /// 設定ボタン
    /// </summary>
    public static readonly IVFSprite SettingsButton = new Sprite("button_story_option_detail");

    /// <summary>
    /// 早送りボタン
    /// </summary>
    public static readonly IVFSprite FastForwardButton = new Sprite("button_story_setting_fastforward");

    /// <summary>
    /// 自動送りボタン
    /// </summary>
    public static readonly IVFSprite AutoForwardButton = new Sprite("button_story_option_auto");

    /// <summary>
    /// 履歴ボタン
    /// </summary>
    public static readonly IVFSprite HistoryButton = new Sprite("button_story_option_log");

    /// <summary>
    /// 閉じる
    /// </summary>
    public static readonly IVFSprite MenuCloseButton = new Sprite("button_story_option_close");

    /// <summary>
    /// 詳細背景
    /// </summary>
    public static readonly IVFSprite DetailBackground = new Sprite("bg_story_setting");

    /// <summary>
    /// 有効な機能のONボタン
    /// </summary>
    public static readonly IVFSprite ValidOnButton = new Sprite("button_story_setting_valid_on");

    /// <summary>
    /// 有効な機能のOFFボタン
    /// </summary>
    public static readonly IVFSprite InvalidOnButton = new Sprite("button_story_setting_valid_off");

    /// <summary>
    /// 無効な機能のONボタン
    /// </summary>
    public static readonly IVFSprite ValidOffButton = new Sprite("button_story_setting_invalid_on");

    /// <summary>
    /// 無効な機能のOFFボタン
    /// </summary>
    public static readonly IVFSprite InvalidOffButton = new Sprite("button_story_setting_invalid_off");

    /// <summary>
    /// 履歴背景画像
    /// </summary>
    public static readonly IVFSprite HistoryBackground = new Sprite("bg_story_log");

    /// <summary>
    /// ＜ボタン
    /// </summary>
    public static readonly IVFSprite LeftArrowButton = new Sprite("button_story_log_left");

    /// <summary>
    /// ＞ボタン
    /// </summary>
    public static readonly IVFSprite RightArrowButton = new Sprite("button_story_log_right");

    /// <summary>
    /// ⟲ボタン
    /// </summary>
    public static readonly IVFSprite HistoryRestartButton = new Sprite("button_story_log_restart");

    /// <summary>
    /// 自動送り 低速画像
    /// </summary>
    public static readonly IVFSprite AutoForwardSlowIcon = new Sprite("object_story_auto_01");

    /// <summary>
    /// 自動送り 中速画像
    /// </summary>
    public static readonly IVFSprite AutoForwardNormalIcon = new Sprite("object_story_auto_02");

    /// <summary>
    /// 自動送り 高速画像
    /// </summary>
    public static readonly IVFSprite AutoForwardFastIcon = new Sprite("object_story_auto_03");

    /// <summary>
    /// 早送り画像
    /// </summary>
    public static readonly IVFSprite FastForwardIcon = new Sprite("object_story_fastforward");

    /// <summary>
    /// The name and directory together tell the base atlas which resource to load.
    /// </summary>
    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.StorySettingsAtlas;
        }
    }

    /// <summary>
    /// Binds every sprite to ResourceAtlas. Static fields initialize in textual order, so
    /// ResourceAtlas must stay declared above the sprite fields. Moved below them, every sprite
    /// would be built with a null atlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
