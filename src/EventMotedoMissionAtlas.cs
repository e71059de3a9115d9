using LANNEZO.Core;

/// <summary>
/// モテ度ミッションアトラス.
/// </summary>
public class EventMotedoMissionAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// アトラス名.
    /// </summary>
    private const string AtlasName = "EventMotedoMissionAtlas";

    /// <summary>
    /// 自アトラスを管理.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new EventMotedoMissionAtlas();

    /// <summary>
    /// モテ度ミッションクリアポップアップ背景.
    /// </summary>
    public static readonly IVFSprite BgClear = new Sprite("bg_event_motedomission_clear");

    /// <summary>
    /// モテ度ミッション挑戦ポップアップ背景.
    /// </summary>
    public static readonly IVFSprite BgUnClear = new Sprite("bg_event_motedomission_notclear");

    /// <summary>
    /// OKボタンの画像.
    /// </summary>
    public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_event_motedomission");

    /// <summary>
    /// アトラス名.
    /// </summary>
    protected override string Name
    {
        get { return AtlasName; }
    }

    /// <summary>
    /// ローカルディレクトリ.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.EventMotedoMissionAtlas; }
    }

    /// <summary>
    /// イベント中、モテ度ミッション用画像.
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Every sprite is bound to ResourceAtlas. That field is declared above the sprite fields,
        /// so it is already set when they are built. Keep it above them.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }
}
