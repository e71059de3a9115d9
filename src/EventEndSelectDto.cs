/*
 * Plain data holder with settable properties: two integer counts, five textures and a list of
 * banner textures, with no logic or validation of its own.
 */
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>
/// イベントエンド選択DTO
/// </summary>
public class EventEndSelectDto {

    public int CurrentEventMotedo { get; set; }

    public int HappyRequireEventMotedo { get; set; }

    public IVFTexture BackgroundImage { get; set; }

    public IVFTexture HeaderBannerImage { get; set; }

    public IVFTexture GoodBodyImage { get; set; }

    public IVFTexture HappyBodyImage { get; set; }

    public IVFTexture ProceedEndButtonImage { get; set; }


    public IList<IVFTexture> BonusRequestBannerImageList { get; set; }

}
