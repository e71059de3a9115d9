/*
 * Builds a scene that compares the player's event score with the score hurdle for the event. The
 * background layout is chosen once, when the builder is made: below the hurdle, it shows current,
 * required and remaining labels plus appeal-time and shop buttons; at or above it, it shows the
 * two score labels, a challenge button and a charm. The current and remaining labels poll the
 * session through UpdateText and rebuild their text only when the value has changed. A
 * start-animation panel is added only while the static IsStartAnimationEnd is false. That
 * animation's end handler sets the static flags that destroy the panel and keep it out of later
 * PanelList builds.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class EventMotedoMissionScene : AbstractVFScene
{
    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }
    /// <summary>
    /// Static, so its value survives across scene instances. In this class it is set to false only
    /// by CreateStartAnimationMaskPanelBuilder, which runs only while it is already false, so once
    /// the animation ends it is not shown again.
    /// </summary>
    public static bool IsStartAnimationEnd;
    public static bool AnimationDestroyFlag;
    /// <summary>
    /// Read by the background panel's IsDestroy. It is reset to false by Init and again after that
    /// panel is destroyed.
    /// </summary>
    public static bool SceneDestroyFlag;

    enum Depth
    {
        Background,
        CurrentEventMotedoScoreLabel,
        RequiredEventMotedoScoreLabel,
        DiffEventMotedoScoreLabel,
        ChallengeButton,
        Charm,
        BirgainCornerButton,
        AppealTimeButton,
        EventMotedoShopButton,
        AnimationPrefab,
        AnimationMask,
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // A new list is built on every read, so the animation check is made again each time.
            List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
            if (!IsStartAnimationEnd)
            {
                list.Add(CreateStartAnimationMaskPanelBuilder());
            }
            list.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));
            list.Add(CreateBackgroundPanel());
            return list;
        }
    }

    public override void Init()
    {
        // Cleared on entry so that a value left over from an earlier visit does not destroy the
        // new background panel.
        SceneDestroyFlag = false;
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    IVFPanelBuilder CreateBackgroundPanel()
    {
        // Torn down when SceneDestroyFlag is set. AfterDestroy clears the flag so the next panel
        // built is not destroyed at once.
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = {
                CreateEventMotedoMissionBuilder()
            },
            IsDestroy = () => SceneDestroyFlag,
            AfterDestroy = () => SceneDestroyFlag = false,
        };
    }

    // EventMotedoMissionBuilder
    IVFGameObjectBuilder CreateEventMotedoMissionBuilder()
    {
        // Sized to the full display. The incentive button is always added; the other children
        // depend on the branch below.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            Position = new VFPosition(0, 0, 0),
            Children = {
                CreateBirgainCornerButtonBuilder(),
            },
        };

        // The test is strict, so an equal score counts as clear. With a hurdle of 1000, a score of
        // 999 gives the unclear layout and 1000 gives the clear one.
        if (SessionManager.Story.HurdleEventMotedoScore > SessionManager.UserStatus.EventMotedoScore)
            UnClearPartSetting(builder);  // モテど未クリア
        else
            ClearPartsSetting(builder);   // モテどクリア
        return builder;
    }

    void UnClearPartSetting(VFGameObjectBuilder builder)
    {
        // Uses the unclear background sprite, with the labels set higher than in the clear layout
        // (y 85 against 45).
        builder.Sprite = EventMotedoMissionAtlas.BgUnClear;

        // 現在保有モテコレ数
        builder.Children.Add(CreateCurrentEventMotedoScoreLabelBuilder(new VFPosition(117, 85, 0)));
        // クリアに必要なモテコレ数
        builder.Children.Add(CreateRequiredEventMotedoScoreLabelBuilder(new VFPosition(-121, 85, 0)));
        // 必要量 - 保有
        builder.Children.Add(CreateDiffEventMotedoScoreLabelBuilder(new VFPosition(-51, 31, 0)));
        // アピールタイムボタン
        builder.Children.Add(CreateAppealTimeButtonBuilder());
        builder.Children.Add(CreateEventMotedoShopButtonBuilder());
    }

    void ClearPartsSetting(VFGameObjectBuilder builder)
    {
        builder.Sprite = EventMotedoMissionAtlas.BgClear;

        // 現在保有モテコレ数
        builder.Children.Add(CreateCurrentEventMotedoScoreLabelBuilder(new VFPosition(107, 45, 0)));
        // クリアに必要なモテコレ数
        builder.Children.Add(CreateRequiredEventMotedoScoreLabelBuilder(new VFPosition(-111, 45, 0)));
        // The challenge button and charm appear only in the clear layout.
        builder.Children.Add(CreateChallengeButtonBuilder());
        builder.Children.Add(CreateCharmBuilder());
    }

    // CharmBuilder
    IVFGameObjectBuilder CreateCharmBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Charm,
            Sprite = MotedoMissionAtlas.Charm,
            Position = new VFPosition(142.5f, -93.5f, 0),
        };
        return builder;
    }

    // RequiredEventMotedoScoreLabelBuilder
    IVFGameObjectBuilder CreateRequiredEventMotedoScoreLabelBuilder(VFPosition position)
    {
        // Has no UpdateText, so the hurdle shown is the value read when the scene was built.
        VFLabelBuilder builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.RequiredEventMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleEventMotedoScore)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = UnityEngine.Color.gray,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
         };
        return builder;
    }

    // CurrentEventMotedoScoreLabelBuilder
    IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder(VFPosition position)
    {
        // Captured by UpdateText and updated inside it, so each poll compares against the value
        // shown last.
        int score = SessionManager.UserStatus.EventMotedoScore;
        VFLabelBuilder builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.CurrentEventMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(score)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = SiteSettings.SiteColorMain,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                // Returns null while the score is unchanged and builds a new message only when it
                // moves.
                if (score == SessionManager.UserStatus.EventMotedoScore)
                    return null;
                score = SessionManager.UserStatus.EventMotedoScore;
                return new VFMessage(StringUtil.FormatNumber(score));
            },
        };
        return builder;
    }

    // DiffEventMotedoScoreLabelBuilder
    IVFGameObjectBuilder CreateDiffEventMotedoScoreLabelBuilder(VFPosition position)
    {
        // Clamped at zero: with a hurdle of 1000 and a score of 650 it shows 350, and a score of
        // 1200 shows 0 instead of -200.
        int diffScore = SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore;
        if (diffScore < 0) diffScore = 0;
        VFLabelBuilder builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.DiffEventMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(diffScore)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = UnityEngine.Color.magenta,
            Width = 220,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                // diffScore holds the clamped value but is compared with the unclamped difference.
                // Once the score passes the hurdle, the values never match, so a new "0" message
                // is built on each poll.
                if (diffScore == SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore)
                    return null;
                diffScore = SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore;
                if (diffScore < 0) diffScore = 0;
                return new VFMessage(StringUtil.FormatNumber(diffScore));
            },
        };
        return builder;
    }

    // ChallengeButtonBuilder
    IVFGameObjectBuilder CreateChallengeButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ChallengeButton,
            Sprite = MotedoMissionAtlas.Challenge,
            Position = new VFPosition(1, -85, 0),
            Hover = UnityEngine.Color.white,
            Pressed = UnityEngine.Color.white,
            Normal = UnityEngine.Color.white,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                EventMotedoMissionBuildHelper.ClearAnimation();
            },
        };
        return builder;
    }

    // BirgainCornerButtonBuilder
    IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.BirgainCornerButton,
            Position = new VFPosition(2, -259, 0)
        };

        // 未提出かつ、アイテムが入っていたら表示
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Texture = new DlTexture("button_motedomission_link_incentive.png");
            builder.OnClick += () =>
            {
                ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
                shopBuildHelper.CreateBirgainCorner(false);
            };
        }
        else
        {
            builder.Hover = UnityEngine.Color.white;
            builder.Pressed = UnityEngine.Color.white;
            builder.Normal = UnityEngine.Color.white;
            // モテど未クリア
            if (SessionManager.Story.HurdleEventMotedoScore > SessionManager.UserStatus.EventMotedoScore)
            {
                builder.Texture = MotedoMissionTexture.UnclearIncentiveOff;
            }
            // モテどクリア
            else
            {
                builder.Texture = MotedoMissionTexture.ClearIncentiveOff;
            }
        }
        return builder;
    }

    // アピールタイムボタンビルダー
    IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.AppealTimeButton,
            Sprite = MotedoMissionAtlas.AppealTime,
            Position = new VFPosition(-116.5f, -80.5f, 0),
            Hover = UnityEngine.Color.white,
            Pressed = UnityEngine.Color.white,
            Normal = UnityEngine.Color.white,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                Scene.EventAppealTime.Move();
            },
        };
        return builder;
    }

    // モテドショップボタンビルダー
    IVFGameObjectBuilder CreateEventMotedoShopButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventMotedoShopButton,
            Sprite = MotedoMissionAtlas.MotedoShop,
            Position = new VFPosition(130, -68, 0),
            Hover = UnityEngine.Color.white,
            Pressed = UnityEngine.Color.white,
            Normal = UnityEngine.Color.white,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
                // The tab flags are set before CreateMotedoShop so they are already in place when
                // the shop is built.
                SessionManager.Shop.IsEventMotedoTabSelect = true;
                SessionManager.Shop.IsStaminaTabSelect = false;
                shopBuildHelper.CreateMotedoShop(false);
            },
        };
        return builder;
    }

    #region Animaion
    /// <summary>
    /// Waits 0.05 seconds and then plays the Animation component's default clip by name.
    /// </summary>
    static IEnumerator AnimationCoroutine(UnityEngine.Animation animation)
    {
        yield return new UnityEngine.WaitForSeconds(0.05f);
        animation.Play(animation.clip.name);
    }

    IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
    {
        // Resets both flags each time the panel is built, so a leftover AnimationDestroyFlag
        // cannot remove the new animation at once.
        IsStartAnimationEnd = false;
        AnimationDestroyFlag = false;
        IVFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
            Position = new VFPosition(0f, 0f, 0f),
            Children = {
                CreateStartPrefabBuilder(),
                CreateAnimationMaskPanel()
            },
            IsDestroy = () => AnimationDestroyFlag,
        };
        return builder;
    }

    IVFGameObjectBuilder CreateStartPrefabBuilder()
    {
        EventMotedoMissionStartPrefab eventMotedoStartAnimation = new EventMotedoMissionStartPrefab();
        IVFGameObjectBuilder builder = new VFPrefabBuilder(
            (gameObject) =>
            {
                // The end handler is attached before the coroutine starts playback, so the end
                // event cannot fire before it is listening.
                VFAnimationController vfAnimationController = gameObject.GetComponentInChildren<VFAnimationController>();
                vfAnimationController.OnAnimationEnd += () =>
                {
                    // Setting both flags destroys this panel through IsDestroy and keeps later
                    // PanelList builds from adding it again.
                    IsStartAnimationEnd = true;
                    AnimationDestroyFlag = true;
                };
                UnityEngine.Animation animation = gameObject.GetComponentInChildren<UnityEngine.Animation>();
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            }
            )
        {
            Prefab = eventMotedoStartAnimation,
            NameAndDepth = Depth.AnimationPrefab,
            UpdateScale = () => UnityEngine.Vector3.one,
        };
        return builder;
    }

    IVFPanelBuilder CreateAnimationMaskPanel()
    {
        IVFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.EffectMask,
            Position = new VFPosition(0f, 0f, 0f),
            Children = {
                CreateAnimationMaskBuilder()
            },
        };
        return builder;
    }

    IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        // A full-display object with no sprite or texture, placed inside its own EffectMask-depth
        // panel.
        IVFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };
        return builder;
    }
    #endregion
}
