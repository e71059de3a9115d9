/*
 * Builds the result screen shown after an appeal round: a full-screen background with a character,
 * a result icon, retry buttons over a row of stamina icons, a comment box, score frames and a
 * button back to the top screen. Most textures and positions are chosen once, at build time, from
 * SessionManager.AppealTime.SuccessType and CurrentQuestionType, while the score, free-stamina and
 * stamina-icon children re-read SessionManager through update delegates. Create resets the static
 * flags and fetches appeal info; CreateAppealTimeResultPanel then wraps the whole tree in a panel.
 * IsDestroy links the top button to the panel's destroy hook, and IsShrink links the retry buttons
 * to the stamina-icon shrink animation, which ends in AfterShrinkFinished.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;
using System;

public class AppealTimeResultBuildHelper {
    /// <summary>
    /// Polled by the panel's IsDestroy delegate and set to true only by the top button; Create and
    /// the panel's AfterDestroy hook clear it again.
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// Read only at build time: value 1 or 2 picks alternative positions for the character, result
    /// icon and got-score frame.
    /// </summary>
    public static int CurrentQuestionType { get; set; }

    //滑动显示体力条
    private static bool IsShrink { get; set; }

    /// <summary>
    /// Passed as NameAndDepth to every builder here; several elements share one value, for example
    /// both retry buttons and the top button use Button, and all labels use Label.
    /// </summary>
    private enum Depth {
        Background = 0,
        RandomChara = 1,
        ResultObjects = 2,
        Base = 3,
        Frame = 4,
        OffIcon = 5,
        OnIcon = 6,
        StaminaCountBase = 7,
        Button = 8,
        FeverIconBadgeOn = 9,
        FeverIconBadgeOff = 10,
        FeverIcon = 11,
        Label = 12,
        FeverBanner = 13
    }

    /// <summary>
    /// Both flags are static, so they are cleared here to keep a finished shrink or destroy request
    /// from a previous screen out of the new one.
    /// </summary>
    public static void Create() {
        IsDestroy = false;
        IsShrink = false;

        AppealTimeHelper.GetAppealInfo(false);
    }
    
    /// <summary>
    /// パネル
    /// </summary>
    /// <returns></returns>
    public static IVFPanelBuilder CreateAppealTimeResultPanel() {
        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.AppealTimeResult,
            Children = {
                CreateAppealTimeResultBuilder()
            }
        };

        // The lambda reads the static property on every call rather than a copy, so the top
        // button's later assignment is seen by the panel.
        builder.IsDestroy += () => IsDestroy;
        // Clearing both flags after teardown leaves the next result screen starting from a neutral
        // state even if Create is not called first.
        builder.AfterDestroy += () => {
            IsDestroy = false;
            IsShrink = false;
        };

        return builder;
    }

    /// <summary>
    /// アピールタイム結果画面
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateAppealTimeResultBuilder() {
        // SuccessType 1 selects the Good background, and any other value selects Excellent; the
        // same split is used for the result icon and the fever banner.
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = SessionManager.AppealTime.SuccessType.Equals(1) ? AppealTimeTexture.ResultGoodBackground : AppealTimeTexture.ResultExcellentBackground,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Children = {
                CreateRandomCharaBuilder(),
                CreateResultIconBuilder(),
                CreateAppealAgainButtonBaseBuilder(),
                CreateRandomCommentBaseBuilder(),
                CreateGotMotedoScoreFrameBuilder(),
                CreateCurrentMotedoScoreFrameBuilder(),
                CreateTopButtonBuilder(),
            }
        };

        // The fever banner is appended after the seven fixed children, so it exists only in rounds
        // where FeverStartFlag is set.
        if (SessionManager.AppealTime.FeverStartFlag)
            builder.Children.Add(CreateFeverBannerAreaBuilder());

        // チュートリアル用
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12) {
            MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear);
        }

        return builder;
    }

    /// <summary>
    /// ランダム表示キャラ
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateRandomCharaBuilder() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.RandomChara,
            Texture = new DlTexture(SessionManager.AppealTime.IconFileName)
        };

        // Only SuccessType 1 combined with question type 1 uses (145, -29); every other
        // combination uses (119, 50).
        if (SessionManager.AppealTime.SuccessType.Equals(1)) {
            if (CurrentQuestionType.Equals(1)) {
                builder.Position = new VFPosition(145f, -29f);
            } else {
                builder.Position = new VFPosition(119f, 50f); // 調整
            }
        } else {
            builder.Position = new VFPosition(119f, 50f); // 調整
        }

        return builder;
    }

    /// <summary>
    /// リザルトアイコン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateResultIconBuilder() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.ResultObjects
        };

        // The Good icon moves to x = 2 only for question type 1; the Excellent icon and the Good
        // icon for other types both sit at x = -87.
        if (SessionManager.AppealTime.SuccessType.Equals(1)) {
            builder.Sprite = AppealTimeAtlas.ResultGoodIcon;

            if (CurrentQuestionType.Equals(1)) {
                builder.Position = new VFPosition(2f, 163f);
            } else {
                builder.Position = new VFPosition(-87f, 163f);
            }
        } else {
            builder.Sprite = AppealTimeAtlas.ResultExcellentIcon;
            builder.Position = new VFPosition(-87f, 163f);
        }

        return builder;
    }

    /// <summary>
    /// アピール再開ボタン・ベース
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateAppealAgainButtonBaseBuilder() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Base,
            Sprite = AppealTimeAtlas.StartButtonBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 132,
            Width = 480,
            Position = new VFPosition(0f, -201f),
            Children = {
                CreateAppealAgainButtonBuilder(),
                CreateAppealAgainMultipleButtonBuilder()
            }
        };

        // One off icon per MaxStamina is added beside the two buttons; each off icon carries its
        // own on icon as a child.
        builder.Children.AddRange(CreateOffIconsBuilderList());

        // The free-stamina frame is decided once from FreeStamina at build time, so it stays
        // hidden even if free stamina is gained later on this screen.
        if (SessionManager.UserStatus.FreeStamina > 0) {
            builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }

        return builder;
    }

    /// <summary>
    /// アピール再開ボタン（単発）
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateAppealAgainButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.AppealAgainButton,
            LocalPosition = new VFPosition(-110f, 15f),
            SE = ResourceSE.SE_01,
            Children = {
                CreateButtonKiraBuilder()
            }
        };

        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // A single retry first clears MultiMode, so only the on icon whose index equals Stamina
        // shrinks. When Stamina is 0 no on icon is visible to run the shrink, so one free stamina
        // is spent and AfterShrinkFinished is called directly. With too little stamina, the popup
        // shown depends on whether coins suffice.
        builder.OnClick += () => {
            SessionManager.AppealTime.MultiMode = false;
            if (AppealTimeHelper.CheckStaminaEnough()) {
                IsShrink = true;

                if (SessionManager.UserStatus.Stamina.Equals(0)) {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            } else if (AppealTimeHelper.CheckCoinEnough()) {
                AppealTimePopupBuildHelper.CreateStaminaShortagePopup();
            } else {
                AppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
            }
        };

        // The fever badge is attached only when FeverStartFlag is set at build time.
        if (SessionManager.AppealTime.FeverStartFlag)
            builder.Children.Add(AppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn, new VFPosition(-85f, 39f), AppealTimeAtlas.FeverIcon));

        return builder;
    }

    /// <summary>
    /// アピール再開ボタン（複数）
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateAppealAgainMultipleButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.AppealAgainButtonMulti,
            LocalPosition = new VFPosition(110f, 15f),
            SE = ResourceSE.SE_01,
            Children = {
                CreateButtonKiraBuilder()
            }
        };

        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // MultiMode makes every visible on icon shrink. Free stamina pays only the shortfall: with
        // UseStaminaMultiple 5 and Stamina 3, FreeStamina drops by 2; with Stamina 6, Math.Max
        // gives 0 and free stamina is untouched.
        builder.OnClick += () => {
            SessionManager.AppealTime.MultiMode = true;
            IsShrink = true;
            SessionManager.UserStatus.FreeStamina -= Math.Max(0, AppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
        };

        if (SessionManager.AppealTime.FeverStartFlag)
            builder.Children.Add(AppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn, new VFPosition(-85f, 39f), AppealTimeAtlas.FeverIconMulti));

        // The button is enabled only while Stamina plus FreeStamina covers UseStaminaMultiple; for
        // example 2 + 1 against 5 disables it, and 4 + 1 enables it.
        builder.Update += () => {
            if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina < AppealTimeHelper.UseStaminaMultiple) {
                builder.IsEnabled = () => false;
            } else {
                builder.IsEnabled = () => true;
            }
        };

        return builder;
    }

    /// <summary>
    /// ボタンキラ
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateButtonKiraBuilder() {
        // The same sparkle prefab is attached to both retry buttons, nudged 1.6 units upward.
        return new VFPrefabBuilder {
            Name = "AppealTimeMultiStartButtonEffect",
            Prefab = new AppealTimeMultiStartButtonEffectPrefab(),
            LocalPosition = new VFPosition(0f, 1.6f) // キラエフェクトみがあったので調整
        };
    }

    /// <summary>
    /// 白見たい
    /// </summary>
    /// <returns></returns>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList() {
        var builderList = new List<IVFGameObjectBuilder>();

        // Indices run from 1 to MaxStamina, matching the 1-origin index that CreateOffIconBuilder
        // and the on icon's visibility test expect; a MaxStamina of 0 yields an empty list.
        for (int i = 1; i <= SessionManager.AppealTime.MaxStamina; i++) {
            builderList.Add(CreateOffIconBuilder(i));
        }

        return builderList;
    }

    /// <summary>
    /// 白見たいの1つ
    /// </summary>
    /// <param name="index">1 origin</param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index) {
        // Icons are 32 wide with a 7 gap, so centres are 39 apart. With MaxStamina 5 the row is
        // 32*5 + 7*4 = 188 wide, the first centre is -94 + 16 + 4 = -74, and index 5 sits at -74 +
        // 39*4 = 82, the whole row shifted 4 to the right of centre.
        float appealAgainOffIconWidth = 32f;
        float appealAgainOffIconPitch = 7f;
        float appealAgainIconAndPitchPitch = appealAgainOffIconWidth + appealAgainOffIconPitch;

        float appealAgainOffIconAllWidth
            = appealAgainOffIconWidth * SessionManager.AppealTime.MaxStamina
              + appealAgainOffIconPitch * (SessionManager.AppealTime.MaxStamina - 1);

        float iconOffLeft = -(appealAgainOffIconAllWidth / 2f) + (appealAgainOffIconWidth / 2f) + 4f;
        float iconOffTop = -42f;

        return new VFGameObjectBuilder {
            NameAndDepth = Depth.OffIcon,
            Sprite = AppealTimeAtlas.StaminaOffIcon,
            LocalPosition = new VFPosition(iconOffLeft + (appealAgainIconAndPitchPitch * (index - 1)), iconOffTop),
            Children = {
                CreateStaminaOnIconBuilder(index)
            }
        };
    }

    /// <summary>
    /// 見たい
    /// </summary>
    /// <param name="iconIndex"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex) {
        // The local scale is captured by the UpdateScale closure, so each value returned by
        // ShrinkStaminaOnIcon is kept and passed back in on the next update.
        Vector3 scale = Vector3.one;

        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.OnIcon,
            Sprite = AppealTimeAtlas.StaminaOnIcon,
            LocalScale = scale,
            LocalPosition = new VFPosition(0, 0),
        };

        // Visibility is re-evaluated from current stamina: with Stamina 3, icons 1 to 3 are shown
        // and the rest show only their off icon.
        builder.IsVisible += () => SessionManager.UserStatus.Stamina >= iconIndex;
        builder.UpdateScale += () => {
            // In single mode only the rightmost lit icon (index equals Stamina) shrinks; in multi
            // mode every visible one does. Nothing shrinks until a retry button sets IsShrink, and
            // AfterShrinkFinished is handed over as the completion callback.
            if (SessionManager.UserStatus.Stamina.Equals(iconIndex) || SessionManager.AppealTime.MultiMode) {
                if (IsShrink) {
                    scale = AppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
                }
            }

            return scale;
        };

        return builder;
    }

    /// <summary>
    /// sequenceの終わりのほう
    /// </summary>
    private static void AfterShrinkFinished() {
        // Clearing IsShrink first stops further shrink steps on the icons before the next appeal's
        // start animation is flagged and the scene moves.
        IsShrink = false;

        SessionManager.AppealTime.IsStartAnimation = true;
        Scene.AppealTime.Move();
    }

    /// <summary>
    /// コメント・ベース
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Base,
            Sprite = AppealTimeAtlas.RandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 274,
            Position = new VFPosition(-90f, -72f),
            Children = {
                CreateRandomCommentLabelBuilder()
            }
        };
    }

    /// <summary>
    /// コメント・ラベル
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.AppealTime.RandomCommentBody)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 100,
            Width = 230,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 3,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0f, 0f)
        };
    }

    /// <summary>
    /// ゲットしたモテド枠
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateGotMotedoScoreFrameBuilder() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.GotMotedoScoreFrame,
            Children = {
                CreateGotMotedoScoreLabelBuilder()
            }
        };

        // The frame sits at x = -109 for question type 2 or a normal excellent result, and at -111
        // otherwise.
        if (CurrentQuestionType.Equals(2) || SessionManager.AppealTime.IsNormalExcellent) {
            builder.Position = new VFPosition(-109f, 48.5f);
        } else {
            builder.Position = new VFPosition(-111f, 48.5f);
        }

        // The result fever mark is shown on the got-score frame only when FeverStartFlag is set.
        if (SessionManager.AppealTime.FeverStartFlag)
            builder.Children.Add(CreateFeverIcon());

        return builder;
    }

    /// <summary>
    /// ゲットしたモテド・ラベル
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateGotMotedoScoreLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.AppealTime.ReceivedMotedo.ToString()),
            Font = ResourceFont.MainFont,
            FontSize = SessionManager.AppealTime.ReceivedMotedo < 100 ? 40 : 32,
            Height = 80,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.white,
            LocalPosition = new VFPosition(10f, 0f)
        };
    }

    /// <summary>
    /// フィーバーアイコン
    /// </summary>
    /// <returns></returns>
    public static IVFGameObjectBuilder CreateFeverIcon() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.FeverIcon,
            Sprite = AppealTimeAtlas.AppealTimeResultFever,
            LocalPosition = new VFPosition(-7f, 30f)
        };
    }

    /// <summary>
    /// 現在保有モテド枠
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.ResultCurrentMotedoScoreFrame,
            Position = new VFPosition(-96f, 1f),
            Children = {
                CreateCurrentMotedoScoreLabelBuilder()
            }
        };
    }

    /// <summary>
    /// 現在保有モテド・ラベル
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder() {
        // The build-time score is cached in a local that the UpdateText closure shares, so the
        // comparison below is against the last value shown.
        int currentMotedoScore = SessionManager.UserStatus.MotedoScore;

        var builder = new VFLabelBuilder {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
            Font = ResourceFont.MainFont,
            FontSize = 23,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(56f, 0f)
        };

        // Returns null while the score matches the cached value, and a newly formatted message
        // only when it differs, updating the cache at the same time.
        builder.UpdateText += () => {
            if (currentMotedoScore.Equals(SessionManager.UserStatus.MotedoScore)) {
                return null;
            }

            currentMotedoScore = SessionManager.UserStatus.MotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return builder;
    }

    /// <summary>
    /// フリー体力枠
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = AppealTimeAtlas.StaminaCountBase,
            LocalPosition = new VFPosition(139f, -42f),
            Children = {
                CreateFreeStaminaCountLabelBuilder()
            }
        };
    }

    /// <summary>
    /// フリー体力枠・ラベル
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder() {
        // Captured like the score label: the closure compares against this local and refreshes it
        // whenever FreeStamina changes.
        int userFreeStamina = SessionManager.UserStatus.FreeStamina;

        var builder = new VFLabelBuilder {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0f, 0f)
        };

        // At build time a value of 0 shows a single space; after a change, the update path always
        // writes the plus-prefixed form, so a drop to 0 would read "+0".
        if (userFreeStamina > 0) {
            builder.Message = new VFMessage($"+{StringUtil.FormatNumber(userFreeStamina)}");
        } else {
            builder.Message = new VFMessage(" "); // 0のときは空表示
        }

        builder.UpdateText += () => {
            if (userFreeStamina.Equals(SessionManager.UserStatus.FreeStamina)) {
                return null;
            }

            userFreeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage($"+{StringUtil.FormatNumber(userFreeStamina)}");
        };

        return builder;
    }

    /// <summary>
    /// 右上のトップに戻るボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateTopButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.TopButton,
            LocalPosition = new VFPosition(197f, 316f),
            SE = ResourceSE.SE_01
        };

        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Setting IsDestroy lets the panel's destroy hook see the request, and the top screen is
        // then built through its own helper.
        builder.OnClick += () => {
            IsDestroy = true;
            AppealTimeTopBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// フィーバーバナー
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder() {
        // The fever banner uses the success texture for SuccessType 1 and the excellent texture
        // otherwise, placed 300 units below centre.
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.FeverBanner,
            Texture = SessionManager.AppealTime.SuccessType.Equals(1) ? AppealTimeTexture.FeverBannerAreaSuccess : AppealTimeTexture.FeverBannerAreaExcellent,
            LocalPosition = new VFPosition(0f, -300f),
        };

        return builder;
    }
}
