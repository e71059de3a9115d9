/*
 * Holds the mobile menu's atlas: one shared instance gives the base class its atlas name and local
 * directory, and eight sprites (a background, six menu icons and a close button) are bound to it
 * through the nested Sprite class.
 */
using UnityEngine;
using LANNEZO.Core;

public class MobileMenuAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "MobileMenuAtlas";
    /// <summary>
    /// Declared before the sprite fields because static initializers run in textual order; moved
    /// below them, each Sprite would be built with a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new MobileMenuAtlas();

    public static readonly IVFSprite Background = new Sprite("bg_mobile");
    public static readonly IVFSprite StorySnsIcon = new Sprite("button_mobile_storysns");
    public static readonly IVFSprite StoryChatIcon = new Sprite("button_mobile_storychat");
    public static readonly IVFSprite NotesIcon = new Sprite("button_mobile_note");
    public static readonly IVFSprite WhoisdoubtIcon = new Sprite("button_mobile_whoisdoubt");
    public static readonly IVFSprite CharaProfileIcon = new Sprite("button_mobile_character");
    public static readonly IVFSprite HowtoplayIcon = new Sprite("button_mobile_howtoplay");
    public static readonly IVFSprite CloseButton = new Sprite("button_mobile_close");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.MobileMenuAtlas; }
    }
}
