/*
 * Data records for the approach-selection screen: one per choice, and one for the screen's shared
 * images.
 */
using LANNEZO.Core;

public class JudgeApproachSelectionChoiceDto
{
    public JudgeApproachSelectionChoiceDto() { }
    /// <summary>
    /// This id is copied into both session choice fields when its button is clicked.
    /// </summary>
    public int ChoiceId { get; set; }
    public IVFTexture ChoiceButtonFileName { get; set; }
    public IVFTexture CharaStandingPoseFileName { get; set; }
    public IVFTexture CharaNameFileName { get; set; }
    public string CharaColorCode { get; set; }
}

public class JudgeApproachSelectionDto
{
    public JudgeApproachSelectionDto() { }
    public IVFTexture BackgroundImageFile { get; set; }
    public IVFTexture ThemeImageFile { get; set; }
    public IVFTexture CharalineupImageFile { get; set; }
}
