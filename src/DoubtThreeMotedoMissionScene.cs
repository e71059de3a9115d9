/*
 * Builds the mission screen, which shows the player's score against the story's hurdle score and
 * offers different buttons depending on whether the hurdle is reached. PanelList puts a start
 * animation ahead of the header, footer and background while IsStartAnimationEnd is false. The
 * background picks its clear or unclear layout by comparing the two scores once, while the score
 * labels refresh themselves through UpdateText. Static flags coordinate with the helper class: the
 * end of the start animation sets IsStartAnimationEnd, the challenge button's ClearAnimation sets
 * SceneDestroyFlag to take down the background, and the end of the clear animation sets
 * IsStartAnimationEnd back to false.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;
public class DoubtThreeMotedoMissionScene : AbstractVFScene {
    private enum Depth {
        Background,
        CurrentMotedoScoreLabel,
        RequiredMotedoScoreLabel,
        DiffMotedoScoreLabel,
        ChallengeButton,
        Charm,
        BirgainCornerButton,
        AppealTimeButton,
        MotedoShopButton,
        AnimationPrefab,
        AnimationMask
    }
    /// <summary>
    /// True once the start animation has finished, so PanelList leaves it out. Set back to false by
    /// CreateStartAnimationMaskPanelBuilder and when the helper's clear animation ends.
    /// </summary>
    public static bool IsStartAnimationEnd;
    /// <summary>
    /// Polled by the start animation panel's IsDestroy. It is distinct from the helper class's
    /// field of the same name.
    /// </summary>
    public static bool AnimationDestroyFlag;
    /// <summary>
    /// Set by DoubtThreeMotedoMissionBuildHelper.ClearAnimation to remove the background panel.
    /// Reset by Init and after that panel is destroyed.
    /// </summary>
    public static bool SceneDestroyFlag;
    public override IVFResourceBGM BGM {
        get { return ResourceBGM.ADTBGM01;}
    }
    public override IList<IVFPanelBuilder> PanelList {
        get {
            // When shown, the start animation panel is added first, ahead of the header, footer
            // and background.
            var panelList = new List<IVFPanelBuilder>();

            if (!IsStartAnimationEnd) {
                //Beginアニメーション
                panelList.Add(CreateStartAnimationMaskPanelBuilder());
            }

            panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));
            panelList.Add(CreateBackgroundPanel());
            return panelList;
        }
    }
    public override void Init() {
        // Cleared so that a true left from an earlier visit does not destroy the new background
        // panel at once.
        SceneDestroyFlag = false;
        // IsFromBetweenStory is used up here: a true value is reset to false on entering the
        // scene.
        if (SessionManager.Story.IsFromBetweenStory) {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }
    private IVFPanelBuilder CreateBackgroundPanel() {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(CreateMotedoMissionBuilder());
        panel.IsDestroy += delegate { return SceneDestroyFlag; };
        // Reset after destruction so the flag does not carry over to the next build of this panel.
        panel.AfterDestroy += delegate { SceneDestroyFlag = false; };
        return panel;
    }
    private IVFGameObjectBuilder CreateMotedoMissionBuilder() {
        var panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.Background;
        panel.Height = (int)ScreenUtil.DisplayHeight;
        panel.Width = (int)ScreenUtil.DisplayWidth;
        panel.Position = new VFPosition(0, 0);

        // The bargain corner button is added in both layouts; everything else depends on the score
        // check below.
        panel.Children.Add(CreateBirgainCornerButtonBuilder());

        // Equal scores count as clear: with a hurdle of 1000, a score of 1000 takes the clear
        // branch and 999 the unclear one. The check runs once when the builder is made, so a later
        // score change does not switch layouts.
        if (SessionManager.Story.HurdleMotedoScore>SessionManager.UserStatus.DoubtThreeMotedoScore) {
            UnClearPartSetting(panel);
        } else {
            ClearPartsSetting(panel);
        }
        return panel;
    }
    private void UnClearPartSetting(VFGameObjectBuilder builder) {
        builder.Sprite = DoubtThreeMotedoMissionAtlas.BgUnClear;
        // The unclear layout adds the difference label and the appeal time and shop buttons, and
        // places the score labels higher than the clear layout does.
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(117, 85)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-121, 85)));
        builder.Children.Add(CreateDiffMotedoScoreLabelBuilder(new VFPosition(-51, 31)));
        builder.Children.Add(CreateAppealTimeButtonBuilder());
        //モテ度ショップボタン
        builder.Children.Add(CreateMotedoShopButtonBuilder());
    }
    private void ClearPartsSetting(VFGameObjectBuilder builder) {
        // The clear layout moves both score labels to y 45, with x at 107 and -111, and adds the
        // challenge button and charm instead of the unclear layout's buttons.
        builder.Sprite = DoubtThreeMotedoMissionAtlas.BgClear;
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(107, 45)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-111, 45)));
        builder.Children.Add(CreateChallengeButtonBuilder());
        builder.Children.Add(CreateCharmBuilder());
    }

    private IVFGameObjectBuilder CreateCharmBuilder() {
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.Charm,
            Sprite = DoubtThreeMotedoMissionAtlas.Charm,
            Position = new VFPosition(142.5f, -93.5f)
        };
    }

    /// <summary>
    /// Shows the hurdle score, formatted once. It has no UpdateText, so it does not refresh.
    /// </summary>
    private IVFGameObjectBuilder CreateRequiredMotedoScoreLabelBuilder(VFPosition position) {
        return new VFLabelBuilder() {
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
    private IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder(VFPosition position) {
        // Captured by the UpdateText lambda and updated there, so it always holds the last value
        // shown.
        var currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;

        return new VFLabelBuilder() {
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
            UpdateText = () => {
                // Returns null while the score matches the last value shown, and a new message
                // only when it has changed. For example, with 500 shown and the score now at 650,
                // it returns 650, formatted.
                if (currentMotedoScore == SessionManager.UserStatus.DoubtThreeMotedoScore) {
                    return null;
                }

                currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;
                return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
            }
        };
    }
    private IVFGameObjectBuilder CreateDiffMotedoScoreLabelBuilder(VFPosition position) {
        // The score still needed to reach the hurdle, floored at zero. A hurdle of 1000 with a
        // score of 800 gives 200; a score of 1200 gives -200, which becomes 0.
        var diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtThreeMotedoScore;
        if (diffMotedoScore < 0) {
            diffMotedoScore = 0;
        }
        return new VFLabelBuilder() {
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
            UpdateText = () => {
                // Compares against the raw difference; when it differs, the value is recomputed
                // and clamped the same way as at creation.
                if (diffMotedoScore == SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtThreeMotedoScore) {
                    return null;
                }

                diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.DoubtThreeMotedoScore;
                if (diffMotedoScore < 0) {
                    diffMotedoScore = 0;
                }
                return new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
            }
        };
    }
    private IVFGameObjectBuilder CreateChallengeButtonBuilder() {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.ChallengeButton;
        button.Sprite = MotedoMissionAtlas.Challenge;
        button.Position = new VFPosition(1f, -85f);
        button.Hover = Color.white;
        button.Pressed = Color.white;
        button.Normal = Color.white;
        button.SE = ResourceSE.SE_01;
        // Using white for hover, pressed and normal keeps the tint unchanged; press feedback comes
        // from the scale-up effect.
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += delegate {

            // Skips the clear popup and goes straight to the clear animation, which also removes
            // this background panel.
            DoubtThreeMotedoMissionBuildHelper.ClearAnimation();
        };
        return button;
    }
    private IVFGameObjectBuilder CreateBirgainCornerButtonBuilder() {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.BirgainCornerButton;
        button.Position = new VFPosition(2f, -259f);
        // A downloaded incentive texture and a click handler for the bargain corner are used only
        // when SubmissionFlag is false and IncentiveOpenFlag is true. Otherwise the button shows
        // an off texture that matches the clear state and has no click handler.
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag) {
            button.Texture = new DlTexture("button_motedomission_link_incentive.png");
            button.OnClick += delegate {
                ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
                //timer以外では常にfalse
                shopBuildHelper.CreateBirgainCorner(false);
            };
        } else {
            button.Hover = Color.white;
            button.Pressed = Color.white;
            button.Normal = Color.white;
            // Uses the same comparison as CreateMotedoMissionBuilder, so the off texture matches
            // the background layout.
            if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.DoubtThreeMotedoScore) {
                button.Texture =DoubtThreeMotedoMissionTexture.UnclearIncentiveOff;
            } else {
                button.Texture = DoubtThreeMotedoMissionTexture.ClearIncentiveOff;
            }
        }
        return button;
    }

    //アピールタイムボタン
    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder() {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.AppealTimeButton;
        button.Sprite = MotedoMissionAtlas.AppealTime;
        button.Position = new VFPosition(-116.5f, -80.5f);
        button.Hover = Color.white;
        button.Pressed = Color.white;
        button.Normal = Color.white;
        button.SE = ResourceSE.SE_01;
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += delegate {
            Scene.DoubtThreeAppealTime.Move();
        };
        return button;
    }
    private IVFGameObjectBuilder CreateMotedoShopButtonBuilder() {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.MotedoShopButton;
        button.Sprite = MotedoMissionAtlas.MotedoShop;
        button.Position = new VFPosition(130f, -68f);
        button.Hover = Color.white;
        button.Pressed = Color.white;
        button.Normal = Color.white;
        button.SE = ResourceSE.SE_01;
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += delegate {
            ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
            // Both tab flags are reset before the shop is opened from this button.
            SessionManager.Shop.IsEventMotedoTabSelect = false;
            SessionManager.Shop.IsStaminaTabSelect = false;
            shopBuildHelper.CreateMotedoShop(false);
        };
        return button;
    }

    private IVFPanelBuilder CreateStartAnimationMaskPanelBuilder() {
        // Reset so PanelList keeps adding the start animation until its end handler runs, and so a
        // true left from a previous run does not remove the panel at once.
        IsStartAnimationEnd = false;
        AnimationDestroyFlag = false;
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        panel.Position = new VFPosition(0, 0);
        panel.Children.Add(CreateStartPrefabBuilder());
        panel.Children.Add(CreateAnimationMaskPanel());
        panel.IsDestroy += delegate { return AnimationDestroyFlag; };
        return panel;
    }
    private IVFGameObjectBuilder CreateStartPrefabBuilder() {
        var prefab = new VFPrefabBuilder(gameObject => {

            var controller = gameObject.GetComponentInChildren<VFAnimationController>();
            // Marks the start animation as done so later PanelList reads leave it out, and lets
            // this panel's IsDestroy return true.
            controller.OnAnimationEnd += delegate {
                IsStartAnimationEnd = true;
                AnimationDestroyFlag = true;
            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // Run on the scene controller, because the prefab callback needs a MonoBehaviour to
            // host the delayed play.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        }) {
            Prefab = new MotedoMissionStartPrefab(),
            NameAndDepth = Depth.AnimationPrefab,
            UpdateScale = () => Vector3.one
        };
        return prefab;
    }
    /// <summary>
    /// An EffectMask panel holding a display-sized object with no sprite, placed in the same parent
    /// panel as the start prefab.
    /// </summary>
    private IVFPanelBuilder CreateAnimationMaskPanel() {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.EffectMask;
        panel.Position = new VFPosition(0, 0);
        panel.Children.Add(CreateAnimationMaskBuilder());
        return panel;
    }
    private IVFGameObjectBuilder CreateAnimationMaskBuilder() {
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
    }
    private static IEnumerator AnimationCoroutine(Animation animation) {
        // A 0.05-second delay, half of the 0.1 seconds the helper waits before playing the clear
        // animation.
        yield return new WaitForSeconds(0.05f);
        animation.Play(animation.clip.name);
    }
}
