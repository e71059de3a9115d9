/*
 * Declares a resource atlas named by AtlasName and loaded from the MotedoMission local directory.
 * It exposes that atlas's sprites as static fields. Each nested Sprite binds one sprite name to
 * the single shared ResourceAtlas instance.
 */
using LANNEZO.Core;
/// <summary>
/// モテ筋ミッション
/// </summary>
public class MotedoMissionAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "MotedoMissionAtlas";

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.MotedoMission; }
    }

    private class Sprite: VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }

    /// <summary>
    /// Static initializers run in text order, so ResourceAtlas is created before the sprite fields
    /// below. That order ensures every Sprite receives a non-null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new MotedoMissionAtlas();
    public static readonly IVFSprite BgClear = new Sprite("bg_motedomission_clear");
    public static readonly IVFSprite BgUnClear = new Sprite("bg_motedomission_notclear");
    public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");
    public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");
    public static readonly IVFSprite Challenge = new Sprite("button_motedomission_challenge");
    public static readonly IVFSprite Charm = new Sprite("object_button_charm_king");
    public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_motedomission");
}
