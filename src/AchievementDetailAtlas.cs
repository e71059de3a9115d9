/*
 * Loads the AchievementDetailAtlas sprite atlas once as a static field and exposes two sprites
 * from it: a mask sprite and the popup close button.
 */
using LANNEZO.Core;

public class AchievementDetailAtlas
{
    private static readonly VFAtlas ResourceAtlas = new VFAtlas("AchievementDetailAtlas", ResourceDirectory.AchievementDetailAtlas);
    
    /// <summary>
    /// マスク
    /// </summary>
    public static readonly IVFSprite Mask = ResourceAtlas.GetSprite("bg_common_mask_slice");
    
    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public static readonly IVFSprite CloseButton = ResourceAtlas.GetSprite("button_popup_close");
}
