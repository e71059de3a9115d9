/*
 * Builds the result screen shown after an appeal round. It is a static helper that assembles a
 * tree of builders: a background, a character image, a result icon, single and multi restart
 * buttons over a row of stamina icons, a comment box, two score frames, a TOP button and an
 * optional fever banner. Most values are read from SessionManager when each builder is created, so
 * session data must already be set when the panel is built. Two static flags are shared between
 * the panel and its children. IsDestroy tells the panel to tear down. IsShrink is set by the
 * restart buttons and drives the stamina icon shrink animation. When the shrink finishes,
 * AfterShrinkFinished clears IsShrink and moves to the appeal scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoubtTwoAppealTimeResultBuildHelper
{
    /// <summary>
    /// Builders pass these members as NameAndDepth. Several builders share one member: Base for the
    /// button base and the comment base, Frame for both score frames, Button for all three buttons,
    /// and Label for every label.
    /// </summary>
    private enum Depth
    {
        Background,
        RandomChara,
        ResultObjects,
        Base,
        Frame,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,
        FeverIconBadgeOff,
        FeverIcon,
        Label,
        FeverBanner
    }

    /// <summary>
    /// ディスプレイObjectを削除するか
    /// </summary>
    public static bool IsDestroy { get; set; }
    
    /// <summary>
    /// 直前の問題の種類
    /// </summary>
    public static int CurrentQuestionType { get; set; }

    /// <summary>
    /// スタミナカウントをシュリンクさせるか
    /// </summary>
    static bool IsShrink { get; set; }

    /// <summary>
    /// Resets both flags before a new showing, so a stale true value left from an earlier panel
    /// cannot tear this one down at once or start a shrink. It then requests the appeal info with
    /// false.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;
        IsShrink = false;

        DoubtTwoAppealTimeHelper.GetAppealInfo(false);
    }

    /// <summary>
    /// 自信度アピールタイム結果画面らパネルビルダーを生成
    /// </summary>
    /// <returns></returns>
    public static LANNEZO.Core.IVFPanelBuilder CreateAppealTimeResultPanel()
    {
        var panelBuilder = new LANNEZO.Core.VFPanelBuilder();
        
        // The panel is named and layered by PanelDepth.AppealTimeResult and holds the whole screen
        // as a single child.
        panelBuilder.NameAndDepth = PanelDepth.AppealTimeResult;
        panelBuilder.Children.Add(CreateAppealTimeResultBuilder());

        // The panel's destroy condition reads the static flag, so the TOP button's click (which
        // sets IsDestroy true) is what closes it. AfterDestroy clears both flags so the next panel
        // starts clean.
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () =>
        {
            IsDestroy = false;
            IsShrink = false;
        };

        return panelBuilder;
    }

    /// <summary>
    /// 自信度アピールタイム結果ビルダーを生成
    /// </summary>
    /// <returns></returns>
    static LANNEZO.Core.IVFGameObjectBuilder CreateAppealTimeResultBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Background;
        // Only SuccessType.Good selects the good background. Every other value falls through to
        // the excellent background, and the same Good-or-else split is used for the result icon
        // and the fever banner.
        if (SessionManager.DoubtTwoAppealTime.SuccessType == (int)DoubtTwoAppealTimeHelper.SuccessType.Good)
        {
            builder.Texture = DoubtTwoAppealTimeTexture.ResultGoodBackground;
        } else
        {
            builder.Texture = DoubtTwoAppealTimeTexture.ResultExcellentBackground;
        }
        // The background is stretched to the full display size and centred, and every other
        // element is placed as its child.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(LANNEZO.Core.VFPositionType.Center);

        // The children are added in this order. The fever banner is added last and only when
        // FeverStartFlag is set at build time.
        builder.Children.Add(CreateRandomCharaBuilder());
        builder.Children.Add(CreateResultIconBuilder());
        builder.Children.Add(CreateAppealAgainButtonBaseBuilder());
        builder.Children.Add(CreateRandomCommentBaseBuilder());
        builder.Children.Add(CreateGotMotedoScoreFrameBuilder());
        builder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
        builder.Children.Add(CreateTopButtonBuilder());

        // FEVERスタート演出がある場合
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }

        // Building the screen during tutorial step TD12 also sets the tutorial number to the TD12
        // mission clear step as a side effect.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
        {
            MotedoMissionTutorialHelper.SetTutorialNumber(
                MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear);
        }

        return builder;
    }

    /// <summary>
    /// ランダムキャラクター
    /// </summary>
    /// <returns></returns>
    static LANNEZO.Core.IVFGameObjectBuilder CreateRandomCharaBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RandomChara;
        builder.Texture = new DlTexture(SessionManager.DoubtTwoAppealTime.IconFileName);
        // Only a Good result with CurrentQuestionType 1 uses (145, -29). A Good result with any
        // other question type and any non-Good result both use (119, 50).
        if (SessionManager.DoubtTwoAppealTime.SuccessType == (int)DoubtTwoAppealTimeHelper.SuccessType.Good)
        {
            if (CurrentQuestionType == 1)
            {
                // 通常問題
                builder.Position = new LANNEZO.Core.VFPosition(145f, -29f);
            }
            else
            {
                // ボスラッシュ
                builder.Position = new LANNEZO.Core.VFPosition(119f, 50f);
            }
        }
        else
        {
            // 結果がGREATの場合
            builder.Position = new LANNEZO.Core.VFPosition(119f, 50f);
        }

        return builder;
    }

    /// <summary>
    /// 正解・不正解アイコン
    /// </summary>
    /// <returns></returns>
    static LANNEZO.Core.IVFGameObjectBuilder CreateResultIconBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ResultObjects;
        // The texture follows the result. The position is (2, 163) only for a Good result with
        // question type 1, and (-87, 163) in every other case.
        if (SessionManager.DoubtTwoAppealTime.SuccessType == (int)DoubtTwoAppealTimeHelper.SuccessType.Good)
        {
            builder.Texture = DoubtTwoAppealTimeTexture.ResultGoodIcon;
            if (CurrentQuestionType == 1)
            {
                builder.Position = new LANNEZO.Core.VFPosition(2f, 163f);
            }
            else
            {
                builder.Position = new LANNEZO.Core.VFPosition(-87f, 163f);
            }
        }
        else
        {
            builder.Texture = DoubtTwoAppealTimeTexture.ResultExcellentIcon;
            builder.Position = new LANNEZO.Core.VFPosition(-87f, 163f);
        }

        return builder;
    }

    /// <summary>
    /// スタートボタンベース
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateAppealAgainButtonBaseBuilder()
    {
        // ベース
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        // The base holds both restart buttons and one OFF icon per point of MaxStamina.
        builder.NameAndDepth = Depth.Base;
        builder.Texture = DoubtTwoAppealTimeTexture.StartButtonBase;
        builder.Width = 480;
        builder.Position = new LANNEZO.Core.VFPosition(0f, -201f);

        // The free stamina frame is added only if FreeStamina is above zero when the screen is
        // built. Its label updates later, but the frame is never added afterwards if free stamina
        // becomes positive.
        builder.Children.Add(CreateAppealAgainButtonBuilder());
        builder.Children.Add(CreateAppealAgainMultipleButtonBuilder());
        builder.Children.AddRange(CreateOffIconsBuilderList());

        // フリースタミナ付与
        if (SessionManager.UserStatus.FreeStamina > 0)
            builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        return builder;
    }

    /// <summary>
    /// スタートボタン
    /// </summary>
    /// <returns></returns>
    static LANNEZO.Core.IVFGameObjectBuilder CreateAppealAgainButtonBuilder()
    {
        //　ボタン
        var builder = new LANNEZO.Core.VFButtonBuilder();
        // The single button sits at x -110 and the multi button at x +110 on the same base, and
        // both use the Button depth.
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.AppealAgainButton;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-110f, 15f);
        builder.SE = ResourceSE.SE_01;

        builder.Children.Add(CreateButtonKiraBuilder());
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // MultiMode is cleared first so the shrink step runs on a single icon. With enough
        // stamina, IsShrink starts the shrink on the icon whose index equals Stamina. If Stamina
        // is 0 there is no icon with index 0, because icons are numbered from 1, so nothing would
        // shrink or call back. In that case one free stamina is used and AfterShrinkFinished is
        // called directly. Without enough stamina, the coin check picks which shortage popup to
        // show.
        builder.OnClick += () =>
        {
            // 通常起動
            SessionManager.DoubtTwoAppealTime.MultiMode = false;
            if (DoubtTwoAppealTimeHelper.CheckStaminaEnough())
            {
                IsShrink = true;

                // ちょうどスタミナ０のとき。
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            }
            else if(DoubtTwoAppealTimeHelper.CheckCoinEnough())
            {
                // スタミナ不足
                DoubtTwoAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
            }
            else
            {
                DoubtTwoAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
            }
        };

        // FEVER開始演出がある場合
        if(SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            // When a fever start is pending, a fever badge is placed on the button's upper left.
            builder.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn
                , new LANNEZO.Core.VFPosition(-85f, 39f), AppealTimeAtlas.DoubtTwoFeverIcon));
        }

        return builder;
    }


    /// <summary>
    /// スタートボタン　マルチ版
    /// </summary>
    /// <returns></returns>
    static LANNEZO.Core.IVFGameObjectBuilder CreateAppealAgainMultipleButtonBuilder()
    {
        //　ボタン
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.DoubtTwoAppealAgainButtonMulti;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(110f, 15f);
        builder.SE = ResourceSE.SE_01;

        builder.Children.Add(CreateButtonKiraBuilder());
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // This click does no stamina check of its own, because the Update handler below disables
        // the button whenever Stamina plus FreeStamina is below UseStaminaMultiple. Free stamina
        // covers only the shortfall. If UseStaminaMultiple were 5 and Stamina 3, FreeStamina drops
        // by 2. With Stamina 7, Max(0, -2) is 0 and FreeStamina is unchanged.
        builder.OnClick += () =>
        {
            //　マルチ起動
            SessionManager.DoubtTwoAppealTime.MultiMode = true;
            IsShrink = true;
            SessionManager.UserStatus.FreeStamina = SessionManager.UserStatus.FreeStamina
                - Math.Max(0, AppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
        };

        // FEVER開始演出がある場合
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn
                , new LANNEZO.Core.VFPosition(-85f, 39f), AppealTimeAtlas.DoubtTwoFeverIconMulti));
        }

        // The enabled state is checked again on every update, so the button turns on or off as
        // stamina or free stamina changes while the screen is shown.
        builder.Update += () =>
        {
            if(SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina < 
                AppealTimeHelper.UseStaminaMultiple)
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
    /// ボタン演出。
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        // The sparkle prefab is added as a child of both restart buttons, slightly above each
        // button's centre.
        var builder = new LANNEZO.Core.VFPrefabBuilder();
        var prefab = new AppealTimeMultiStartButtonEffectPrefab();
        builder.Name = "AppealTimeMultiStartButtonEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0, 1.6f);
        return builder;
    }

    /// <summary>
    /// OFFアイコン生成ビルダーリスト
    /// </summary>
    /// <returns></returns>
    private static IList<LANNEZO.Core.IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var list = new List<LANNEZO.Core.IVFGameObjectBuilder>();

        // Indices run from 1 to MaxStamina inclusive. If MaxStamina is zero or negative, the list
        // is empty and no icons are drawn.
        for (var i = 1; i <= SessionManager.DoubtTwoAppealTime.MaxStamina; i++)
        {
            list.Add(CreateOffIconBuilder(i));
        }
        return list;
    }

    /// <summary>
    /// OFFアイコン生成ビルダー
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        // The icons are 32 wide with a gap of 7, so each one is placed 39 further to the right.
        // The row width is centred on the base, then nudged right by 4.
        float iconSize = 32f;
        float interval = 7f;
        float theta = iconSize + interval;
        float whole = iconSize * SessionManager.DoubtTwoAppealTime.MaxStamina +
            interval * (SessionManager.DoubtTwoAppealTime.MaxStamina - 1);
        // For example, with MaxStamina 5 the width is 32*5 + 7*4 = 188 and the start is -94 + 16 +
        // 4 = -74, giving icon x positions of -74, -35, 4, 43 and 82.
        var startPosition = -(whole / 2) + (iconSize / 2) + 4f;
        var yPosition = -42f;

        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.OffIcon,
            Texture = DoubtTwoAppealTimeTexture.StaminaOffIcon,
            LocalPosition = new LANNEZO.Core.VFPosition((startPosition) + theta * (index - 1), yPosition),
            Children =
            {
                CreateStaminaOnIconBuilder(index)
            }
        };
    }

    /// <summary>
    /// ONアイコン生成ビルダー
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // This scale is captured by the update closure, so each icon keeps its own scale from
        // frame to frame while it shrinks.
        Vector3 scale = Vector3.one;

        // Each ON icon sits on top of the OFF icon with the same index. Its alpha updater shows it
        // only while Stamina is at least iconIndex, so with Stamina 3 icons 1 to 3 are lit and the
        // higher ones show only the OFF texture.
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OnIcon;
        builder.Texture = DoubtTwoAppealTimeTexture.StaminaOnIcon;
        builder.LocalScale = scale;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0f, 0f);

        // スタミナ回数分消えていく
        builder.UpdateAlpha += () => SessionManager.UserStatus.Stamina >= iconIndex ? 1f : 0f;

        // 使用するスタミナ数分シュリンクさせる
        builder.UpdateScale += () =>
        {
            // ボタン押下からシュリンクがスタート
            if (SessionManager.UserStatus.Stamina == iconIndex || SessionManager.DoubtTwoAppealTime.MultiMode)
            {
                // In single mode only the icon matching the current Stamina (the last lit one)
                // shrinks. In multi mode every icon qualifies. In both cases nothing happens until
                // a button press sets IsShrink.
                if (IsShrink)
                {
                    // The helper returns the next scale and is given AfterShrinkFinished as its
                    // completion callback. Storing the result back into scale lets the next frame
                    // continue from where this one stopped.
                    scale = DoubtTwoAppealTimeHelper.ShrinkStaminaOnIcon(scale, () => AfterShrinkFinished());
                }
            }

            // When no shrink is running, the stored scale is returned unchanged.
            return scale;
        };

        return builder;
    }

    /// <summary>
    /// This is reached either from the shrink callback or directly from the single button when
    /// Stamina is 0. Clearing IsShrink first stops any further icon shrinking before the start
    /// animation is flagged and the appeal scene is entered.
    /// </summary>
    static void AfterShrinkFinished()
    {
        IsShrink = false;
        SessionManager.DoubtTwoAppealTime.IsStartAnimation = true;
        Scene.DoubtTwoAppealTime.Move();
    }

    /// <summary>
    /// 結果コメントベースビルダー生成
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
    {
        // The comment box sits left of centre and holds a single label.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Base,
            Texture = DoubtTwoAppealTimeTexture.RandomCommentBase,
            Position = new LANNEZO.Core.VFPosition(-90f, -72f),
            Children =
            {
                CreateRandomCommentLabelBuilder()
            }
        };
    }

    /// <summary>
    /// 結果コメントラベル
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
    {
        // The comment text has the user name substituted into it, and it is shown left-aligned in
        // black, limited to three lines in a 230 by 100 area.
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new LANNEZO.Core.VFMessage(StringUtil.ReplaceUserName(SessionManager.DoubtTwoAppealTime.RandomCommentBody)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 100,
            Width = 230,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 3,
            FontColor = Color.black,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0)
        };
    }

    /// <summary>
    /// 獲得もとど得点フレームビルダー生成
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateGotMotedoScoreFrameBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Texture = DoubtTwoAppealTimeTexture.GotMotedoScoreFrame;
        // The frame is placed at x -109 when the previous question type is 2 or the result is a
        // normal excellent. Otherwise it moves 2 further left, to x -111.
        if (CurrentQuestionType == 2 ||
            SessionManager.DoubtTwoAppealTime.IsNormalExcellent )
        {
            builder.Position = new LANNEZO.Core.VFPosition(-109f, 48.5f);
        }
        else
        {
            // 直前に普通のGOOD問が挟まっていたら得点フレーム表示位置を調整する
            builder.Position = new LANNEZO.Core.VFPosition(-111f, 48.5f);
        }

        builder.Children.Add(CreateGotMotedoScoreLabelBuilder());

        // FEVERスタート演出がある場合
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverIcon());
        }

        return builder;
    }

    /// <summary>
    /// 獲得もとど得点ラベル
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateGotMotedoScoreLabelBuilder()
    {
        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        // The received score is shown once, as it was at build time, and the label has no update
        // handler.
        builder.Message = new LANNEZO.Core.VFMessage(SessionManager.DoubtTwoAppealTime.ReceivedMotedo.ToString());
        builder.Font = ResourceFont.MainFont;

        // 直前に取得したもとど得点が100未満の場合
        if (SessionManager.DoubtTwoAppealTime.ReceivedMotedo < 100)
        {
            // Values below 100 (for example 99) use size 40, and values of 100 or more use size
            // 32. Negative values also get size 40.
            builder.FontSize = 40;
        }
        else
        {
            builder.FontSize = 32;
        }

        builder.Height = 80;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = Color.white;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(3.5f, -3f);

        return builder;
    }

    /// <summary>
    /// The icon's position is local to its parent. Here that parent is the received score frame, so
    /// the icon sits above and slightly left of the frame's centre.
    /// </summary>
    public static LANNEZO.Core.IVFGameObjectBuilder CreateFeverIcon()
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.FeverIcon,
            Sprite = DoubtTwoAppealTimeAtlas.AppealTimeResultFever,
            LocalPosition = new LANNEZO.Core.VFPosition(-7f, 30f)
        };
    }

    /// <summary>
    /// 現在のもとど合計得点フレームビルダー生成
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        // The frame shows the running total score, and its label is placed 56 to the right of the
        // frame's centre.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Frame,
            Texture = DoubtTwoAppealTimeTexture.ResultCurrentMotedoScoreFrame,
            Position = new LANNEZO.Core.VFPosition(-96f, 1f),
            Children =
            {
                CreateCurrentMotedoScoreLabelBuilder()
            }
        };
    }

    /// <summary>
    /// 現在のもとど獲得得点フレームラベル
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // This is a cached copy of the total score. The label starts from it, and UpdateText
        // compares against it.
        int currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;

        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new LANNEZO.Core.VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 23;
        builder.Height = 40;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        // The colour comes from the site settings hex string, the same as the free stamina label.
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new LANNEZO.Core.VFPosition(56f, 0f);

        // Returns null while the score matches the cached value. When the score changes, the cache
        // is updated and one new formatted message is returned, so each change produces a single
        // text update.
        builder.UpdateText += () =>
        {
            if (currentMotedoScore == SessionManager.UserStatus.DoubtTwoMotedoScore)
            {
                return null;
            }

            currentMotedoScore = SessionManager.UserStatus.DoubtTwoMotedoScore;

            return new LANNEZO.Core.VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return builder;
    }

    /// <summary>
    /// フリースタミナ付与UI生成
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        // The frame sits at the right end of the stamina icon row, at the same y of -42.
        return new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = Depth.StaminaCountBase,
            Texture = DoubtTwoAppealTimeTexture.StaminaCountBase,
            LocalPosition = new LANNEZO.Core.VFPosition(139f, -42f),
            Children =
            {
                CreateFreeStaminaCountLabelBuilder()
            }
        };
    }

    /// <summary>
    /// フリースタミナ付与ラベル
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        // This is a cached copy of free stamina, used both for the first text and for the change
        // check in UpdateText.
        var userFreeStamina = SessionManager.UserStatus.FreeStamina;

        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Height = 30;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0, 0);
        // A positive value is shown with a plus sign, for example 3 becomes "+3". Zero or less
        // shows a single space.
        if (userFreeStamina > 0)
        {
            builder.Message = new LANNEZO.Core.VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        }
        else
        {
            builder.Message = new LANNEZO.Core.VFMessage(" ");
        }
         
        // After the single button uses one free stamina, going from 3 to 2, the next update
        // returns "+2". Dropping to 0 returns the blank space, and unchanged values return null.
        builder.UpdateText += () =>
        {
            // フリースタミナが変わらなければ、何もしない
            if (userFreeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }

            // フリースタミナを保持
            userFreeStamina = SessionManager.UserStatus.FreeStamina;

            // 表示メッセージを返す
            if (userFreeStamina <= 0)
            {
                return new LANNEZO.Core.VFMessage(" ");
            }
            return new LANNEZO.Core.VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        };

        return builder;
    }

    /// <summary>
    /// TOPボタン生成ビルダー
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateTopButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();

        // The TOP button sits in the upper right of the background.
        builder.NameAndDepth = Depth.Button;
        builder.Texture = DoubtTwoAppealTimeTexture.TopButton;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(197f, 316f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Setting IsDestroy makes the panel's destroy condition true, so this screen closes, and
        // the top screen is then built in its place.
        builder.OnClick += () =>
        {
            IsDestroy = true;
            DoubtTwoAppealTimeTopBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// 自信度アピールタイムFeverスタート告知バナー生成
    /// </summary>
    /// <returns></returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();

        // The banner is placed near the bottom, and its texture follows the same Good-or-else
        // split as the background.
        builder.NameAndDepth = Depth.FeverBanner;
        if (SessionManager.DoubtTwoAppealTime.SuccessType == (int)DoubtTwoAppealTimeHelper.SuccessType.Good)
        {
            builder.Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaSuccess;
        }
        else
        {
            builder.Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaExcellent;
        }

        builder.LocalPosition = new LANNEZO.Core.VFPosition(0f, -300f);

        return builder;
    }
}
