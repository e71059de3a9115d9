/*
 * Builds the builder tree for the challenge top menu. Create resets the static flags, turns multi
 * mode off and requests the screen info; CreateAppealTimeTopPanel then wraps a full-screen
 * background whose children are the character with its comment, the start-button base with the
 * stamina icons, the score frames, the shop and help buttons and, during a fever, a banner. Layout
 * choices such as positions, which comment is shown and whether badges appear are read from
 * SessionManager once, when the builders are made. Per-frame callbacks read it again to refresh
 * labels, icon scale and alpha, and whether the multi button is enabled. IsShrink is shared by
 * every builder: the start buttons set it, the stamina icons' UpdateScale shrinks icons while it
 * is set, and AfterShrinkFinished clears it and moves on to the game scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑惑チャレンジメニュー画面UI生成ヘルパー
/// </summary>
public class DoubtTwoAppealTimeTopBuildHelper
{
    /// <summary>
    /// Read through the panel's IsDestroy callback on each poll; AfterDestroy sets it back to false
    /// together with IsShrink, so the next panel starts from a clean state.
    /// </summary>
    public static bool IsDestroy { get; set; }
    
    /// <summary>
    /// 押下時に縮小エフェクトが開始されているか
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// Used as NameAndDepth for every builder in this class. Members are numbered from 0 in
    /// declaration order, so Background is 0 and FeverBanner is 12; inserting or reordering a
    /// member changes the value of every later layer.
    /// </summary>
    private enum Depth
    {
        // 背景
        Background,
        // 疑惑ちゃん
        DoubtynaObjects,
        // 疑惑ちゃんのコメント
        CommentObjects,
        // 各種画像
        Base,
        // 各種フレーム
        Frame,
        // スタミナOff
        OffIcon,
        // スタミナOn
        OnIcon,
        // スタミナ余り表示
        StaminaCountBase,
        // 各種ボタン
        Button,
        // フィーバーアイコンBadgeOn
        FeverIconBadgeOn,
        // フィーバーアイコンBadgeOff
        FeverIconBadgeOff,
        // 各種文言
        Label,
        // フィーバー帯
        FeverBanner,
    }

    /// <summary>
    /// 生成時の初期化処理
    /// </summary>
    public static void Create()
    {
        // Both flags are static and outlive any one panel, so they are cleared before a new menu
        // is built.
        IsDestroy = false;
        IsShrink = false;
        
        // Single-play mode is the default; only the multi start button switches it on.
        SessionManager.DoubtTwoAppealTime.MultiMode = false;
        
        //疑惑チャレンジ(タイムアタック)画面情報取得API
        DoubtTwoAppealTimeHelper.GetAppealInfo(true);
    }
    
    /// <summary>
    /// 疑惑チャレンジメニュー画面UI生成
    /// </summary>
    /// <returns>疑惑チャレンジメニュー画面UI</returns>
    public static IVFPanelBuilder CreateAppealTimeTopPanel()
    {
        var builder = new VFPanelBuilder();
        // This is the panel depth, not a value of the private Depth enum used by the child
        // builders.
        builder.NameAndDepth = PanelDepth.AppealTimeTop;
        builder.Children.Add(CreateAppealTimeTopBuilder());

        // The lambda reads the static property on every poll, not its value at build time, so
        // setting IsDestroy later still reaches this panel.
        builder.IsDestroy += () => IsDestroy;
        // Runs once the panel is gone and leaves both flags false for the next Create.
        builder.AfterDestroy += () =>
        {
            IsDestroy = false;
            IsShrink = false;
        };

        return builder;
    }
    
    /// <summary>
    /// 疑惑チャレンジメニュー画面GameObjectUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateAppealTimeTopBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        // The background is the root of the tree; every other element is added as one of its
        // children.
        builder.Texture = DoubtTwoAppealTimeTexture.TopBackground;
        // 最大サイズで敷き詰める
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // The size is taken from the display at build time and is not updated afterwards.
        builder.LocalPosition = new VFPosition(VFPositionType.Center);

        // Children are added in this order, and each child's layer comes from its own Depth value.
        builder.Children.Add(CreateDoubtynaBodyBuilder());

        builder.Children.Add(CreateStartButtonBaseBuilder());
        builder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
        builder.Children.Add(CreateGapToGoalMotedoScoreFrameBuilder());
        builder.Children.Add(CreateCoinShopButtonBuilder());
        builder.Children.Add(CreateExplanationButtonBuilder());

        // FeverStartFlag is checked only here, at build time, so a fever that starts while the
        // menu is open adds no banner.
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }
        
        return builder;
    }
    
    /// <summary>
    /// 疑惑ちゃん体UI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.DoubtynaObjects;
        builder.Texture = DoubtTwoAppealTimeTexture.DoubtynaIcon;
        // Its comment child is placed relative to it and is chosen from the fever state when this
        // builder is made.
        builder.Position = new VFPosition(-132 , 200);

        // During a fever the plain comment texture is replaced by a base carrying the fever end
        // date and text labels.
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateDoubtynaFeverCommentBuilder());    
        }
        else
        {
            builder.Children.Add(CreateDoubtynaUsualCommentBuilder());
        }

        return builder;
    }

    /// <summary>
    /// 疑惑ちゃんコメントUI生成(通常時)
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CommentObjects;
        builder.Texture = DoubtTwoAppealTimeTexture.DoubtynaComment;
        builder.Position = new VFPosition(50, 193);
        
        return builder;
    }

    /// <summary>
    /// 疑惑ちゃんコメントUI生成(フィーバー時)
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CommentObjects;
        // Both labels below are children of this base, so their LocalPosition values (18 and -13)
        // are offsets from its centre.
        builder.Texture = DoubtTwoAppealTimeTexture.RandomCommentBase;
        builder.Position = new VFPosition(55, 193);
        builder.Children.Add(CreateFeverCommentLabelTopBuilder());
        builder.Children.Add(CreateFeverCommentLabelBottomBuilder());

        return builder;
    }

    /// <summary>
    /// 疑惑ちゃんコメントUI生成(フィーバー時) 上部
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateFeverCommentLabelTopBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.FeverEndDate);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.Height = 40;
        builder.Width = 250;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, 18);

        return builder;
    }

    /// <summary>
    /// 疑惑ちゃんコメントUI生成(フィーバー時) 下部
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateFeverCommentLabelBottomBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        // The fever text gets twice the height and up to two lines, below the date label.
        builder.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.FeverText);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.Height = 80;
        builder.Width = 250;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 2;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, -13);

        return builder;
    }

    /// <summary>
    /// スタートボタン土台UI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Texture = DoubtTwoAppealTimeTexture.StartButtonBase;
        // With a mission the base sits 17 lower (-55 instead of -38), the score frame 12 higher
        // and the shop button 14 lower. This leaves room for the gap-to-goal frame at y 50, which
        // is visible only when MissionFlag is set.
        if (SessionManager.DoubtTwoAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(0, -55);
        }
        else
        {
            builder.Position = new VFPosition(0, -38);
        }
        // The base holds both start buttons, one empty stamina slot per MaxStamina (each carrying
        // its lit icon) and the free-stamina counter.
        builder.Children.Add(CreateStartButtonBuilder());
        builder.Children.Add(CreateMultipleStartButtonBuilder());
        builder.Children.AddRange(CreateOffIconsBuilderList());
        builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        
        return builder;
    }

    /// <summary>
    /// スタートボタンUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.StartButton;
        builder.LocalPosition = new VFPosition(-110, 15);
        builder.SE = ResourceSE.SE_01;
        builder.Width = 181;
        builder.Children.Add(CreateButtonKiraBuilder());

        // Adds the press-scale effect to the created GameObject when the button is set up.
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // On success this never leaves the scene directly. It sets IsShrink and lets the lit
        // stamina icon's UpdateScale run the shrink, whose completion calls AfterShrinkFinished.
        builder.OnClick += () =>
        {
            // マルチモードにはしない
            SessionManager.DoubtTwoAppealTime.MultiMode = false;
            
            //現在残っているスタミナが1以上であるか
            if (DoubtTwoAppealTimeHelper.CheckStaminaEnough())
            {
                //スタミナゲージ縮小タスク起動
                IsShrink = true;
                // スタミナが0だった場合はここで減らさないと、
                // スタミナゲージ縮小演出中にプレイ状況確認APIが先に呼ばれてしまう為、
                // フリースタミナはここで減らしておく
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    // Here the play is paid for with free stamina, because no regular stamina is
                    // left.
                    SessionManager.UserStatus.FreeStamina -= 1;
                    // Icon indexes start at 1 and MultiMode is false, so with Stamina 0 no icon's
                    // UpdateScale meets the shrink condition and nothing would ever call
                    // AfterShrinkFinished. The scene move is therefore triggered right away.
                    AfterShrinkFinished();
                }
            }
            else
            {
                // The popup depends on coins: enough coins gives the stamina shortage popup,
                // otherwise the popup reporting both stamina and coins short.
                if (DoubtTwoAppealTimeHelper.CheckCoinEnough())
                {
                    //スタミナ不足ポップアップ表示
                    DoubtTwoAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
                }
                else
                {
                    //コインが0の場合
                    DoubtTwoAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
                }
            }

            // The tutorial step advances on every click in step TD12, whether or not the play
            // started or a popup was shown.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
            {
                MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart);
            }
        };
        
        // フィーバーが始まっている期間は限定アイコンを表示
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            // The badge is added only if the fever had already started when the button was built.
            builder.Children.Add(AppealTimeHelper.CreateFeverIcon(
                Depth.FeverIconBadgeOn,
                new VFPosition(-85, 39),
                AppealTimeAtlas.DoubtTwoFeverIcon));
        }

        // In tutorial step TD12 the click delegate, as it stands at this point, is handed to the
        // tutorial helper for its arrow step. The explanation popup is opened while the menu is
        // being built.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
        {
            MotedoMissionTutorialHelper.SetOnClickAction(
                MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2,
                builder.OnClick);

            DoubtTwoAppealTimePopupBuildHelper.CreateExplanationPopup();
        }

        return builder;
    }

    /// <summary>
    /// マルチスタートボタンUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateMultipleStartButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        // Unlike the single start button, this one sets Height (80) instead of Width.
        builder.Sprite = AppealTimeAtlas.DoubtTwoStartButtonMulti;
        builder.LocalPosition = new VFPosition(110, 15);
        builder.SE = ResourceSE.SE_01;
        builder.Height = 80;
        builder.Children.Add(CreateButtonKiraBuilder());

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // No stamina check is done here; the Update callback below disables the button when the
        // player cannot pay.
        builder.OnClick += () =>
        {
            SessionManager.DoubtTwoAppealTime.MultiMode = true;
            // Because MultiMode is now true, the UpdateScale of every lit stamina icon meets the
            // shrink condition, not only the last one.
            IsShrink = true;
            // マルチモードの場合は不足分をフリースタミナから消費する
            SessionManager.UserStatus.FreeStamina = SessionManager.UserStatus.FreeStamina - Math.Max(0, AppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
        }; 
        
        // フィーバーが始まっている期間は限定アイコンを表示
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(AppealTimeHelper.CreateFeverIcon(
                Depth.FeverIconBadgeOn,
                new VFPosition(-85, 39),
                AppealTimeAtlas.DoubtTwoFeverIconMulti));
        }

        // Runs each frame and replaces IsEnabled with a constant lambda. For example, a cost of 3
        // with Stamina 1 and FreeStamina 1 gives 2 < 3, so the button stays disabled until the
        // total reaches the cost.
        builder.Update += () =>
        {
            // チュートリアル中もしくは残りスタミナが足りない場合はマルチモード開始できない
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12 ||
                SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina < AppealTimeHelper.UseStaminaMultiple)
            {
                builder.IsEnabled = () => false;
            }
            else
            {
                builder.IsEnabled = () => true;
            }
        };

        return builder;
    }

    /// <summary>
    ///     KiraUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        // Both start buttons get this effect as a child, each with its own new prefab instance
        // under the same name.
        var builder = new VFPrefabBuilder();
        var prefab = new AppealTimeMultiStartButtonEffectPrefab();

        builder.Name = "AppealTimeMultiStartButtonEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition();

        return builder;
    }

    /// <summary>
    /// スタミナOff全体のUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var list = new List<IVFGameObjectBuilder>();

        // One slot per point of MaxStamina, with indexes starting at 1; a MaxStamina of 0 or less
        // yields an empty list.
        for (int i = 1; i <= SessionManager.DoubtTwoAppealTime.MaxStamina; i++)
        {
            list.Add(CreateOffIconBuilder(i));
        }

        return list;
    }

    /// <summary>
    /// スタミナOff一つ分のUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        // The slots are centred as a row and then moved 4 to the right. With MaxStamina 5 the
        // total width is 32*5 + 7*4 = 188 and slot 1 sits at -94 + 16 + 4 = -74. Each following
        // slot is 39 further on, giving x values of -74, -35, 4, 43 and 82, all at y -43.
        float iconWidth = 32;
        float spaceWidth = 7;
        float ioconUnitWidth = iconWidth + spaceWidth;
        //アイコン合計幅
        float iconTotalWidth = (iconWidth * SessionManager.DoubtTwoAppealTime.MaxStamina) + (spaceWidth * (SessionManager.DoubtTwoAppealTime.MaxStamina - 1));
        //スタミナ0アイコン中心
        float centerIcon0Px = -(iconTotalWidth / 2) + (iconWidth / 2) + 4f;
        //アイコンY座標
        float iconY = -43;

        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OffIcon,
            Texture = DoubtTwoAppealTimeTexture.StaminaOffIcon,
            LocalPosition = new VFPosition(centerIcon0Px + ioconUnitWidth * (index - 1), iconY),
            Children =
            {
                CreateStaminaOnIconBuilder(index)
            }
        };
    }
    
    /// <summary>
    /// スタミナOn一つ分のUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // The lambda below captures this local, so each icon keeps its own scale between frames.
        var scale = Vector3.one;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OnIcon;
        builder.Texture = DoubtTwoAppealTimeTexture.StaminaOnIcon;
        builder.LocalScale = scale;
        builder.LocalPosition = new VFPosition(0, 0);

        // Icons 1 to Stamina are lit; with Stamina 3 of 5, icons 4 and 5 are fully transparent and
        // the empty slots show through.
        builder.UpdateAlpha += () => SessionManager.UserStatus.Stamina >= iconIndex ? 1f : 0f;

        builder.UpdateScale += () =>
        {
            // 該当スタミナの最後かつ縮小演出中の場合は縮小演出を行う
            if ((SessionManager.UserStatus.Stamina == iconIndex
                || SessionManager.DoubtTwoAppealTime.MultiMode) && IsShrink)
            {
                // The returned scale is written back into the captured variable so the shrink
                // continues from it on the next frame; AfterShrinkFinished is passed along as the
                // completion callback.
                scale = DoubtTwoAppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
            }

            return scale;
        };

        return builder;
    }

    /// <summary>
    /// Reached either from the shrink callback or directly from the start button when Stamina is 0.
    /// It clears IsShrink so the icons stop shrinking, marks the start animation and moves to the
    /// challenge scene.
    /// </summary>
    private static void AfterShrinkFinished()
    {
        IsShrink = false;
        SessionManager.DoubtTwoAppealTime.IsStartAnimation = true;
        Scene.DoubtTwoAppealTime.Move();
    }

    /// <summary>
    /// 現在のモテ度枠UI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Texture = DoubtTwoAppealTimeTexture.TopCurrentMotedoScoreFrame;
        if (SessionManager.DoubtTwoAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(-2, 92);
        }
        else
        {
            builder.Position = new VFPosition(-2, 80);
        }
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder());

        return builder;
    }
    
    /// <summary>
    /// 現在のモテ度スコアUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // The score shown is cached in this local and shared with the UpdateText lambda below.
        var currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;

        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 25;
        builder.Height = 40;
        builder.Width = 150;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        // The font colour comes from the site colour hex string, as it does for the other labels
        // in this menu.
        builder.FontColor = SiteSettings.SiteColor.HexToColor();
        builder.LocalPosition = new VFPosition(55, 0);
        // Returning null leaves the current text as it is; a new message is built only when the
        // session score differs from the cached one.
        builder.UpdateText += () =>
        {
            // モテ度が変わっていない場合はテキストを更新しない
            if (currentMotedoScore == SessionManager.UserStatus.DoubtTwoMotedoScore)
            {
                return null;
            }

            currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return builder;
    }
    
    /// <summary>
    /// 目標までの差枠UI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Texture = DoubtTwoAppealTimeTexture.GapToGoalmotedoScoreFrame;
        builder.Position = new VFPosition(-1, 50);
        // Visibility follows MissionFlag every frame, but the number label is added only if the
        // flag was set at build time.
        builder.UpdateAlpha += () => SessionManager.DoubtTwoAppealTime.MissionFlag ? 1f : 0f;

        if (SessionManager.DoubtTwoAppealTime.MissionFlag)
        {
            builder.Children.Add(CreateGapToGoalMotedoScoreLabelBuilder());
        }

        return builder;
    }
    
    /// <summary>
    /// 目標までの差スコアUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreLabelBuilder()
    {
        // The gap is never shown below zero: a hurdle of 1000 with a score of 1200 gives -200,
        // which is shown as 0.
        var diffScore = SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtTwoMotedoScore;
        // 算出された差がマイナスだった場合は0とする
        if (diffScore < 0)
        {
            diffScore = 0;
        }

        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(StringUtil.FormatNumber(diffScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 23;
        builder.Height = 40;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = SiteSettings.SiteColor.HexToColor();
        builder.LocalPosition = new VFPosition(-85, 0);
        // The comparison uses the unclamped difference; when it differs, the difference is
        // recomputed, clamped and shown.
        builder.UpdateText += () =>
        {
            // モテ度が変わっていない場合はテキストを更新しない
            if (diffScore == SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtTwoMotedoScore)
            {
                return null;
            }

            diffScore = SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtTwoMotedoScore;
            // 算出された差がマイナスだった場合は0とする
            if (diffScore < 0)
            {
                diffScore = 0;
            }
            
            return new VFMessage(StringUtil.FormatNumber(diffScore));
        };

        return builder;
    }

    /// <summary>
    /// コインショップボタンUI生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Texture = DoubtTwoAppealTimeTexture.CoinShopButton;
        if (SessionManager.DoubtTwoAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(12.5f, -196);
        }
        else
        {
            builder.Position = new VFPosition(12.5f, -182);
        }
        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // The stamina tab flag is cleared before the shop is built so that it opens on the score
        // tab.
        builder.OnClick += () =>
        {
            //ショップ画面 モテ度タブ生成
            var helper = new ShopBuildHelper();
            SessionManager.Shop.IsStaminaTabSelect = false;
            helper.CreateMotedoShop(false);
        };

        return builder;
    }
    
    /// <summary>
    /// スタミナ回復アイテム所持数UI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        //スタミナ回復アイテム所持数
        var freeStamina = SessionManager.UserStatus.FreeStamina;

        //スタミナ回復アイテム所持数に応じたスケール
        var scale = Vector3.one;

        //スタミナ回復アイテム所持数が1つ以上持っているかどうか
        if (freeStamina > 0)
        {
            //スタミナ回復アイテムを1つ以上持っている場合
            scale = Vector3.one;
        }
        else
        {
            //スタミナ回復アイテムを持っていない場合
            scale = Vector3.zero;
        }

        // The frame uses a zero scale to hide itself when no free stamina is held, and a unit
        // scale otherwise.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StaminaCountBase;
        builder.Texture = DoubtTwoAppealTimeTexture.StaminaCountBase;
        builder.LocalPosition = new VFPosition(139, -42);
        builder.Children.Add(CreateFreeStaminaCountLabelBuilder());

        // The scale is worked out again only when FreeStamina differs from the count cached by
        // this closure, so a count that changes while the menu is open shows or hides the frame.
        builder.UpdateScale += () =>
        {
            if (freeStamina != SessionManager.UserStatus.FreeStamina)
            {
                freeStamina = SessionManager.UserStatus.FreeStamina;

                //スタミナ回復アイテム所持数が1つ以上持っているかどうか
                if (freeStamina > 0)
                {
                    //スタミナ回復アイテムを1つ以上持っている場合
                    scale = Vector3.one;
                }
                else
                {
                    //スタミナ回復アイテムを持っていない場合
                    scale = Vector3.zero;
                }
            }
            return scale;
        };

        return builder;
    }
    
    /// <summary>
    /// スタミナ回復アイテム所持数ラベルUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        //スタミナ回復アイテム所持数
        var freeStamina = SessionManager.UserStatus.FreeStamina;
        
        // This label keeps its own cached count, separate from the frame's, and compares against
        // it every frame.
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.Label;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Height = 30;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = SiteSettings.SiteColor.HexToColor();
        builder.LocalPosition = new VFPosition();

        //スタミナ回復アイテムを持っているかどうか
        if (freeStamina > 0)
        {
            //スタミナ回復アイテムを持ている場合
            builder.Message = new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
        }
        else
        {
            //スタミナ回復を持っていない場合
            builder.Message = new VFMessage(" ");
        }

        // Returning null keeps the current text; any change in FreeStamina rebuilds it as "+" and
        // the new count.
        builder.UpdateText += () =>
        {
            // スタミナが変わっていない場合はテキストを更新しない
            if (freeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }

            freeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
        };

        return builder;
    }
    
    /// <summary>
    ///     遊び方説明ボタンUI生成
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Texture = DoubtTwoAppealTimeTexture.ExplanationButton;
        builder.Position = new VFPosition(196, 317);
        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Opens the same explanation popup that step TD12 of the tutorial opens automatically when
        // the start button is built.
        builder.OnClick += () =>
        {
            DoubtTwoAppealTimePopupBuildHelper.CreateExplanationPopup();
        };

        return builder;
    }
    
    /// <summary>
    /// フィーバー帯UI生成(ゲーム画面上部に常時表示)
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        // Drawn on the highest Depth layer and placed 300 below the centre of the full-screen
        // background.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FeverBanner;
        builder.Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaTop;
        builder.LocalPosition = new VFPosition(0, -300);
        
        return builder;
    }
}
