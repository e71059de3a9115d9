/*
 * Declares one shared sprite atlas instance and looks up its named sprites into static fields when
 * the class loads. The Name and LocalDir overrides tell the base class which atlas to use and
 * which local directory to load it from.
 */
using LANNEZO.Core;

/// <summary>
/// おとこファイル絵柄集画像
/// </summary>
public class OtokoZukanAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "OtokoZukanAtlas";

    /// <summary>
    /// The private constructor keeps ResourceAtlas the only instance.
    /// </summary>
    private OtokoZukanAtlas() { }

    /// <summary>
    /// This must stay above the sprite fields. Static initializers run in textual order, so moving
    /// it below would make GetSprite run on a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new OtokoZukanAtlas();

    public static readonly IVFSprite FilterAllOnButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_all_on");
    public static readonly IVFSprite FilterAllOffButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_all_off");
    public static readonly IVFSprite FilterGainedOnButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_gained_only_on");
    public static readonly IVFSprite FilterGainedOffButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_gained_only_off");

    public static readonly IVFSprite NewIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_new");
    public static readonly IVFSprite VoiceIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_voice");
    public static readonly IVFSprite StoryIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_story");

    public static readonly IVFSprite PullDownButton = ResourceAtlas.GetSprite("button_event_otokozukan_pulldown_base_slice");
    public static readonly IVFSprite PullDownBackground = ResourceAtlas.GetSprite("object_event_otokozukan_pulldown_base_slice");
    public static readonly IVFSprite PullDownHighlight = ResourceAtlas.GetSprite("object_event_otokozukan_pulldown_highlight_slice");

    public static readonly IVFSprite OtokoZukanExplanationButton = ResourceAtlas.GetSprite("button_event_otokozukan_whats_otokozukan");

    /// <summary>
    /// Binds a VFSprite to this atlas, so only the sprite name is needed.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.OtokoZukanAtlas; } }
}
