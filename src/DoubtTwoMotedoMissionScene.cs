/*
 * Shows the player's current motedo score against the hurdle score and picks a clear or unclear
 * layout depending on which is larger. PanelList builds a new list on every read and adds the
 * start animation panel only while IsStartAnimationEnd is false. The static flags are shared by
 * all instances. The animation's end handler sets IsStartAnimationEnd and AnimationDestroyFlag,
 * and the second of these makes the animation panel report that it should be destroyed.
 * SceneDestroyFlag does the same for the background panel and is cleared in Init and after
 * destruction. The current and difference labels poll the session values through UpdateText and
 * return null while nothing has changed.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class DoubtTwoMotedoMissionScene : AbstractVFScene
{
    /// <summary>
    /// Once this is true, nothing in this class sets it back to false, so later PanelList reads
    /// leave out the start animation panel.
    /// </summary>
    public static bool IsStartAnimationEnd;
    /// <summary>
    /// Read by the animation panel's IsDestroy and set when the start animation ends.
    /// </summary>
    public static bool AnimationDestroyFlag;
    /// <summary>
    /// Read by the background panel's IsDestroy; setting it true removes that panel.
    /// </summary>
    public static bool SceneDestroyFlag;

    enum Depth
    {
        Background,
        CurrentMotedoScoreLabel,
        RequiredMotedoScoreLabel,
        DiffMotedoScoreLabel,
        ChallengeButton,
        BirgainCornerButton,
        AppealTimeButton,
        MotedoShopButton,
        AnimationPrefab,
        AnimationMask
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panelBuilder = new List<IVFPanelBuilder>();

            // CreateStartAnimationMaskPanelBuilder also resets both animation flags, so the
            // animation panel starts in a not-destroyed state.
            if (!IsStartAnimationEnd)
            {
                panelBuilder.Add(CreateStartAnimationMaskPanelBuilder());
            }

            panelBuilder.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            panelBuilder.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));
            panelBuilder.Add(CreateBackgroundPanel());
            
            return panelBuilder;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.D2BGM01;
        }
    }

    public override void Init()
    {
        // Clears any value left over from an earlier visit so the new background panel is not
        // destroyed straight away.
        SceneDestroyFlag = false;
        // This only consumes the between-story flag; nothing else here depends on it.
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateDoubtTwoMotedoMissionBuilder());

        builder.IsDestroy += () =>
        {
            return SceneDestroyFlag;
        };

        // Resetting after destruction means the next background panel built does not inherit a
        // true flag.
        builder.AfterDestroy += () =>
        {
            SceneDestroyFlag = false;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateDoubtTwoMotedoMissionBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        // The background covers the full display, and all score labels and buttons are its
        // children.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = new VFPosition(0, 0, 0);

        // The bargain corner button is added in both layouts, before the clear or unclear branch.
        builder.Children.Add(CreateBirgainCornerButtonBuilder());

        // Unclear only while the hurdle is strictly greater than the score; for example, hurdle
        // 1000 with score 1000 gives the clear layout.
        if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.DoubtTwoMotedoScore)
        {
            UnClearPartSetting(builder);
        }
        else
        {
            ClearPartsSetting(builder);
        }

        return builder;
    }

    /// <summary>
    /// The unclear layout adds the remaining-difference label and the appeal time and shop buttons.
    /// </summary>
    private void UnClearPartSetting(VFGameObjectBuilder builder)
    {
        builder.Sprite = DoubtTwoMotedoMissionAtlas.BgUnClear;
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(117, 85, 0)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-121, 85, 0)));
        builder.Children.Add(CreateDiffMotedoScoreLabelBuilder(new VFPosition(-51, 31, 0)));
        builder.Children.Add(CreateAppealTimeButtonBuilder());
        builder.Children.Add(CreateMotedoShopButtonBuilder());
    }

    /// <summary>
    /// The clear layout places the labels lower and offers only the challenge button.
    /// </summary>
    private void ClearPartsSetting(VFGameObjectBuilder builder)
    {
        builder.Sprite = DoubtTwoMotedoMissionAtlas.BgClear;
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(107, 45, 0)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-111, 45, 0)));
        builder.Children.Add(CreateChallengeButtonBuilder());
    }

    private IVFGameObjectBuilder CreateRequiredMotedoScoreLabelBuilder(VFPosition position)
    {
        // The required score is read once and has no UpdateText, so it stays fixed while shown.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RequiredMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleMotedoScore)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    private IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder(VFPosition position)
    {
        // The captured local holds the value last displayed, and UpdateText compares against it.
        var currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CurrentMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.magenta,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                // Null is returned while the session score equals the displayed one; otherwise the
                // cache is updated and a new message is built.
                if (currentMotedoScore == SessionManager.UserStatus.DoubtTwoMotedoScore)
                {
                    return null;
                }

                currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;
                return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
            }
        };
    }

    private IVFGameObjectBuilder CreateDiffMotedoScoreLabelBuilder(VFPosition position)
    {
        // The difference is clamped at zero; for example, hurdle 500 with score 620 gives -120,
        // which is shown as 0.
        var diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtTwoMotedoScore;
        if (diffMotedoScore < 0)
        {
            diffMotedoScore = 0;
        }

        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.DiffMotedoScoreLabel,
            Message = new VFMessage(StringUtil.FormatNumber(diffMotedoScore)),
            Position = position,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.magenta,
            Width = 220,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                if(diffMotedoScore == (SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtTwoMotedoScore))
                {
                    return null;
                }

                // Recomputed and clamped the same way as the initial value.
                diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtTwoMotedoScore;
                if (diffMotedoScore < 0)
                {
                    diffMotedoScore = 0;
                }

                return new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
            }
        };
    }

    private IVFGameObjectBuilder CreateChallengeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ChallengeButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.Challenge;
        builder.Position = new VFPosition(1, -85, 0);

        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // The clear button starts the clear sequence through DoubtTwoMotedoMissionBuildHelper
            // instead of changing scenes here.
            DoubtTwoMotedoMissionBuildHelper.ClearAnimation();
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.BirgainCornerButton;
        builder.Position = new VFPosition(2.0f, -259.0f, 0);

        // The incentive link is active only when SubmissionFlag is false and IncentiveOpenFlag is
        // true. Only that case attaches an OnClick handler; otherwise the button shows an "off"
        // texture and does nothing.
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Texture = new DlTexture("button_motedomission_link_incentive.png");
            builder.OnClick += () =>
            {
                var shopBuildHelper = new ShopBuildHelper();
                shopBuildHelper.CreateBirgainCorner(false);
            };

        }
        else
        {
            builder.Hover = Color.white;
            builder.Pressed = Color.white;
            builder.Normal = Color.white;

            // Uses the same strict comparison as the layout choice, so the off texture always
            // matches the displayed layout.
            if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.DoubtTwoMotedoScore)
            {
                builder.Texture = MotedoMissionTexture.UnclearIncentiveOff;
            }
            else
            {
                builder.Texture = MotedoMissionTexture.ClearIncentiveOff;
            }
        }

        return builder;
    }
    
    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.AppealTimeButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.AppealTime;
        builder.Position = new VFPosition(-116.5f, -80.5f, 0);

        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Leaves this scene for the appeal time scene.
            Scene.DoubtTwoAppealTime.Move();
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateMotedoShopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.MotedoShopButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.MotedoShop;
        builder.Position = new VFPosition(130, -68, 0);

        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            var shopBuildHelper = new ShopBuildHelper();
            // Both tab selections are cleared before CreateMotedoShop runs.
            SessionManager.Shop.IsEventMotedoTabSelect = false;
            SessionManager.Shop.IsStaminaTabSelect = false;
            shopBuildHelper.CreateMotedoShop(false);
        };

        return builder;
    }

    private IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
    {
        // Both flags are reset whenever this panel is built, so a true AnimationDestroyFlag from
        // an earlier run cannot remove the new panel at once.
        IsStartAnimationEnd = false;
        AnimationDestroyFlag = false;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        builder.Position = new VFPosition(0, 0, 0);
        
        builder.Children.Add(CreateStartPrefabBuilder());
        builder.Children.Add(CreateAnimationMaskPanel());

        // Becomes true when the prefab's animation end handler fires.
        builder.IsDestroy += () =>
        {
            return AnimationDestroyFlag;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateStartPrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameObject) => 
        {
            // The prefab must contain a VFAnimationController and an Animation among its children,
            // because both results are used without null checks.
            var animController = gameObject.GetComponentInChildren<VFAnimationController>();
            animController.OnAnimationEnd += () =>
            {
                IsStartAnimationEnd = true;
                AnimationDestroyFlag = true;
            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // The scene controller runs the coroutine, and AnimationCoroutine delays playback
            // briefly.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });

        var prefab = new DoubtTwoMotedoMissionStartPrefab();
        builder.Prefab = prefab;

        builder.NameAndDepth = Depth.AnimationPrefab;

        builder.UpdateScale += () =>
        {
            // The prefab's scale is fixed at one rather than being adapted to the screen.
            return Vector3.one;
        };

        return builder;
    }

    private IVFPanelBuilder CreateAnimationMaskPanel()
    {
        return new VFPanelBuilder{NameAndDepth = PanelDepth.EffectMask, Position = new VFPosition(0, 0, 0), Children = { CreateAnimationMaskBuilder() }};
    }

    private IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        // The mask has no sprite or texture and only spans the full display size.
        return new VFGameObjectBuilder {NameAndDepth = Depth.AnimationMask, Height = (int)ScreenUtil.DisplayHeight, Width = (int)ScreenUtil.DisplayWidth};
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // Playback starts after a 0.05-second wait.
        yield return new WaitForSeconds(.05f);

        // Plays the clip by its own name, so animation.clip must be set on the prefab.
        animation.Play(animation.clip.name);
    }
}
