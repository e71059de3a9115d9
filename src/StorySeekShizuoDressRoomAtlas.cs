/*
 * Lists the sprites of a story search scene as static fields tied to one instance of this atlas: a
 * background and four parts from PartsEvidenceBag to PartsBathRoomDoor.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShizuoDressRoomAtlas
/// </summary>
public class StorySeekShizuoDressRoomAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Comes first so the sprite initializers read a set value.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShizuoDressRoomAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_bathroom_all");
    // PartsEvidenceBag
    public static readonly IVFSprite PartsEvidenceBag = new Sprite("bostonbag");
    // PartsEvidenceShirt
    public static readonly IVFSprite PartsEvidenceShirt = new Sprite("shirt");
    // PartsTowel
    public static readonly IVFSprite PartsTowel = new Sprite("Towel");
    // PartsBathRoomDoor
    public static readonly IVFSprite PartsBathRoomDoor = new Sprite("door");

    class Sprite : VFSprite
    {
        /// <summary>
        /// Field names don't follow the entries here: PartsEvidenceBag uses "bostonbag" and the
        /// background uses "bg_bathroom_all".
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekShizuoDressRoomAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
