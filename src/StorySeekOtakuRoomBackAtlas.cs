/*
 * Declares a story search scene's background and its Door, Floor and CuffsButton sprites as static
 * fields. All are bound to one shared instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuRoomBackAtlas
/// </summary>
public class StorySeekOtakuRoomBackAtlas : AbstractVFResourceAtlas
{
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuRoomBackAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_3");
    // Door
    public static readonly IVFSprite Door = new Sprite("door");
    // Floor
    public static readonly IVFSprite Floor = new Sprite("floor");
    // CuffsButton
    public static readonly IVFSprite CuffsButton = new Sprite("button");

    /// <summary>
    /// This type is private, so no other code can add sprites to this atlas.
    /// </summary>
    class Sprite : VFSprite
    {
        /// <summary>
        /// Field and entry names can differ: CuffsButton is built from "button".
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuRoomBackAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
