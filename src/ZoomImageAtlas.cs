/*
 * Names the sprites of the zoom-image atlas. Every public sprite is a nested Sprite bound to the
 * one shared ZoomImageAtlas instance, and the base class reads Name and LocalDir to find the
 * atlas.
 */
using LANNEZO.Core;

/// <summary>
/// アトラス
/// </summary>
public class ZoomImageAtlas : AbstractVFResourceAtlas
{
    //! 名称
    private const string AtlasName = "ZoomImageAtlas";

    //! サブクラス
    private class Sprite : VFSprite
    {
        /// <summary>
        /// base(ResourceAtlas, name) reads the static field during construction; because
        /// ResourceAtlas is declared above the sprite fields and static initializers run in textual
        /// order, it is already set when the sprites are built.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) {}
    }


    //! AbstractVFResourceAtlas で利用
    protected override string Name
    {
        get{ return AtlasName; }
    }

    //! AbstractVFResourceAtlas で利用
    protected override IVFLocalDirectory LocalDir
    {
        get{ return ResourceDirectory.ZoomImageAtlas; }
    }
    
    //! アトラス自身
    private static readonly IVFResourceAtlas ResourceAtlas = new ZoomImageAtlas();

    //! Button
    public static readonly IVFSprite ButtonBackStoryChat      = new ZoomImageAtlas.Sprite("button_storychat_back");
    public static readonly IVFSprite ButtonBackStorySns       = new ZoomImageAtlas.Sprite("button_storysns_back");

    //! Base Object
    public static readonly IVFSprite BarChat                 = new ZoomImageAtlas.Sprite("bar_storychat_header_slice");
    public static readonly IVFSprite BarSns                 = new ZoomImageAtlas.Sprite("bar_storysns_header_slice");
    public static readonly IVFSprite Mask                    = new ZoomImageAtlas.Sprite("mask");
}
