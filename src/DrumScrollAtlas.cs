/*
 * Declares the resource atlas named "DrumScrollAtlas" and exposes its single sprite, Base, through
 * a nested sprite type bound to that atlas.
 */
using LANNEZO.Core;

/// <summary>
/// ドラムスクロール で使用するリソースアトラス.
/// </summary>
public class DrumScrollAtlas : AbstractVFResourceAtlas
{

    #region Members

    private const string AtlasName = "DrumScrollAtlas";

    /// <summary>
    /// Static field initializers run in textual order, so this is set before Base below is
    /// constructed and passed to the sprite's base constructor. Moving it below Base would give
    /// that sprite a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new DrumScrollAtlas();

    #endregion

    #region Constructors

    #endregion

    #region Properties

    public static readonly IVFSprite Base = new DrumScrollSprite("object_doubt_choice_base_slice");
    #endregion

    #region Methods

    protected override string Name
    {
        get { return AtlasName; }
    }

    #endregion

    #region level2 class implements

    /// <summary>
    /// Binds each sprite name to the shared ResourceAtlas instance, so callers only supply the
    /// sprite name.
    /// </summary>
    private class DrumScrollSprite : VFSprite
    {

        #region Constructors

        public DrumScrollSprite(string name)
            : base(ResourceAtlas, name)
        {
        }

        #endregion
    }

    #endregion
}
