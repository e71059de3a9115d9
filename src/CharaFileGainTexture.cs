/*
 * Keeps the scene's textures as static read-only fields so its builders reuse the same instances;
 * Background and Frame are DlTexture, the rest are VFTexture entries in the achievement texture
 * directory.
 */
using LANNEZO.Core;

public class CharaFileGainTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_achievement.png");
    public static readonly IVFTexture Frame = new DlTexture("bg_get_charafile.png");
    public static readonly IVFTexture Complete = new VFTexture("d2_object_event_get_otokofile_complete.png", ResourceDirectory.AchievementTexture);
    public static readonly IVFTexture Get = new VFTexture("d2_object_event_get_otokofile_heart.png", ResourceDirectory.AchievementTexture);
    public static readonly IVFTexture NextButton = new VFTexture("d2_button_event_get_otokofile_next.png", ResourceDirectory.AchievementTexture);
    public static readonly IVFTexture Ungain = new VFTexture("d2_object_get_otokofile_text.png", ResourceDirectory.AchievementTexture);
}
