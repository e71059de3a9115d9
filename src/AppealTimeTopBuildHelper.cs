/*
 * Builds the appeal-time top screen as a tree of panel and object builders, rooted in a
 * full-screen background whose children are the character and comment, the start buttons with
 * their stamina icons, the score frames, and the shop and explanation buttons. Most layout choices
 * are fixed at build time from SessionManager flags such as MissionFlag and FeverStartFlag, while
 * per-frame callbacks keep labels, icon visibility, scales and button state in step with the
 * user's stamina and score. Two static flags are shared across calls: IsDestroy is polled by the
 * panel to decide when to close, and IsShrink is set by the start buttons and read by the stamina
 * icons, which animate a shrink and then call AfterShrinkFinished to start the scene move. Labels
 * keep their last shown value in a captured local and return null from UpdateText while it still
 * matches the session value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeTopBuildHelper
{
    // =========================================
    // Enums
    // =========================================
    private enum Depth
    {
        // 背景
        Background = 0x00,

        // ドウティーナ配置
        DoubtynaObjects = 0x01,

        // 吹き出し
        CommentObjects = 0x2,

        // 開始ボタン周辺(擬似テクスチャ)
        Base = 0x3,

        // モテドスコア表示枠
        Frame = 0x4,

        // スタミナオフアイコン
        OffIcon = 0x5,

        // スタミナオンアイコン
        OnIcon = 0x6,

        // スタミナ数表示欄
        StaminaCountBase = 0x7,

        // ボタン
        Button = 0x8,

        //フィーバー演出
        FeverIconBadgeOn = 0x09,

        /// <summary>
        /// No shown code in this class uses this value.
        /// </summary>
        FeverIconBadgeOff = 0x0A,

        /// <summary>
        /// Every label in this class uses this one depth, whatever its parent.
        /// </summary>
        Label = 0x0B,

        /// <summary>
        /// This is the highest value in the enum.
        /// </summary>
        FeverBanner = 0x0C,
    }
    
    // =========================================
    // AssignmentProperties
    // =========================================
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// Set to true by either start button. It is cleared by AfterShrinkFinished, Create and the
    /// panel's AfterDestroy. Each stamina on-icon reads it on every scale update to decide whether
    /// to keep shrinking.
    /// </summary>
    private static bool IsShrink { get; set; }

    // =========================================
    // Initializer
    // =========================================
    public static void Create()
    {
        // These statics outlive any one panel, so they are reset here to stop a leftover true
        // value from closing or shrinking a new screen.
        IsDestroy = false;
        IsShrink = false;

        // Single-play mode is the default until the multiple start button is pressed.
        SessionManager.AppealTime.MultiMode = false;

        AppealTimeHelper.GetAppealInfo(true);
    }

    public static IVFPanelBuilder CreateAppealTimeTopPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeTop,
        };
        builder.Children.Add(CreateAppealTimeTopBuilder());

        // The panel polls this delegate, so setting the public static IsDestroy to true from
        // anywhere closes the screen.
        builder.IsDestroy += delegate
        {
            return IsDestroy;
        };
        builder.AfterDestroy += delegate
        {
            // Cleared after destruction so the next panel built starts closed to neither destroy
            // nor shrink.
            IsDestroy = false;
            IsShrink = false;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateAppealTimeTopBuilder()
    {
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = AppealTimeTexture.TopBackground,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
        };
        // Children are added in this order; their draw order comes from each child's Depth value.
        background.Children.Add(CreateDoubtynaBodyBuilder());
        background.Children.Add(CreateStartButtonBaseBuilder());

        background.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
        background.Children.Add(CreateGapToGoalMotedoScoreFrameBuilder());

        background.Children.Add(CreateCoinShopButtonBuilder());

        background.Children.Add(CreateExplanationButtonBuilder());

        // FeverStartFlag is read only once, when the tree is built, so a later change to it does
        // not add or remove the banner.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            background.Children.Add(CreateFeverBannerAreaBuilder());
        }

        return background;
    }

    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        var body = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DoubtynaObjects,
            Sprite = AppealTimeAtlas.DoubtynaIcon,
            Position = new VFPosition(-132, 200),
        };
        // Only one of the two comment bubbles is attached: the fever bubble with its two labels,
        // or the usual static comment sprite.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            body.Children.Add(CreateDoubtynaFeverCommentBuilder());
        }
        else
        {
            body.Children.Add(CreateDoubtynaUsualCommentBuilder());
        }

        return body;
    }

    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentObjects,
            Sprite = AppealTimeAtlas.DoubtynaComment,
            Position = new VFPosition(50, 193),
        };
    }

    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        var feverBase = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentObjects,
            Sprite = AppealTimeAtlas.RandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 285,
            Position = new VFPosition(55, 193),
        };
        // The top label shows FeverEndDate on one line and the bottom label shows FeverText on up
        // to two lines. They are stacked at y 18 and y -13 inside the 100-unit-high sliced base.
        feverBase.Children.Add(CreateFeverCommentLabelTopBuilder());
        feverBase.Children.Add(CreateFeverCommentLabelBottomBuilder());
        return feverBase;
    }

    private static IVFGameObjectBuilder CreateFeverCommentLabelTopBuilder()
    {
        var feverLabelTop = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.AppealTime.FeverEndDate),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 40,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, 18),
        };
        return feverLabelTop;
    }

    private static IVFGameObjectBuilder CreateFeverCommentLabelBottomBuilder()
    {
        var feverLabelBottom = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.AppealTime.FeverText),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 80,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, -13),
        };
        return feverLabelBottom;
    }

    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        var startBase = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Sprite = AppealTimeAtlas.StartButtonBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 132,
            Width = 480,
        };
        // With MissionFlag set, the gap-to-goal frame is also shown and this base sits 17 units
        // lower (-55 instead of -38).
        if (SessionManager.AppealTime.MissionFlag)
        {
            startBase.Position = new VFPosition(0, -55);
        }
        else
        {
            startBase.Position = new VFPosition(0, -38);
        }
        startBase.Children.Add(CreateStartButtonBuilder());
        startBase.Children.Add(CreateMultipleStartButtonBuilder());
        // One off-icon is added per point of MaxStamina, and each one carries its own on-icon
        // child.
        startBase.Children.AddRange(CreateOffIconsBuilderList());
        startBase.Children.Add(CreateFreeStaminaCountFrameBuilder());
        return startBase;
    }

    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        var startButton = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.StartButton,
            LocalPosition = new VFPosition(-110, 15),
            SE = ResourceSE.SE_01,
            Width = 181,
        };
        startButton.Children.Add(CreateButtonKiraBuilder());

        // 押した感じのエフェクト
        startButton.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // This handler starts a single play. If stamina is enough it raises IsShrink so the filled
        // icon at the current Stamina index animates and then calls AfterShrinkFinished. If
        // Stamina is 0, no on-icon is visible and none matches Stamina == iconIndex, so nothing
        // would shrink. One FreeStamina is spent instead and the scene move is started at once. If
        // stamina is short, the popup shown depends on whether coins are enough.
        startButton.OnClick += delegate
        {
            SessionManager.AppealTime.MultiMode = false;
            if (AppealTimeHelper.CheckStaminaEnough())
            {
                IsShrink = true;
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            }
            else if (AppealTimeHelper.CheckCoinEnough())
            {
                AppealTimePopupBuildHelper.CreateStaminaShortagePopup();
            }
            else
            {
                AppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
            }

            // The tutorial step advances on any click, whether or not the play actually started.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
            {
                MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart);
            }
        };

        if (SessionManager.AppealTime.FeverStartFlag)
        {
            startButton.Children.Add(AppealTimeHelper.CreateFeverIcon(
                Depth.FeverIconBadgeOn,
                new VFPosition(-85, 39),
                AppealTimeAtlas.FeverIcon));
        }

        // During tutorial step TD12, this button's current click delegate is handed to the
        // tutorial helper, and the explanation popup opens while the button is being built.
        // OnClick is passed after its handler was added above, so the tutorial runs the same
        // logic.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
        {
            MotedoMissionTutorialHelper.SetOnClickAction(
                MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2, startButton.OnClick);
                
            AppealTimePopupBuildHelper.CreateExplanationPopup();
        }

        return startButton;
    }

    private static IVFGameObjectBuilder CreateMultipleStartButtonBuilder()
    {
        var multipleStartButton = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.StartButtonMulti,
            LocalPosition = new VFPosition(110, 15),
            SE = ResourceSE.SE_01,
            Height = 80,
        };
        multipleStartButton.Children.Add(CreateButtonKiraBuilder());

        // 押した感じのエフェクト
        multipleStartButton.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // No stamina check is made here, because the Update callback below disables the button
        // when stamina is short. FreeStamina covers only the shortfall beyond Stamina. With
        // UseStaminaMultiple 5 and Stamina 3, FreeStamina drops by 2. With Stamina 7, Math.Max
        // gives 0 and FreeStamina is untouched. MultiMode lets every on-icon take part in the
        // shrink.
        multipleStartButton.OnClick += delegate
        {
            SessionManager.AppealTime.MultiMode = true;
            IsShrink = true;
            SessionManager.UserStatus.FreeStamina -=
                Math.Max(0, AppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
        };

        if (SessionManager.AppealTime.FeverStartFlag)
        {
            multipleStartButton.Children.Add(AppealTimeHelper.CreateFeverIcon(
                Depth.FeverIconBadgeOn,
                new VFPosition(-85, 39),
                AppealTimeAtlas.FeverIconMulti));
        }

        // IsEnabled is reassigned on every update. The button is off during tutorial step TD12 or
        // when Stamina plus FreeStamina is below UseStaminaMultiple; for example, 3 plus 1 is
        // below 5, so it is disabled.
        multipleStartButton.Update += delegate
        {
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12 ||
                SessionManager.UserStatus.Stamina +
                SessionManager.UserStatus.FreeStamina < AppealTimeHelper.UseStaminaMultiple)
            {
                multipleStartButton.IsEnabled = delegate
                {
                    return false;
                };
            }
            else
            {
                multipleStartButton.IsEnabled = delegate
                {
                    return true;
                };
            }
        };

        return multipleStartButton;
    }

    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        // Each call makes a new prefab builder, so each start button gets its own effect instance
        // at its centre.
        var kira = new VFPrefabBuilder
        {
            Name = "AppealTimeMultiStartButtonEffect",
            Prefab = new AppealTimeMultiStartButtonEffectPrefab(),
            LocalPosition = new VFPosition(0.0f, 0.0f, 0.0f),
        };

        return kira;
    }

    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var offIcons = new List<IVFGameObjectBuilder>();
        // Indexes run from 1 to MaxStamina inclusive, and that range matches the Stamina >=
        // iconIndex test on the on-icons. A MaxStamina of zero or less yields an empty list.
        for (int iconIndex = 1; iconIndex <= SessionManager.AppealTime.MaxStamina; iconIndex++)
        {
            offIcons.Add(CreateOffIconBuilder(iconIndex));
        }

        return offIcons;
    }

    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        var margin = 7.0f;
        var spriteWidth = 32.0f;
        var slotWidth = spriteWidth + margin;
        // The icons are centred as a row and then shifted 4 units right. With MaxStamina 5,
        // totalWidth is 32*5 + 7*4 = 188 and baseX is -94 + 16 + 4 = -74. At 39 units per slot,
        // the icons sit at x -74, -35, 4, 43 and 82.
        var totalWidth = spriteWidth * SessionManager.AppealTime.MaxStamina + margin * (
                             SessionManager.AppealTime.MaxStamina - 1);
        var baseX = -(totalWidth / 2) + spriteWidth / 2 + 4;

        // ボタン下の数値フレームにかからない位置なので調整
        var baseY = -43;

        var offIcon =
            new VFGameObjectBuilder
            {
                NameAndDepth = Depth.OffIcon,
                Sprite = AppealTimeAtlas.StaminaOffIcon,
                LocalPosition = new VFPosition((baseX + slotWidth * (index - 1)), baseY),
                Children =
                {
                    CreateStaminaOnIconBuilder(index),
                },
            };

        return offIcon;
    }

    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // This local is captured by the UpdateScale closure and kept between frames, so each
        // shrink step builds on the last one.
        var scale = Vector3.one;
        var onIcon = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OnIcon,
            Sprite = AppealTimeAtlas.StaminaOnIcon,
            LocalScale = scale,
            LocalPosition = new VFPosition(0, 0),
        };

        // スタミナがこのアイコンの番号以上なら表示
        onIcon.IsVisible += delegate
        {
            return SessionManager.UserStatus.Stamina >= iconIndex;
        };

        onIcon.UpdateScale += delegate
        {
            // In single mode only the icon numbered the same as the current Stamina, the last
            // filled one, shrinks. In multi mode every on-icon runs the shrink while IsShrink is
            // set.
            if (SessionManager.UserStatus.Stamina == iconIndex ||
                SessionManager.AppealTime.MultiMode)
            {
                // 表示中に減少判定があった場合
                if (IsShrink)
                {
                    // AppealTimeHelper returns the next scale and is given AfterShrinkFinished as
                    // its completion callback.
                    scale = AppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
                }
            }

            return scale;
        };

        return onIcon;
    }

    /// <summary>
    /// This runs either from the shrink callback or directly from the single start click when
    /// Stamina is 0. IsShrink is cleared first so the icons stop shrinking, and then the
    /// start-animation flag is set before the scene move.
    /// </summary>
    private static void AfterShrinkFinished()
    {
        IsShrink = false;
        SessionManager.AppealTime.IsStartAnimation = true;
        Scene.AppealTime.Move();
    }

    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var scoreFrame = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.TopCurrentMotedoScoreFrame,
        };
        // The current-score frame sits 12 units higher with MissionFlag (y 92 against 80), above
        // the gap frame at y 50.
        if (SessionManager.AppealTime.MissionFlag)
        {
            scoreFrame.Position = new VFPosition(-2, 92);
        }
        else
        {
            scoreFrame.Position = new VFPosition(-2, 80);
        }

        scoreFrame.Children.Add(CreateCurrentMotedoScoreLabelBuilder());

        return scoreFrame;
    }

    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // The score is captured once. UpdateText compares it with the live score each time and
        // rebuilds the formatted text only when the two differ.
        var currentMotedoScore = SessionManager.UserStatus.MotedoScore;
        var scoreLabel = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
            Font = ResourceFont.MainFont,
            FontSize = 25,
            Height = 40,
            Width = 150,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(55, 0),
        };
        scoreLabel.UpdateText += delegate
        {
            if (currentMotedoScore == SessionManager.UserStatus.MotedoScore)
            {
                return null;
            }
            currentMotedoScore = SessionManager.UserStatus.MotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return scoreLabel;
    }

    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreFrameBuilder()
    {
        var scoreFrame = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.GapToGoalmotedoScoreFrame,
            Position = new VFPosition(-1, 50),
        };
        // Visibility follows MissionFlag on every frame, but the label child is added only if
        // MissionFlag is true at build time.
        scoreFrame.IsVisible += delegate
        {
            return SessionManager.AppealTime.MissionFlag;
        };
        if (SessionManager.AppealTime.MissionFlag)
        {
            scoreFrame.Children.Add(CreateGapToGoalMotedoScoreLabelBuilder());
        }

        return scoreFrame;
    }

    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreLabelBuilder()
    {
        // The remaining gap is clamped at zero. A hurdle of 1000 and a score of 1200 show 0, not
        // -200.
        var diffScore = SessionManager.AppealTime.MotedoHurdle -
                        SessionManager.UserStatus.MotedoScore;
        if (diffScore < 0)
        {
            diffScore = 0;
        }

        var scoreLabel = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.FormatNumber(diffScore)),
            Font = ResourceFont.MainFont,
            FontSize = 23,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(-85, 0),
        };
        scoreLabel.UpdateText += delegate
        {
            // This compares against the raw, unclamped difference. Once the score passes the
            // hurdle, the stored 0 no longer matches, so a new "0" message is returned on each
            // update.
            if (diffScore ==
                SessionManager.AppealTime.MotedoHurdle -
                SessionManager.UserStatus.MotedoScore)
            {
                return null;
            }

            diffScore = SessionManager.AppealTime.MotedoHurdle -
                        SessionManager.UserStatus.MotedoScore;
            if (diffScore < 0) { diffScore = 0; }

            return new VFMessage(StringUtil.FormatNumber(diffScore));
        };

        return scoreLabel;
    }

    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        var ShopButton = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.CoinShopButton,
        };
        if (SessionManager.AppealTime.MissionFlag)
        {
            ShopButton.Position = new VFPosition(12.5f, -196);
        }
        else
        {
            ShopButton.Position = new VFPosition(12.5f, -182);
        }

        ShopButton.SE = ResourceSE.SE_01;

        ShopButton.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        ShopButton.OnClick += delegate
        {
            var shopBuildHelper = new ShopBuildHelper();
            // The stamina tab is deselected before the shop opens, and CreateMotedoShop is called
            // with false.
            SessionManager.Shop.IsStaminaTabSelect = false;
            shopBuildHelper.CreateMotedoShop(false);
        };

        return ShopButton;
    }

    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        // The frame starts at scale one when FreeStamina is positive and at zero otherwise, which
        // hides it together with its label child.
        var freeStamina = SessionManager.UserStatus.FreeStamina;
        var scale = Vector3.one;
        if (freeStamina > 0)
        {
            scale = Vector3.one;
        }
        else
        {
            scale = Vector3.zero;
        }

        var numberFrame = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = AppealTimeAtlas.StaminaCountBase,
            LocalPosition = new VFPosition(139, -42)
        };
        numberFrame.Children.Add(CreateFreeStaminaCountLabelBuilder());

        // The scale is recomputed only when FreeStamina has changed since the last check.
        // Otherwise the cached scale is returned.
        numberFrame.UpdateScale += delegate
        {
            if (freeStamina != SessionManager.UserStatus.FreeStamina)
            {
                freeStamina = SessionManager.UserStatus.FreeStamina;
                if (freeStamina > 0)
                {
                    scale = Vector3.one;
                }
                else
                {
                    scale = Vector3.zero;
                }
            }

            return scale;
        };

        return numberFrame;
    }

    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        var freeStamina = SessionManager.UserStatus.FreeStamina;
        var countLabel = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0, 0),
        };
        // The first text is "+" and the count, or a single space when there is none.
        if (freeStamina > 0)
        {
            countLabel.Message =
                new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
        }
        else
        {
            countLabel.Message = new VFMessage(" ");
        }

        // After a change the "+" prefix is always added, even for 0. For example, going from 1 to
        // 0 gives "+0", but the parent frame's scale drops to zero at that moment and hides it.
        countLabel.UpdateText += delegate
        {
            if (freeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }

            freeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
        };

        return countLabel;
    }

    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        var explanationButton = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.ExplanationButton,
            Position = new VFPosition(196, 317),
            SE = ResourceSE.SE_01
        };

        explanationButton.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        explanationButton.OnClick += delegate
        {
            // This opens the same explanation popup that tutorial step TD12 opens on its own while
            // the start button is built.
            AppealTimePopupBuildHelper.CreateExplanationPopup();
        };

        return explanationButton;
    }

    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var feverBanner = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverBanner,
            Texture = AppealTimeTexture.FeverBannerAreaTop,
            LocalPosition = new VFPosition(0, -300.0f),
        };

        return feverBanner;
    }
}
