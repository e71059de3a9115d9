/*
 * Declares sprite handles for the OtokoZukanScene atlas. Each static field wraps a sprite name in
 * the nested Sprite class, which binds it to the shared ResourceAtlas instance. The overrides give
 * the atlas name and the local directory used to locate it.
 */
using UnityEngine;
using LANNEZO.Core;

public class OtokoZukanSceneAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "OtokoZukanScene";

    /// <summary>
    /// Must stay above the sprite fields, because C# runs static initializers in text order; placed
    /// below them, the Sprite constructors would receive null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new OtokoZukanSceneAtlas();

    public static readonly IVFSprite ObjectOtokozukanPulldownLine = new Sprite("object_otokozukan_pulldown_line");

    public static readonly IVFSprite TabOtokoOnnaZukanBonusTabOff = new Sprite("tab_otoko_onna_zukan_bonus_tab_off");

    public static readonly IVFSprite TabOtokoOnnaZukanBonusTabOn = new Sprite("tab_otoko_onna_zukan_bonus_tab_on");

    public static readonly IVFSprite TabOtokoOnnaZukanFileTabOff = new Sprite("tab_otoko_onna_zukan_file_tab_off");

    public static readonly IVFSprite TabOtokoOnnaZukanFileTabOn = new Sprite("tab_otoko_onna_zukan_file_tab_on");

    public static readonly IVFSprite TabOtokoOnnaZukanRankingTabOff = new Sprite("tab_otoko_onna_zukan_ranking_tab_off");

    public static readonly IVFSprite TabOtokoOnnaZukanRankingTabOn = new Sprite("tab_otoko_onna_zukan_ranking_tab_on");

    public static readonly IVFSprite ButtonOtokozukanArrowLeft = new Sprite("button_otokozukan_arrow_left");

    public static readonly IVFSprite ButtonOtokozukanArrowRight = new Sprite("button_otokozukan_arrow_right");

    public static readonly IVFSprite IconStorymapNewRight = new Sprite("icon_storymap_new_right");

    public static readonly IVFSprite BgOtokoOnnaZukan = new Sprite("bg_otoko_onna_zukan");

    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.OtokoZukanSceneAtlas;
        }
    }

    private class Sprite : VFSprite
    {
        /// <summary>
        /// This nested type hides UnityEngine.Sprite inside this class and passes the shared atlas
        /// to every sprite it creates.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
