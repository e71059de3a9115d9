/*
 * Holds downloadable textures for the story selection screens; both fields wrap the same file
 * name.
 */
using LANNEZO.Core;

public class StorySelectionTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_examine.png");

    /// <summary>
    ///     ドウター2人選択時の背景
    /// </summary>
    public static readonly IVFTexture DoubtTwoBackground = new DlTexture("bg_examine.png");
}
