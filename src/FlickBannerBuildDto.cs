/*
 * Settings for FlickBannerBuildHelper.Create: guide dot sprites or textures, whether banners are
 * buttons, the auto-switch wait, banners with optional click actions, and guide spacing.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class FlickBannerBuildDto {    public FlickBannerBuildDto() {
        OnGuideSprite = null;
        OffGuideSprite = null;
        OnGuideTexture = null;
        OffGuideTexture = null;
        IsButton = true;
        // Seconds the helper waits before moving to the next banner; the two guide values are
        // distances used in the dot layout.
        BannerSwitchWaitTime = 6.0f;
        BannerDictionary = new Dictionary<IVFTexture, Action>();
        BannerList = new List<IVFTexture>();
        GuideUnderDistance = 15f;
        GuideBetweenDistance = 8f;
    }
    public IVFSprite OnGuideSprite;
    public IVFSprite OffGuideSprite;
    public IVFTexture OnGuideTexture;
    public IVFTexture OffGuideTexture;
    public bool IsButton;
    public float BannerSwitchWaitTime;
    public Dictionary<IVFTexture, Action> BannerDictionary;
    public IList<IVFTexture> BannerList; // BannerDictionaryにActionが不要なときはこちらを使う
    public float GuideUnderDistance;
    public float GuideBetweenDistance;
}
