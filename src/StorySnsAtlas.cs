/*
 * Declares the sprites of one resource atlas as static fields. Each sprite is bound to a single
 * shared atlas instance, and that instance gives the base class the atlas name and its local
 * resource directory. The nested Sprite class ties each sprite name to the instance, so the scene
 * and build helpers only need to reference the static fields.
 */
using UnityEngine;
using LANNEZO.Core;

public class StorySnsAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "StorySnsAtlas";

    /// <summary>
    /// Static field initializers run in textual order, so this must stay above the sprite fields:
    /// each Sprite passes ResourceAtlas to its base constructor, and placing it lower would hand
    /// them null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySnsAtlas();

    public static readonly IVFSprite Background = new Sprite("bg_storysns_slice");
    public static readonly IVFSprite PostBackground = new Sprite("bg_storysns_post_slice");
    public static readonly IVFSprite FrinendBackground = new Sprite("bg_storysns_friendlist_slice");
    public static readonly IVFSprite FrinendListBase = new Sprite("object_storysns_friendlist_base_slice");
    public static readonly IVFSprite WallBackground = new Sprite("bg_storysns_timeline_top_slice");
    public static readonly IVFSprite WallButtonBackGround = new Sprite("object_storysns_timeline_border_slice");
    public static readonly IVFSprite HeaderBackground = new Sprite("bar_storysns_header_slice");
    public static readonly IVFSprite HeaderButtonFriend = new Sprite("button_storysns_friendlist");
    public static readonly IVFSprite HeaderButtonBack = new Sprite("button_storysns_back");
    public static readonly IVFSprite HeaderButtonHome = new Sprite("button_storysns_home");
    public static readonly IVFSprite ProfileItemHeaderBackground = new Sprite("object_storysns_profile_slice");
    public static readonly IVFSprite ButtonClose = new Sprite("button_storysns_close");
    public static readonly IVFSprite ProfileItemBodyBackground = new Sprite("object_storysns_profile_item_body");

    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }

    /// <summary>
    /// The directory the base class uses to locate this atlas's resources.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.StorySnsAtlas;
        }
    }

    /// <summary>
    /// Supplies the shared atlas instance automatically, so each sprite field is declared with just
    /// its sprite name.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
