/*
 * Builds a horizontally flicked banner carousel with a row of guide dots under it. Create lays the
 * dto's banners side by side in a scroll view and adds one guide per banner. The current index,
 * timer and centering component are static, so they belong to whichever carousel was built last,
 * and Create resets them. A per-frame update advances after the wait time, a manual flick resets
 * the timer through onCenter, and each guide swaps its image as the index reaches or leaves it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using LANNEZO.Core;

public class FlickBannerBuildHelper {    private enum Depth {
        Banner,
        Guide,
    }
    private enum GuideState {
        On,
        Off,
    }

    private static int CurrentBanner;
    private static float Timer;

    public FlickBannerBuildHelper() {
    }
    private static UICenterOnChild CenterOnChild = null;
    private static int bannerTextureWidth;   //バナー画像の横サイズ...数値埋め込みを回避するためのもの
    private static int bannerTextureHeight;  //バナー画像の縦サイズ...数値埋め込みを回避するためのもの

    public static IVFGameObjectBuilder Create(FlickBannerBuildDto dto) {
        // With no dictionary entries the list is copied in with null actions; if both are empty
        // there is no carousel and null is returned.
        if (dto.BannerDictionary.Count == 0) {
            if (dto.BannerList.Count == 0) {
                return null;
            }
            foreach (IVFTexture bannerVFTex in dto.BannerList) {
                dto.BannerDictionary.Add(bannerVFTex, null);
            }
        }
        CenterOnChild = null;
        CurrentBanner = 0;
        Timer = 0;

        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder {
            Name = "FlickBanner"
        };

        // 先にテクスチャサイズを動的に取得しておく（バナーの配置で計算に使うため）
        foreach (KeyValuePair<IVFTexture, Action> pair in dto.BannerDictionary) {
            // The first pair the loop yields sets the shared banner size used for the scroll view
            // and the guides' vertical offset; the loop stops after it.
            Texture2D texture = pair.Key.GetTexture();

            bannerTextureHeight = texture.height;
            bannerTextureWidth = texture.width;

            break;
        }

        gameObjectBuilder.Children.Add(CreateFlickBannerBase(dto));

        for (int i = 0; i < dto.BannerDictionary.Count; i++) {
            gameObjectBuilder.Children.Add(CreateFlickBannerCircleGuide(i, dto));
        }

        return gameObjectBuilder;
    }

    private static IVFPanelBuilder CreateFlickBannerBase(FlickBannerBuildDto dto) {
        VFScrollViewBuilder panelBuilder = new VFScrollViewBuilder();
        panelBuilder.NameAndDepth = PanelDepth.ScrollView;
        List<Transform> bannerItemList = new List<Transform>();

        int i = 0;
        foreach (KeyValuePair<IVFTexture, Action> pair in dto.BannerDictionary) {
            panelBuilder.Children.Add(CreateFlickBannerItems(i, pair.Key, pair.Value, dto.IsButton, bannerItemList));
            i++;
        }

        panelBuilder.Height = bannerTextureHeight;
        panelBuilder.Width = bannerTextureWidth;
        panelBuilder.Movement = UIScrollView.Movement.Horizontal;
        panelBuilder.AddSetting += gameObject => {
            // When the view settles on an item, onCenter calls AfterFlickBannerChanged, which
            // keeps CurrentBanner in step with what the user flicked to.
            CenterOnChild = gameObject.AddComponent<UICenterOnChild>();
            CenterOnChild.onCenter = AfterFlickBannerChanged;
        };
        panelBuilder.Update += () => {
            // Time.deltaTime adds up each frame; once past the wait, 6 seconds by default, the
            // timer restarts and the next index is requested, wrapping in SwitchFlickBanner.
            Timer += Time.deltaTime;
            if (Timer > dto.BannerSwitchWaitTime) {
                Timer = 0;
                CurrentBanner++;
                SwitchFlickBanner(CurrentBanner, bannerItemList);
            }
        };

        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateFlickBannerItems(int index, IVFTexture bannerVFTex, Action callback, bool isButton, List<Transform> bannerItemList) {
        Texture2D bannerTex = bannerVFTex.GetTexture();

        VFGameObjectBuilder gameObjectBuilder = null;
        if (isButton) {
            gameObjectBuilder = new VFButtonBuilder();
        } else {
            gameObjectBuilder = new VFGameObjectBuilder();
        }
        gameObjectBuilder.NameAndDepth = Depth.Banner;
        // The name is Banner plus the index, for example Banner2, which AfterFlickBannerChanged
        // parses back to 2.
        gameObjectBuilder.Name = Depth.Banner + index.ToString();
        gameObjectBuilder.Texture = bannerVFTex;
        gameObjectBuilder.Height = bannerTex.height;
        gameObjectBuilder.Width = bannerTex.width;
        // Items are spaced one texture width apart: with 640-wide banners they sit at x 0, 640 and
        // 1280.
        gameObjectBuilder.LocalPosition = new VFPosition(0 + bannerTex.width * index, 0, 0);
        if (isButton && callback != null) {
            VFButtonBuilder buttonBuilder = ((VFButtonBuilder)gameObjectBuilder);
            buttonBuilder.OnClick += callback;
        }
        gameObjectBuilder.AddSetting += gameObject => bannerItemList.Add(gameObject.transform);

        return gameObjectBuilder;
    }

    private static void AfterFlickBannerChanged(GameObject gameObject) {
        Timer = 0;
        // Strips the Banner prefix from the centered object's name to recover its index, and
        // restarts the wait so an automatic switch does not follow right after a flick.
        CurrentBanner = int.Parse(gameObject.name.Replace(Depth.Banner.ToString(), string.Empty));
    }
    private static void SwitchFlickBanner(int index, List<Transform> bannerItemList) {
        // Going past the last item wraps to the first: with 3 banners, index 3 becomes 0.
        if (index >= bannerItemList.Count) {
            //もし次のバナーがなくなったら、最初に戻す
            CurrentBanner = 0;
        } else {
            CurrentBanner = index;
        }
        CenterOnChild.CenterOn(bannerItemList[CurrentBanner]);
    }

    private static IVFGameObjectBuilder CreateFlickBannerCircleGuide(int index, FlickBannerBuildDto dto) {
        int guideNum = dto.BannerDictionary.Count;

        float guideWidth = 0f;
        if (dto.OnGuideSprite != null) {
            IVFSprite sprite = dto.OnGuideSprite;
            // The dot width comes from the On sprite's atlas entry or from the On texture, and
            // stays 0 when neither is set.
            guideWidth = sprite.Atlas.GetUIAtlas().GetSprite(sprite.SpriteName).width;
        } else if (dto.OnGuideTexture != null) {
            guideWidth = dto.OnGuideTexture.GetTexture().width;
        }
        float guideBetweenDistance = dto.GuideBetweenDistance;
        float guideDistance = guideWidth + guideBetweenDistance;

        // Centers the row on x 0: width 20, spacing 8 and 3 dots give a total of 76, an offset of
        // -28 and positions -28, 0 and 28.
        float allGuidesWidth = guideWidth * guideNum + guideBetweenDistance * (guideNum - 1);
        float offset = -(allGuidesWidth / 2) + (guideWidth / 2);

        // y is minus half the banner height plus GuideUnderDistance; the half uses integer
        // division, so height 101 and distance 15 give -65.
        float guideLocationYPos = -(bannerTextureHeight / 2 + dto.GuideUnderDistance);
        // Each guide keeps its own state, starting Off to match the Off image assigned below.
        GuideState nowState = GuideState.Off;

        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Guide,
        };
        gameObjectBuilder.Name += index.ToString();
        gameObjectBuilder.LocalPosition = new VFPosition(offset + guideDistance * index, guideLocationYPos, 0);

        if (dto.OnGuideSprite != null) {
            gameObjectBuilder.Sprite = dto.OffGuideSprite;
            // Returns a new sprite only when the state flips and null otherwise, so the image is
            // handed over once per change rather than on every call.
            gameObjectBuilder.UpdateSprite += () => {
                if (CurrentBanner == index) {
                    if (nowState == GuideState.On) {
                        return null;
                    }
                    nowState = GuideState.On;
                    return dto.OnGuideSprite;
                } else {
                    if (nowState == GuideState.Off) {
                        return null;
                    }
                    nowState = GuideState.Off;
                    return dto.OffGuideSprite;
                }
            };
        } else if (dto.OnGuideTexture != null) {
            gameObjectBuilder.Texture = dto.OffGuideTexture;
            gameObjectBuilder.UpdateTexture += () => {
                if (CurrentBanner == index) {
                    if (nowState == GuideState.On) {
                        return null;
                    }
                    nowState = GuideState.On;
                    return dto.OnGuideTexture;
                } else {
                    if (nowState == GuideState.Off) {
                        return null;
                    }
                    nowState = GuideState.Off;
                    return dto.OffGuideTexture;
                }
            };
        }

        return gameObjectBuilder;
    }
}
