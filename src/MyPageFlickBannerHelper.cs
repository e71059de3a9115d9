/*
 * Builds an auto-rotating, flickable banner carousel for My Page: a horizontal scroll view of
 * banner buttons plus a row of indicator guides. CurrentBanner, Timer and CenterOnChild are static
 * and shared by every builder callback, so each Create resets them. Two carousels built at the
 * same time would share one index and timer. The scroll view's Update advances CurrentBanner every
 * WaitTime seconds and centres that banner. A drag that settles on a banner resets the timer and
 * reads the index back from the banner's name. Each guide polls CurrentBanner to swap its image,
 * and a banner click dispatches on its TransitType.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class MyPageFlickBannerDto
{
    /// <summary>
    /// This is filled in when the banner button is set up, and SwitchFlickBanner centres on it.
    /// </summary>
    public Transform BannerTransform { get; set; }
    public string FileName { get; set; }
    public string TransitToward { get; set; }
    public TransitType TransitType { get; set; }
}

public class MyPageFlickBannerHelper
{
    /// <summary>
    /// The number of seconds of accumulated deltaTime before the carousel auto-advances.
    /// </summary>
    private const float WaitTime = 6f;

    /// <summary>
    /// The index of the centred banner. Guides compare their own index against it to pick on or off
    /// images.
    /// </summary>
    private static int CurrentBanner;

    private static float Timer;

    /// <summary>
    /// This stays null until the scroll view's GameObject is set up.
    /// </summary>
    private static UICenterOnChild CenterOnChild = null;

    /// <summary>
    /// This overload places the carousel at the origin and takes its list from the DTO. Otherwise
    /// it matches the other overload.
    /// </summary>
    public static IVFGameObjectBuilder Create(MyPageDto myPageDto)
    {
        CenterOnChild = null;
        CurrentBanner = 0;
        Timer = 0f;

        var objBuilder = new VFGameObjectBuilder();
        objBuilder.Name = "FlickBanner";
        objBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);

        //インスタンス化
        objBuilder.Children.Add(CreateFlickBanner(myPageDto.FlickBannerDtoList));

        // One guide is added per banner, in the same index order.
        for (var i = 0; i < myPageDto.FlickBannerDtoList.Count; i++)
        {
            objBuilder.Children.Add(CreateFlickBannerGuide(i, myPageDto.FlickBannerDtoList));
        }

        return objBuilder;
    }

    public static IVFGameObjectBuilder Create(IList<MyPageFlickBannerDto> flickBannerList, VFPosition localPosition)
    {
        CenterOnChild = null;
        CurrentBanner = 0;
        Timer = 0f;

        var objBuilder = new VFGameObjectBuilder();
        objBuilder.Name = "FlickBanner";
        objBuilder.LocalPosition = localPosition;

        //インスタンス化
        objBuilder.Children.Add(CreateFlickBanner(flickBannerList));

        for (var i = 0; i < flickBannerList.Count; i++)
        {
            objBuilder.Children.Add(CreateFlickBannerGuide(i, flickBannerList));
        }

        return objBuilder;
    }

    /// <summary>
    /// Each banner is 200 wide and sits at x = 200 * index, so the 200x60 view shows exactly one
    /// banner at a time.
    /// </summary>
    private static IVFPanelBuilder CreateFlickBanner(IList<MyPageFlickBannerDto> flickBannerList)
    {
        var panel = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.ScrollView,
            Height = 60,
            Width = 200,
            LocalPosition = new VFPosition(-42f, 185f, 0f),
            Movement = UIScrollView.Movement.Horizontal
        };

        //インスタンス化
        for (var i = 0; i < flickBannerList.Count; i++)
        {
            panel.Children.Add(CreateFlickBannerItems(i, flickBannerList));
        }

        panel.AddSetting += go =>
        {
            // The onCenter callback keeps CurrentBanner in step with user drags, not only with the
            // timer.
            CenterOnChild = go.AddComponent<UICenterOnChild>();
            CenterOnChild.onCenter = AfterDragFlickBanner;
        };

        panel.Update += () =>
        {
            // Example: with 3 banners and CurrentBanner 2, the next timeout makes it 3, and
            // SwitchFlickBanner wraps it to 0.
            Timer += Time.deltaTime;
            if (Timer > WaitTime)
            {
                Timer = 0f;
                CurrentBanner++;
                SwitchFlickBanner(CurrentBanner, flickBannerList);
            }
        };

        return panel;

    }

    enum GuideColor
    {
        White,
        Gray,
    }

    private static IVFGameObjectBuilder CreateFlickBannerGuide(int index, IList<MyPageFlickBannerDto> flickBannerList)
    {
        // Example: with 3 banners the total width is 36 + 16 = 52. The start x is -42 + (-26 + 6)
        // = -62, giving guides at -62, -42 and -22. They are centred on -42, the scroll view's x.
        var guide_width = 12f;
        var guide_space = 8f;
        var guideDistance = guide_width + guide_space;

        var all_guide_width = (guide_width * flickBannerList.Count) + (guide_space * (flickBannerList.Count - 1));
        var start_guide_pos_x = -42f + (-(all_guide_width / 2f) + guide_width / 2f);

        var guide_pos_y = 140f;

        // nowcolor starts Gray to match the initial image. The update callbacks return null while
        // the state is unchanged and a new image only on a transition.
        var nowcolor = GuideColor.Gray;
        var objBuilder = new VFGameObjectBuilder();
        objBuilder.NameAndDepth = MyPageScene.MenuBaseDepth.FlickBannerGuide;
        objBuilder.Name = MyPageScene.MenuBaseDepth.FlickBannerGuide.ToString() + index.ToString();

        // Both flags are read once at build time, so a later change in the session does not switch
        // this guide's variant.
        var IsEventSceneDisplayOnCreated = SessionManager.Event.IsEventSceneDisplay;
        var IsDoubtTwoSeasonOnCreated = SessionManager.Story.IsDoubtTwoSeason;
        if (IsEventSceneDisplayOnCreated)
        {
            objBuilder.Texture = EventMypageTexture.FlickBannerGuideOff;
        }
        else if (IsDoubtTwoSeasonOnCreated)
        {
            objBuilder.Texture = DoubtTwoMyPageTexture.FlickBannerGuideOff;
        }
        else
        {
            objBuilder.Sprite = MyPageAtlas.BannerGuideGray;
        }
        objBuilder.LocalPosition = new VFPosition(start_guide_pos_x + (guideDistance * index), guide_pos_y, 0f);

        // Only the plain sprite variant changes here. The texture variants are handled by
        // UpdateTexture.
        objBuilder.UpdateSprite += () =>
        {
            if (IsEventSceneDisplayOnCreated || IsDoubtTwoSeasonOnCreated)
            {
                return null;
            }

            if (CurrentBanner == index)
            {
                if (nowcolor == GuideColor.White)
                {
                    return null;
                }
                nowcolor = GuideColor.White;
                return MyPageAtlas.BannerGuideWhite;
            }

            if (nowcolor == GuideColor.Gray)
            {
                return null;
            }
            nowcolor = GuideColor.Gray;
            return MyPageAtlas.BannerGuideGray;
        };

        // This mirrors UpdateSprite for the texture variants. The event variant takes precedence
        // over the IsDoubtTwoSeason one, matching the choice made at build time.
        objBuilder.UpdateTexture += () =>
        {
            if (!IsEventSceneDisplayOnCreated && !IsDoubtTwoSeasonOnCreated)
            {
                return null;
            }

            if (CurrentBanner == index)
            {
                if (nowcolor == GuideColor.White)
                {
                    return null;
                }
                nowcolor = GuideColor.White;
                return IsEventSceneDisplayOnCreated ? EventMypageTexture.FlickBannerGuideOn : DoubtTwoMyPageTexture.FlickBannerGuideOn;
            }

            if (nowcolor == GuideColor.Gray)
            {
                return null;
            }
            nowcolor = GuideColor.Gray;
            return IsEventSceneDisplayOnCreated ? EventMypageTexture.FlickBannerGuideOff : DoubtTwoMyPageTexture.FlickBannerGuideOff;
        };
        return objBuilder;
    }

    enum Depth
    {
        Banner,
    }

    enum JsonKey
    {
        scene_name,
        season_id,
        episode_id,
        episode_type_id,
        now_place,
    }

    /// <summary>
    /// Buttons are named "Banner" plus the index, and AfterDragFlickBanner parses the index back
    /// from that name. The two formats must stay in step.
    /// </summary>
    private static IVFGameObjectBuilder CreateFlickBannerItems(int index, IList<MyPageFlickBannerDto> flickBannerList)
    {
        // This scene name is used when the banner's JSON has no scene_name.
        var sceneName = "MyPage";
        var dto = flickBannerList[index];
        var btnBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Banner,
            Name = Depth.Banner.ToString() + index.ToString(),
            Texture = new VFTexture("whiteBG.png", null, null),
            Height = 60,
            Width = 200,
            LocalPosition = new VFPosition(0f + 200f * index, 0f, 0f)
        };
        btnBuilder.OnClick += () =>
        {
            switch (dto.TransitType)
            {
                case TransitType.Appli:
                    // TransitToward is parsed as JSON. Each key that is present is copied into the
                    // StoryMap session before the scene moves, and absent keys leave the existing
                    // session values untouched.
                    var jd = new VFJsonDictionary(dto.TransitToward);
                    if (jd.ContainsKey(JsonKey.scene_name))
                    {
                        sceneName = jd.GetString(JsonKey.scene_name);
                    }
                    if (jd.ContainsKey(JsonKey.season_id))
                    {
                        SessionManager.StoryMap.SeasonId = (SeasonId)jd.GetInt(JsonKey.season_id);
                    }
                    if (jd.ContainsKey(JsonKey.episode_id))
                    {
                        SessionManager.StoryMap.EpisodeId = jd.GetInt(JsonKey.episode_id);
                    }
                    if (jd.ContainsKey(JsonKey.episode_type_id))
                    {
                        SessionManager.StoryMap.EpisodeTypeId = jd.GetInt(JsonKey.episode_type_id);
                    }
                    if (jd.ContainsKey(JsonKey.now_place))
                    {
                        SessionManager.StoryMap.NowPlace = (StorymapNowPlace)jd.GetInt(JsonKey.now_place);
                    }
                    Scene.Move(sceneName);
                    break;
                case TransitType.WebView:
                    // The target is encrypted and appended as the tf query parameter to the
                    // configured web URL.
                    var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptType.Cryption.Encrypt(dto.TransitToward);
                    WebViewPopupBuildHelper.Create(url);
                    break;
                case TransitType.None:
                    break;
                case TransitType.ChallengeNormal:
                    ChallengePopupBuildHelper._ChallengeType = ChallengePopupBuildHelper.ChallengeType.NORMAL;
                    ChallengePopupBuildHelper.CreatePopup();
                    break;
                case TransitType.ChallengeLimited:
                    ChallengePopupBuildHelper._ChallengeType = ChallengePopupBuildHelper.ChallengeType.LIMITED;
                    ChallengePopupBuildHelper.CreatePopup();
                    break;
                // Any unlisted TransitType shows a connection-error popup whose OK action returns
                // to the start scene.
                default:
                    PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                    {
                        Scene.Start.Move();
                    },
                    PopUpAtlas.CommonMaskBackground);
                    break;
            }
        };

        btnBuilder.AddSetting += go =>
        {
            // The transform is recorded for later centring. The image is fetched from the news
            // server path and drawn into the button's UITexture by a coroutine.
            dto.BannerTransform = go.transform;
            var url = string.Concat(SrcServer.News, "/", dto.FileName);
            var uiTex = go.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, uiTex));
        };

        return btnBuilder;
    }

    /// <summary>
    /// Example: a banner named "Banner2" yields index 2. int.Parse throws if what remains after
    /// removing "Banner" is not an integer.
    /// </summary>
    private static void AfterDragFlickBanner(GameObject gameObject)
    {
        Timer = 0f;
        CurrentBanner = int.Parse(gameObject.name.Replace(Depth.Banner.ToString(), string.Empty));
    }

    /// <summary>
    /// Any index past the end wraps to 0. This needs CenterOnChild to be set and the target's
    /// BannerTransform to be assigned, and an empty list makes the index lookup throw.
    /// </summary>
    private static void SwitchFlickBanner(int number, IList<MyPageFlickBannerDto> flickBannerList)
    {
        if (number >= flickBannerList.Count)
        {
            CurrentBanner = 0;
        }
        else
        {
            CurrentBanner = number;
        }
        CenterOnChild.CenterOn(flickBannerList[CurrentBanner].BannerTransform.transform);
    }
}
