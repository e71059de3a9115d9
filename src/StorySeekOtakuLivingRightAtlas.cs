/*
 * Holds the sprites of a story search scene as static fields, built once on first use of the
 * class: a background with Desk, Door and IdlePoster.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuLivingRightAtlas
/// </summary>
public class StorySeekOtakuLivingRightAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Must precede the sprite fields, which read it while their own initializers run.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuLivingRightAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_living_r");
    // Desk
    public static readonly IVFSprite Desk = new Sprite("desk");
    // Door
    public static readonly IVFSprite Door = new Sprite("door");
    // IdlePoster
    public static readonly IVFSprite IdlePoster = new Sprite("idle_poster");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuLivingRightAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
