/*
 * Defines the achievement screen's sprite atlas and three sprites from it. The nested Sprite class
 * ties each sprite name to the one shared VFAtlas, which Name and LocalDir describe.
 */
using LANNEZO.Core;

public class AchievementAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "AchievementAtlas";

    /// <summary>
    /// Keep this field above the sprite fields. Static initializers run in text order, so moving it
    /// below them would hand the Sprite constructors a null atlas.
    /// </summary>
    private static readonly VFAtlas
        ResourceAtlas = new VFAtlas(AtlasName, ResourceDirectory.AchievementAtlas);

    public static readonly IVFSprite
        EndDetailButton = new Sprite("button_achievement_end_detail");

    public static readonly IVFSprite
        EndSelectButton = new Sprite("button_achievement_endselect");

    public static readonly IVFSprite
        HorizontalLine = new Sprite("object_achievement_line");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.AchievementAtlas; }
    }

    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name) { }
    }
}
