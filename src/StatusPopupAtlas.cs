/*
 * Declares the status popup's resource atlas and the sprite handles bound to it. The atlas is
 * identified by AtlasName and loaded from ResourceDirectory.StatusPopUp. Each public sprite is a
 * nested Sprite that pairs one sprite name with the single shared atlas instance. The sprites
 * cover the doubt-part pieces and off/on lamp pairs for each end, and the love-part helper picks
 * between an off and on pair by a clear flag.
 */
using LANNEZO.Core;

/// <summary>
/// ＳｔａｔｕｓＰｏｐｕｐ　Ａｔｌａｓ
/// </summary>
public class StatusPopupAtlas : AbstractVFResourceAtlas
{
    #region Constructor

    private const string AtlasName = "StatusPopUpAtlas";

    /// <summary>
    /// Static initializers run in the order they are written, so this must stay above the sprite
    /// fields; moved below them, every Sprite would be built with a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StatusPopupAtlas();

    #endregion

    #region Atlas

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.StatusPopUp; }
    }

    #endregion

    #region Sprite

    /// <summary>
    /// Lets each sprite field state only its name, while the atlas argument is always the shared
    /// ResourceAtlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }

    /// <summary>
    /// The nine numbered doubt pieces are distinct sprites; the end lamps below come in Off/On
    /// pairs, so a caller picks one of each pair from a clear flag.
    /// </summary>
    public static readonly IVFSprite DoubtPart1st = new Sprite("object_status_popup_doubt_part_1st");
    public static readonly IVFSprite DoubtPart2nd = new Sprite("object_status_popup_doubt_part_2nd");
    public static readonly IVFSprite DoubtPart3rd = new Sprite("object_status_popup_doubt_part_3rd");
    public static readonly IVFSprite DoubtPart4th = new Sprite("object_status_popup_doubt_part_4th");
    public static readonly IVFSprite DoubtPart5th = new Sprite("object_status_popup_doubt_part_5th");
    public static readonly IVFSprite DoubtPart6th = new Sprite("object_status_popup_doubt_part_6th");
    public static readonly IVFSprite DoubtPart7th = new Sprite("object_status_popup_doubt_part_7th");
    public static readonly IVFSprite DoubtPart8th = new Sprite("object_status_popup_doubt_part_8th");
    public static readonly IVFSprite DoubtPart9th = new Sprite("object_status_popup_doubt_part_9th");
    public static readonly IVFSprite DameoEndOff = new Sprite("object_status_popup_doubt_part_dameo_off");
    public static readonly IVFSprite DameoEndOn = new Sprite("object_status_popup_doubt_part_dameo_on");
    public static readonly IVFSprite DoubtPartLine = new Sprite("object_status_popup_doubt_part_line");
    public static readonly IVFSprite LoveEndOff = new Sprite("object_status_popup_doubt_part_love_off");
    public static readonly IVFSprite LoveEndOn = new Sprite("object_status_popup_doubt_part_love_on");
    public static readonly IVFSprite SecretEndOff = new Sprite("object_status_popup_doubt_part_secret_off");
    public static readonly IVFSprite SecretEndOn = new Sprite("object_status_popup_doubt_part_secret_on");
    public static readonly IVFSprite DoubtPartSubject = new Sprite("object_status_popup_doubt_part_subject");
    public static readonly IVFSprite TrueEndOff = new Sprite("object_status_popup_doubt_part_true_off");
    public static readonly IVFSprite TrueEndOn = new Sprite("object_status_popup_doubt_part_true_on");
    public static readonly IVFSprite LovePartSubject = new Sprite("object_status_popup_love_part_subject");
    /// <summary>
    /// Chosen by StatusPopupLovePartBuildHelper: On when the chapter's clear flag is true, Off
    /// otherwise, with the same pattern for HappyEnd.
    /// </summary>
    public static readonly IVFSprite GoodEndOff = new Sprite("object_status_popup_love_part_good_off");
    public static readonly IVFSprite GoodEndOn = new Sprite("object_status_popup_love_part_good_on");
    public static readonly IVFSprite HappyEndOff = new Sprite("object_status_popup_love_part_happy_off");
    public static readonly IVFSprite HappyEndOn = new Sprite("object_status_popup_love_part_happy_on");

    #endregion
}
