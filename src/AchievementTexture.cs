/*
 * Static texture handles for the achievement screens, each made once when the class is first used.
 * Every entry but Clear is a DlTexture named by file only, while Clear is a VFTexture that also
 * names a resource directory.
 */
using LANNEZO.Core;

public class AchievementTexture
{
    public static readonly IVFTexture Milume = new DlTexture("object_achievement_text_mirume.png");
    public static readonly IVFTexture MilumeOther = new DlTexture("object_achievement_text_mirume_other.png");
    public static readonly IVFTexture Miss = new DlTexture("object_achievement_text_miss.png");
    public static readonly IVFTexture Frame = new DlTexture("bg_achievement_popup.png");
    public static readonly IVFTexture Clear = new VFTexture("object_achievement_endselect_clear.png", ResourceDirectory.AchievementTexture);
    public static readonly IVFTexture DoubtTwoClear = new DlTexture("d2_object_achievement_endselect_clear.png");
    public static readonly IVFTexture Background = new DlTexture("bg_achievement.png");
}
