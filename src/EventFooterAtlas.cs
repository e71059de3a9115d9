/*
 * Lists the sprites of the event footer atlas. Each static field is a Sprite bound to the single
 * ResourceAtlas instance, and the atlas supplies its name and local directory through the two
 * overrides.
 */
using LANNEZO.Core;

public class EventFooterAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "EventFooterAtlas";
    /// <summary>
    /// Static fields initialize in textual order, so ResourceAtlas must stay above the sprite
    /// fields. Otherwise each Sprite constructor would receive a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventFooterAtlas();

    public static readonly IVFSprite BgEventFooter = new Sprite("bg_event_footer");
    public static readonly IVFSprite ButtonEventFooterAppealtime = new Sprite("button_event_footer_appealtime");
    public static readonly IVFSprite ButtonEventFooterAppealtimeFever = new Sprite("button_event_footer_appealtime_fever");
    public static readonly IVFSprite ButtonEventFooterMypage = new Sprite("button_event_footer_mypage");
    public static readonly IVFSprite ButtonEventFooterRanking = new Sprite("button_event_footer_ranking");
    public static readonly IVFSprite ButtonEventFooterRankingCs = new Sprite("button_event_footer_ranking_cs");
    public static readonly IVFSprite ButtonEventFooterStorymap = new Sprite("button_event_footer_storymap");
    public static readonly IVFSprite ButtonFooterOtokozukan = new Sprite("button_footer_otokozukan");

    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EventFooterAtlas; } }

    /// <summary>
    /// This nested class fixes the atlas argument, so each footer sprite is declared by name alone.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
