/*
 * Holds the love meter's atlas: one shared instance gives the base class its name and directory,
 * and four sprites bind to it through the nested Sprite class.
 */
using UnityEngine;
using LANNEZO.Core;

public class LoveMeterAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "LoveMeterAtlas";
    /// <summary>
    /// Kept above the sprites because static initializers run in textual order.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new LoveMeterAtlas();

    public static readonly IVFSprite BaseTop = new Sprite("bg_pop_top");
    public static readonly IVFSprite BaseBottom = new Sprite("bg_pop_bottom");
    public static readonly IVFSprite Body = new Sprite("object_display");
    public static readonly IVFSprite Needle = new Sprite("object_needle");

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
        get { return ResourceDirectory.LoveMeterAtlas; }
    }
}
