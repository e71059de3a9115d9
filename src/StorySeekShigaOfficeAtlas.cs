/*
 * Lists the ten sprites of a story search scene as static fields: a background plus nine props
 * from MahjongSheet to PromissoryNote. All of them share one instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShigaOfficeAtlas
/// </summary>
public class StorySeekShigaOfficeAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Assigned before the sprite fields, which use it as they initialize; reordering would leave
    /// them with a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShigaOfficeAtlas();

    // BackGround
    public static readonly IVFSprite BackGround = new Sprite("bg_shiga");
    // MahjongSheet
    public static readonly IVFSprite MahjongSheet = new Sprite("mah-jong_seet");
    // OverHeadDesk
    public static readonly IVFSprite OverHeadDesk = new Sprite("desk_top");
    // Tissues
    public static readonly IVFSprite Tissues = new Sprite("tissues");
    // Binder
    public static readonly IVFSprite Binder = new Sprite("binder");
    // Telephone
    public static readonly IVFSprite Telephone = new Sprite("telephone");
    // Calendar
    public static readonly IVFSprite Calendar = new Sprite("calendar");
    // NearSideDesk
    public static readonly IVFSprite NearSideDesk = new Sprite("desk_front");
    // Chair
    public static readonly IVFSprite Chair = new Sprite("chair");
    // PromissoryNote
    public static readonly IVFSprite PromissoryNote = new Sprite("promissory_note");

    class Sprite : VFSprite
    {
        /// <summary>
        /// Entries come from these strings, not from the field names. OverHeadDesk and NearSideDesk
        /// use "desk_top" and "desk_front", so they are two separate sprites.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekShigaOfficeAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
