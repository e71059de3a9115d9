/*
 * Declares a story search scene's background with Box, Memo, Vegetables, Sink and Wine as static
 * fields. Each is bound to the one shared instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShigaRoomKitchenAtlas
/// </summary>
public class StorySeekShigaRoomKitchenAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Declared first because static fields initialize top to bottom and the sprites read it.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShigaRoomKitchenAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_shiga_kitchen");
    // Box
    public static readonly IVFSprite Box = new Sprite("box");
    // Memo
    public static readonly IVFSprite Memo = new Sprite("memo");
    // Vegetables
    public static readonly IVFSprite Vegetables = new Sprite("vegetables");
    // Sink
    public static readonly IVFSprite Sink = new Sprite("sink");
    // Wine
    public static readonly IVFSprite Wine = new Sprite("wine");

    /// <summary>
    /// This nested type is private, so only this class makes sprites for this atlas.
    /// </summary>
    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekShigaRoomKitchenAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
