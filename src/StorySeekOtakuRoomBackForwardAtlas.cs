/*
 * Lists the sprites of a story search scene as static fields: a floor background, CuffsButton and
 * Slippers. Each is tied to this atlas's single instance.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuRoomBackForwardAtlas
/// </summary>
public class StorySeekOtakuRoomBackForwardAtlas : AbstractVFResourceAtlas
{
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuRoomBackForwardAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_floor");
    // CuffsButton
    public static readonly IVFSprite CuffsButton = new Sprite("button");
    // Slippers
    public static readonly IVFSprite Slippers = new Sprite("slippers");

    class Sprite : VFSprite
    {
        /// <summary>
        /// The entry "button" also appears in StorySeekOtakuRoomBackAtlas; each of the two fields
        /// is bound to its own atlas instance.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuRoomBackForwardAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
