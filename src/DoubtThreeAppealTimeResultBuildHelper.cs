/*
 * Builds the appeal-time result screen as a tree of VF builders: a full-screen background that
 * holds the character illustration, result icon, retry buttons with stamina icons, random comment,
 * earned and current score frames, top button and an optional fever banner. Textures and positions
 * are picked from SessionManager.DoubtThreeAppealTime at build time, mostly from SuccessType (1
 * against any other value) and CurrentQuestionType. Two static flags link the callbacks. IsDestroy
 * is set by the top button and polled by the panel, which clears both flags after it is destroyed.
 * IsShrink is set by the retry buttons and read by each stamina icon's scale update, which ends in
 * AfterShrinkFinished and the move to the next round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 結果画面の構築補助処理。
/// </summary>
public class DoubtThreeAppealTimeResultBuildHelper
{
    #region プロパティ

    /// <summary>
    /// 消えるかどうか。
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// 今回の問題タイプ。
    /// </summary>
    public static int CurrentQuestionType { get; set; }

    /// <summary>
    /// 縮小中かどうか。
    /// </summary>
    private static bool IsShrink { get; set; }

    #endregion

    #region Public処理

    /// <summary>
    /// 作成処理が呼ばれる前に呼ばれる処理。
    /// </summary>
    public static void Create()
    {
        // Both flags are cleared before the panel exists, because the panel's destroy callback
        // returns IsDestroy as is; a leftover true would remove the new panel as soon as it is
        // polled.
        IsDestroy = false;
        IsShrink = false;

        DoubtThreeAppealTimeHelper.GetAppealInfo(false);
    }

    /// <summary>
    /// アピールタイム結果パネルを作成する。
    /// </summary>
    /// <returns>パネルのVF情報</returns>
    public static IVFPanelBuilder CreateAppealTimeResultPanel()
    {
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeResult
        };

        panelBuilder.Children.Add(CreateAppealTimeResultBuilder());

        // The panel polls this delegate, and it turns true only when the top button's OnClick sets
        // IsDestroy, so in this class that button is the only way to close the panel.
        panelBuilder.IsDestroy += () => { return IsDestroy; };
        // After the panel is destroyed, both flags go back to false so that the next build starts
        // with no destroy request and no shrink in progress.
        panelBuilder.AfterDestroy += () =>
        {
            IsDestroy = false;
            IsShrink = false;
        };

        return panelBuilder;
    }

    #endregion

    #region メインオブジェクト

    /// <summary>
    /// アピールタイム結果パネルのメインオブジェクトを作成する。
    /// </summary>
    /// <returns>メインオブジェクトのVF情報</returns>
    private static IVFGameObjectBuilder CreateAppealTimeResultBuilder()
    {
        var appealTimeResultBuilder = new VFGameObjectBuilder();

        // The background is the root of every other object here, so the children's positions are
        // relative to this display-sized, centered object.
        appealTimeResultBuilder.NameAndDepth = Depth.Background;
            // SuccessType 1 selects the Good background; any other value, including 0, selects
            // Excellent, and the same split is repeated for the icon, the character position and
            // the fever banner.
            if (SessionManager.DoubtThreeAppealTime.SuccessType == 1)
            {
                appealTimeResultBuilder.Texture = DoubtThreeAppealTimeTexture.ResultGoodBackground;
            }
            else
            {
                appealTimeResultBuilder.Texture = DoubtThreeAppealTimeTexture.ResultExcellentBackground;
            }
            // The float display size is truncated to int, so a fractional height such as 1334.6
            // becomes 1334.
            appealTimeResultBuilder.Height = (int)ScreenUtil.DisplayHeight;
            appealTimeResultBuilder.Width = (int)ScreenUtil.DisplayWidth;
        appealTimeResultBuilder.LocalPosition = new VFPosition(VFPositionType.Center);

        // Children are added in a fixed order, and each one sets its own Depth member through
        // NameAndDepth.
        appealTimeResultBuilder.Children.Add(CreateRandomCharaBuilder());

        appealTimeResultBuilder.Children.Add(CreateResultIconBuilder());

        appealTimeResultBuilder.Children.Add(CreateAppealAgainButtonBaseBuilder());

        appealTimeResultBuilder.Children.Add(CreateRandomCommentBaseBuilder());

        appealTimeResultBuilder.Children.Add(CreateGotMotedoScoreFrameBuilder());

        appealTimeResultBuilder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());

        appealTimeResultBuilder.Children.Add(CreateTopButtonBuilder());

        // FeverStartFlag is read once here; the banner is added or left out for the lifetime of
        // this panel, since nothing re-evaluates it.
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            appealTimeResultBuilder.Children.Add(CreateFeverBannerAreaBuilder());
        }
            return appealTimeResultBuilder;
    }

    #region イラスト

    /// <summary>
    /// ランダムキャラを作成する。
    /// </summary>
    /// <returns>ランダムキャラのVF情報</returns>
    private static IVFGameObjectBuilder CreateRandomCharaBuilder()
    {
        var randomCharaBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RandomChara
        };

        // The character image comes from the session's IconFileName through a DlTexture, so it
        // changes with each result instead of coming from the atlas.
        randomCharaBuilder.Texture = new DlTexture(SessionManager.DoubtThreeAppealTime.IconFileName);

            // Position table: SuccessType 1 with question type 1 gives (145, -29); every other
            // combination gives (119, 50).
            if (SessionManager.DoubtThreeAppealTime.SuccessType == 1)
            {
                if (CurrentQuestionType == 1)
                {
                    randomCharaBuilder.Position = new VFPosition(145, -29, 0);
                }
                else
                {
                    randomCharaBuilder.Position = new VFPosition(119, 50, 0);
                }
            }
            else
            {
                randomCharaBuilder.Position = new VFPosition(119, 50, 0);
            }
        return randomCharaBuilder;
    }

    /// <summary>
    /// 結果アイコンを作成する。
    /// </summary>
    /// <returns>結果アイコンのVF情報</returns>
    private static IVFGameObjectBuilder CreateResultIconBuilder()
    {
        var resultIconBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ResultObjects
        };

            // With SuccessType 1 the Good icon is shown at (2, 163) for question type 1 and at
            // (-87, 163) otherwise; any other success type shows the Excellent icon at (-87, 163).
            if (SessionManager.DoubtThreeAppealTime.SuccessType == 1)
            {
                resultIconBuilder.Sprite = AppealTimeAtlas.ResultGoodIcon;
                if (CurrentQuestionType == 1)
                {
                    resultIconBuilder.Position = new VFPosition(2, 163, 0);
                }
                else
                {
                    resultIconBuilder.Position = new VFPosition(-87, 163, 0);
                }
            }
            else
            {
                resultIconBuilder.Sprite = AppealTimeAtlas.ResultExcellentIcon;
                resultIconBuilder.Position = new VFPosition(-87, 163, 0);
            }
        return resultIconBuilder;
    }

    #endregion

    #region 再度アピール
    /// <summary>
    /// 再度アピールボタンベースを作成する。
    /// </summary>
    /// <returns>再度アピールボタンベースのVF情報</returns>
    private static IVFGameObjectBuilder CreateAppealAgainButtonBaseBuilder()
    {
        // This sliced 480x132 base holds both retry buttons, the row of stamina icons and, when
        // present, the free-stamina count, so their local positions are measured from (0, -201).
        var appealAgainButtonBaseBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Sprite = AppealTimeAtlas.StartButtonBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 132,
            Width = 480,
            Position = new VFPosition(0, -201, 0)
        };

        appealAgainButtonBaseBuilder.Children.Add(CreateAppealAgainButtonBuilder());

        appealAgainButtonBaseBuilder.Children.Add(CreateAppealAgainMultipleButtonBuilder());

        // One off icon is created per MaxStamina slot, and each carries its own on icon as a
        // child.
        appealAgainButtonBaseBuilder.Children.AddRange(CreateOffIconsBuilderList());
        // The free-stamina frame is added only if FreeStamina is above zero at build time; after
        // that, only its label text follows the value.
        if (SessionManager.UserStatus.FreeStamina > 0)
        {
            appealAgainButtonBaseBuilder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }

        return appealAgainButtonBaseBuilder;
    }

    /// <summary>
    /// 再度アピールボタンを作成する。
    /// </summary>
    /// <returns>再度アピールボタンのVF情報</returns>
    private static IVFGameObjectBuilder CreateAppealAgainButtonBuilder()
    {
        var appealAgainButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.AppealAgainButton,
            LocalPosition = new VFPosition(-110f, 15f, 0f),
            SE = ResourceSE.SE_01
        };

        appealAgainButtonBuilder.Children.Add(CreateButtonKiraBuilder());

        appealAgainButtonBuilder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // MultiMode is cleared first, so the stamina icons' scale update shrinks only the icon
        // whose index equals the current Stamina.
        appealAgainButtonBuilder.OnClick += () =>
        {
            SessionManager.DoubtThreeAppealTime.MultiMode = false;
            if (DoubtThreeAppealTimeHelper.CheckStaminaEnough())
            {
                // IsShrink starts the shrink on the matching on icon. With Stamina 0 no icon
                // matches, because indexes start at 1, and none is visible, so one free stamina is
                // spent and AfterShrinkFinished is called directly instead of waiting for an
                // animation.
                IsShrink = true;
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            }
            else if (DoubtThreeAppealTimeHelper.CheckCoinEnough())
            {
                DoubtThreeAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
            }
            else
            {
                DoubtThreeAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
            }
        };

        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            // During fever the single retry button gets a badge at (-85, 39) with the normal fever
            // sprite; the multiple button uses the same spot with its own sprite.
            appealAgainButtonBuilder.Children.Add(DoubtThreeAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn, new VFPosition(-85, 39), AppealTimeAtlas.FeverIcon));
        }
        return appealAgainButtonBuilder;
    }

    /// <summary>
    /// 倍プッシュボタンを作成する。
    /// </summary>
    /// <returns>倍プッシュボタンのVF情報</returns>
    private static IVFGameObjectBuilder CreateAppealAgainMultipleButtonBuilder()
    {
        var appealAgainMultipleButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.AppealAgainButtonMulti,
            LocalPosition = new VFPosition(110f, 15f, 0f),
            SE = ResourceSE.SE_01
        };

        appealAgainMultipleButtonBuilder.Children.Add(CreateButtonKiraBuilder());

        appealAgainMultipleButtonBuilder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        appealAgainMultipleButtonBuilder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        appealAgainMultipleButtonBuilder.OnClick += () =>
        {
            // MultiMode true makes every on icon pass the scale-update test, so all filled icons
            // shrink together instead of just the top one.
            SessionManager.DoubtThreeAppealTime.MultiMode = true;
            IsShrink = true;
            // Only the shortfall that normal Stamina cannot cover is taken from FreeStamina,
            // clamped at zero. If UseStaminaMultiple were 3: Stamina 1 takes 2 free stamina, and
            // Stamina 5 gives Max(0, -2) = 0, leaving it unchanged. The click itself does no
            // check; it depends on the Update handler below to disable the button first.
            SessionManager.UserStatus.FreeStamina -= Math.Max(0, DoubtThreeAppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
        };

        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            appealAgainMultipleButtonBuilder.Children.Add(DoubtThreeAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn, new VFPosition(-85, 39), AppealTimeAtlas.FeverIconMulti));
        }

        // Each update replaces the IsEnabled delegate based on the combined total. For example,
        // Stamina 1 plus FreeStamina 1 is 2, which is below a cost of 3, so the button is disabled
        // until the total reaches the cost.
        appealAgainMultipleButtonBuilder.Update += () =>
        {
            if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina < DoubtThreeAppealTimeHelper.UseStaminaMultiple)
            {
                appealAgainMultipleButtonBuilder.IsEnabled = () =>
                {
                    return false;
                };
            }
            else
            {
                appealAgainMultipleButtonBuilder.IsEnabled = () =>
                {
                    return true;
                };
            }
        };
        return appealAgainMultipleButtonBuilder;
    }

    /// <summary>
    /// 再度アピールボタンキラを作成する。
    /// </summary>
    /// <returns>再度アピールボタンキラのVF情報</returns>
    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        // Each call makes a new sparkle prefab builder, so both retry buttons get their own effect
        // instance placed 1.6 units above the button center.
        var AppealTimeAppealAgainButtonEffectBuilder = new VFPrefabBuilder
        {
            Name = "AppealTimeMultiStartButtonEffect",
            Prefab = new DoubtThreeAppealTimeMultiStartButtonEffectPrefab()
        };
        AppealTimeAppealAgainButtonEffectBuilder.LocalPosition = new VFPosition(0, 1.6f, 0);
        return AppealTimeAppealAgainButtonEffectBuilder;
    }

    /// <summary>
    /// スタミナアイコン用の非表示アイコンのVF情報一覧を作成する。
    /// </summary>
    /// <returns>非表示アイコンのVF情報一覧</returns>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // The loop runs from 1 to MaxStamina inclusive, so the indexes match Stamina values
        // directly; a MaxStamina of 0 or less gives an empty list and no icons.
        for (var i = 1; i <= SessionManager.DoubtThreeAppealTime.MaxStamina; i++)
        {
            builderList.Add(CreateOffIconBuilder(i));
        }
        return builderList;
    }

    /// <summary>
    /// スタミナアイコンの非表示アイコンを作成する。
    /// </summary>
    /// <param name="index">アイコン</param>
    /// <returns>スタミナアイコンのVF情報</returns>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        //アイコンサイズ
        const float iconSize = 32.0f;
        //間隔
        const float margin = 7.0f;
        //中心点からの距離算出のためにあらかじめアイコンサイズとマージンサイズを算出
        var pullSize = iconSize + margin;
        //中心点の位置を割り出すためにスタミナアイコン移動量と間隔を算出
        var staminaSize = iconSize * SessionManager.DoubtThreeAppealTime.MaxStamina + margin * (SessionManager.DoubtThreeAppealTime.MaxStamina - 1);
        //XPositionを算出
        var xPos = -(staminaSize / 2) + iconSize / 2 + 4;
        //YPosition
        const float yPos = -42;
        
        // The row is centered and then shifted 4 units to the right. With MaxStamina 5:
        // staminaSize = 32*5 + 7*4 = 188, xPos = -94 + 16 + 4 = -74, and the step is 39, so icon 1
        // sits at -74 and icon 5 at 82, giving a midpoint of 4. This object carries the off
        // sprite, and its child on icon sits at the local origin so it covers it exactly.
        var staminaOnIconBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OffIcon,
            Sprite = AppealTimeAtlas.StaminaOffIcon,
            LocalPosition = new VFPosition(xPos + pullSize * (index - 1), yPos, 0),
            Children = { CreateStaminaOnIconBuilder(index) }
        };
        return staminaOnIconBuilder;
    }

    /// <summary>
    /// スタミナアイコンを作成する。
    /// </summary>
    /// <param name="iconIndex">アイコン</param>
    /// <returns>スタミナアイコンのVF情報</returns>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // staminaScale is captured by the UpdateScale closure and kept between calls, so each call
        // continues the shrink from the scale returned last time instead of starting again from
        // one.
        var staminaScale = Vector3.one;
        var staminaOnIconBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OnIcon,
            Sprite = AppealTimeAtlas.StaminaOnIcon,
            LocalScale = staminaScale,
            LocalPosition = new VFPosition(0, 0, 0)
        };
        // Icons fill from the left: with Stamina 3, icons 1 to 3 show the on sprite and the rest
        // show only the off sprite underneath.
        staminaOnIconBuilder.IsVisible += () =>
        {
            return SessionManager.UserStatus.Stamina >= iconIndex;
        };

        staminaOnIconBuilder.UpdateScale += () =>
        {
            // In single mode only the icon whose index equals Stamina, which is the rightmost
            // filled one, qualifies; in multi mode every icon qualifies. Nothing changes until
            // IsShrink is set, and AfterShrinkFinished is handed to ShrinkStaminaOnIcon as its
            // callback.
            if (SessionManager.UserStatus.Stamina == iconIndex || SessionManager.DoubtThreeAppealTime.MultiMode)
            {
                if (IsShrink)
                {
                    staminaScale = DoubtThreeAppealTimeHelper.ShrinkStaminaOnIcon(staminaScale, AfterShrinkFinished);
                }
            }
            // Once IsShrink is cleared, the last computed scale keeps being returned, so a
            // shrunken icon stays at that size.
            return staminaScale;
        };

        return staminaOnIconBuilder;
    }

    /// <summary>
    /// 縮小終了後の処理
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // IsShrink is cleared before the scene move so that further UpdateScale calls stop
        // shrinking. This method is reached either through the icon shrink callback or directly
        // from the single retry button when Stamina was 0.
        IsShrink = false;
        SessionManager.DoubtThreeAppealTime.IsStartAnimation = true;
        Scene.DoubtThreeAppealTime.Move();
    }

    #endregion

    #region ランダムコメント

    /// <summary>
    /// ランダムコメントベースを作成する。
    /// </summary>
    /// <returns>ランダムコメントベースのVF情報</returns>
    private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
    {
        // This sliced 274x100 box at (-90, -72) frames the comment label, which is 230 wide so it
        // fits inside the box's width.
        var randomCommentBaseBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Sprite = AppealTimeAtlas.RandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 274,
            Position = new VFPosition(-90, -72, 0)
        };

        randomCommentBaseBuilder.Children.Add(CreateRandomCommentLabelBuilder());

        return randomCommentBaseBuilder;
    }

    /// <summary>
    /// ランダムコメント用のラベルを作成する。
    /// </summary>
    /// <returns>ランダムコメントラベルのVF情報</returns>
    private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
    {
        var randomCommentLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.DoubtThreeAppealTime.RandomCommentBody)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 100,
            Width = 230,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 3,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, 0, 0)
        };

        return randomCommentLabelBuilder;
    }

    #endregion

    #region 獲得モテ度
    /// <summary>
    /// 獲得モテ度枠を作成する。
    /// </summary>
    /// <returns>獲得モテ度枠のVF情報</returns>
    private static IVFGameObjectBuilder CreateGotMotedoScoreFrameBuilder()
    {
        var gotMotedoScoreFrameBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.GotMotedoScoreFrame
        };
        // The frame sits at x -109 for question type 2 or when IsNormalExcellent is set, and at x
        // -111 otherwise; y stays at 48.5 in both cases.
        if (CurrentQuestionType == 2 || SessionManager.DoubtThreeAppealTime.IsNormalExcellent)
        {
            gotMotedoScoreFrameBuilder.Position = new VFPosition(-109, 48.5f, 0);
        }
        else
        {
            gotMotedoScoreFrameBuilder.Position = new VFPosition(-111, 48.5f, 0);
        }

        gotMotedoScoreFrameBuilder.Children.Add(CreateGotMotedoScoreLabelBuilder());

        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            gotMotedoScoreFrameBuilder.Children.Add(CreateFeverIcon());
        }

        return gotMotedoScoreFrameBuilder;
    }

    /// <summary>
    /// 獲得モテ度ラベルを作成する。
    /// </summary>
    /// <returns>獲得モテ度ラベルのVF情報</returns>
    private static IVFGameObjectBuilder CreateGotMotedoScoreLabelBuilder()
    {
        var gotMotedoScoreLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.DoubtThreeAppealTime.ReceivedMotedo.ToString()),
            Font = ResourceFont.MainFont
        };
        // Values below 100 use size 40, and 100 or more use size 32 inside the 100-wide
        // single-line label; for example, 99 is drawn at 40 and 100 at 32.
        if (SessionManager.DoubtThreeAppealTime.ReceivedMotedo < 100)
        {
            gotMotedoScoreLabelBuilder.FontSize = 40;
        }
        else
        {
            gotMotedoScoreLabelBuilder.FontSize = 32;
        }
        gotMotedoScoreLabelBuilder.Height = 80;
        gotMotedoScoreLabelBuilder.Width = 100;
        gotMotedoScoreLabelBuilder.Alignment = NGUIText.Alignment.Center;
        gotMotedoScoreLabelBuilder.MaxLine = 1;
        gotMotedoScoreLabelBuilder.FontColor = Color.white;
        // The number is moved 10 units right of the frame center.
        gotMotedoScoreLabelBuilder.LocalPosition = new VFPosition(10, 0, 0);

        return gotMotedoScoreLabelBuilder;
    }


    /// <summary>
    /// フィーバータイムアイコンを作成する。
    /// </summary>
    /// <returns>フィーバータイムアイコンのVF情報</returns>
    public static IVFGameObjectBuilder CreateFeverIcon()
    {
        // Placed at (-7, 30) relative to the earned-score frame that adds it when FeverStartFlag
        // is set.
        var feverIconBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverIcon,
            Sprite = AppealTimeAtlas.AppealTimeResultFever,
            LocalPosition = new VFPosition(-7f, 30f, 0f)
        };

        return feverIconBuilder;
    }
    #endregion

    #region 現在のモテ度

    /// <summary>
    /// 現在のモテ度枠を作成する。
    /// </summary>
    /// <returns>現在のモテ度枠のVF情報</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var currentMotedoScoreFrameBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = AppealTimeAtlas.ResultCurrentMotedoScoreFrame,
            Position = new VFPosition(-96, 1, 0),
            Children = { CreateCurrentMotedoScoreLabelBuilder() }
        };

        return currentMotedoScoreFrameBuilder;
    }

    /// <summary>
    /// 現在のモテ度ラベルを作成する。
    /// </summary>
    /// <returns>現在のモテ度ラベルのVF情報</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // The score read at build time is also the cache that the UpdateText closure compares
        // against.
        var currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;
        var currentMotedoScoreLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
            Font = ResourceFont.MainFont,
            FontSize = 23,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(56, 0, 0)
        };

        // This returns null while the cached score still matches. When the session score changes,
        // it stores the new value first and then returns a formatted message, so the next poll
        // returns null again until another change.
        currentMotedoScoreLabelBuilder.UpdateText += () =>
        {
            if (currentMotedoScore == SessionManager.UserStatus.DoubtThreeMotedoScore)
            {
                return null;
            }
            currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return currentMotedoScoreLabelBuilder;
    }

    #endregion

    #region フリースタミナ

    /// <summary>
    /// フリースタミナ数枠を作成する。
    /// </summary>
    /// <returns>フリースタミナ数枠のVF情報</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        // The frame shares y -42 with the stamina icon row and sits at x 139, to the right of the
        // row.
        var freeStaminaCountFrameBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = AppealTimeAtlas.StaminaCountBase,
            LocalPosition = new VFPosition(139, -42, 0),
            Children = { CreateFreeStaminaCountLabelBuilder() }
        };

        return freeStaminaCountFrameBuilder;
    }

    /// <summary>
    /// フリースタミナ数ラベルを作成する。
    /// </summary>
    /// <returns>フリースタミナ数ラベルのVF情報</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        var userFreeStamina = SessionManager.UserStatus.FreeStamina;
        var freeStaminaCountLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0, 0, 0)
        };

        // A positive count starts as "+" plus the formatted number, for example "+2"; otherwise
        // the label starts as a single space.
        if (userFreeStamina > 0)
        {
            freeStaminaCountLabelBuilder.Message = new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        }
        else
        {
            freeStaminaCountLabelBuilder.Message = new VFMessage(" ");
        }

        // This follows the same cache pattern as the current-score label. For example, when the
        // single retry button lowers FreeStamina from 2 to 1, the next poll sets the cache to 1
        // and shows "+1".
        freeStaminaCountLabelBuilder.UpdateText += () =>
        {
            if (userFreeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }
            userFreeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        };

        return freeStaminaCountLabelBuilder;
    }

    #endregion

    #region トップボタン

    /// <summary>
    /// トップボタンを作成する。
    /// </summary>
    /// <returns>トップボタンのVF情報</returns>
    private static IVFGameObjectBuilder CreateTopButtonBuilder()
    {
        var topButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.TopButton,
            LocalPosition = new VFPosition(197, 316, 0),
            SE = ResourceSE.SE_01
        };

        topButtonBuilder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Setting IsDestroy makes the panel's destroy callback return true, and the top screen
        // build starts in the same click.
        topButtonBuilder.OnClick += () =>
        {
            IsDestroy = true;
            DoubtThreeAppealTimeTopBuildHelper.Create();
        };

        return topButtonBuilder;
    }

    #endregion

    #region フィーバー時バナー用バナーエリア

    /// <summary>
    /// フィーバー時バナー用バナーエリアを作成する。
    /// </summary>
    /// <returns>フィーバー時バナー用バナーエリアのVF情報</returns>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var feverBannerAreaBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverBanner
        };
            // The banner texture follows the same SuccessType split as the background, and the
            // banner is placed 300 units below the background's center.
            if (SessionManager.DoubtThreeAppealTime.SuccessType == 1)
            {
                feverBannerAreaBuilder.Texture = DoubtThreeAppealTimeTexture.FeverBannerAreaSuccess;
            }
            else
            {
                feverBannerAreaBuilder.Texture = DoubtThreeAppealTimeTexture.FeverBannerAreaExcellent;
            }
        feverBannerAreaBuilder.LocalPosition = new VFPosition(0f, -300f);
        return feverBannerAreaBuilder;
    }

    #endregion

    #region Enum

    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Every object built here takes one of these members as its NameAndDepth. The values count
        /// up from Background = 0 in declaration order, so inserting or reordering members changes
        /// the value of each member after that point.
        /// </summary>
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
        FeverBanner,
    }

    #endregion
    #endregion
}
