/*
 * Declares one atlas instance and a fixed set of sprites looked up from it by name. The overrides
 * supply the atlas name and directory.
 */
using LANNEZO.Core;

/// <summary>
/// イベントエンド選択アトラス
/// </summary>
public class EventEndSelectAtlas : AbstractVFResourceAtlas{

    /// <summary>
    /// アトラス名
    /// </summary>
    private const string AtlasName = "EventEndSelectAtlas";

    /// <summary>
    /// The private constructor keeps ResourceAtlas as the only instance.
    /// </summary>
    private EventEndSelectAtlas() { }

    /// <summary>
    /// リソースアトラス
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventEndSelectAtlas();

    public static readonly IVFSprite EventMotedoCoinPurchaseButton = ResourceAtlas.GetSprite("button_event_endselect_coin");

    public static readonly IVFSprite ProceedButton = ResourceAtlas.GetSprite("button_event_endselect_go_end");

    public static readonly IVFSprite BonusBalloon = ResourceAtlas.GetSprite("icon_event_endselect_balloon");

    public static readonly IVFSprite GoodOffTab = ResourceAtlas.GetSprite("tab_event_endselect_good_off");
    public static readonly IVFSprite GoodOnTab = ResourceAtlas.GetSprite("tab_event_endselect_good_on");

    public static readonly IVFSprite HappyOffTab = ResourceAtlas.GetSprite("tab_event_endselect_happy_off");
    public static readonly IVFSprite HappyOnTab = ResourceAtlas.GetSprite("tab_event_endselect_happy_on");

    /// <summary>
    /// アトラス名
    /// </summary>
    protected override string Name
    {
        get { return AtlasName; }
    }

    /// <summary>
    /// ディレクトリ
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        // The directory the atlas resources are loaded from.
        get { return ResourceDirectory.EventEndSelectAtlas; }
    }

    /// <summary>
    /// スプライト
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Binds a sprite name to the shared atlas instance of this class.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

}
