/*
 * Declares the my-page menu sprite atlas: one atlas instance plus nine menu sprites, each bound to
 * that atlas through the nested Sprite class, while the overrides supply the atlas name and its
 * local resource directory.
 */
using LANNEZO.Core;

public class MyPageMenuAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "MyPageMenuAtlas";

    /// <summary>
    /// Static field initializers run in textual order, so this is already set when each Sprite
    /// constructor below passes it to the base class.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new MyPageMenuAtlas();

    public static readonly IVFSprite Background = new Sprite("bg_menu");
    public static readonly IVFSprite NewsIcon = new Sprite("icon_menu_news");
    public static readonly IVFSprite PresentBoxIcon = new Sprite("icon_menu_presentbox");
    public static readonly IVFSprite StatusIcon = new Sprite("icon_menu_status");
    public static readonly IVFSprite StoryMapIcon = new Sprite("icon_menu_storymap");
    public static readonly IVFSprite ChangeRouteIcon = new Sprite("icon_menu_route");
    public static readonly IVFSprite ZukanIcon = new Sprite("icon_menu_zukan");
    public static readonly IVFSprite MissionIcon = new Sprite("icon_menu_mission");
    public static readonly IVFSprite HelpIcon = new Sprite("icon_menu_help");

    protected override string Name
    {
        get {
            return AtlasName;
        }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get {
            return ResourceDirectory.MyPageAtlas;
        }
    }

    /// <summary>
    /// Fixes the atlas argument, so each sprite field only has to name its sprite.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }
}
