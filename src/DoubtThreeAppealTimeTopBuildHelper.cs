/*
 * Builds the top screen of the third stage as a tree of VF builders and wires its buttons and
 * labels to session state in SessionManager. Create resets the static flags and single mode and
 * asks DoubtThreeAppealTimeHelper for appeal info. CreateAppealTimeTopPanel then returns a panel
 * whose background node holds the body and comment sprites, the start button base with stamina
 * icons, the score frames, the shop and explanation buttons, and a fever banner when the fever
 * flag is set. The static IsShrink flag is set by a start click and read by the stamina on icons,
 * and the finished shrink calls AfterShrinkFinished, which clears it, sets IsStartAnimation and
 * moves to the DoubtThreeAppealTime scene. Labels and icons poll SessionManager through
 * UpdateText, UpdateScale, IsVisible and Update callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 3次試験(TOP)の UI構築
/// </summary>
public class DoubtThreeAppealTimeTopBuildHelper
{
    /// <summary>
    /// パネルにセットしたオブジェクト情報を削除するかどうかのフラグ
    /// trueになれば,パネル破棄するときにオブジェクト削除
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// スタミナアイコンの縮小を開始したかどうか
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// Both static flags outlive any single panel, so they are reset here, and single mode is
    /// forced before GetAppealInfo is called with true; what that argument selects is decided
    /// inside GetAppealInfo.
    /// </summary>
    public static void Create()
    {
        IsDestroy    = false;
        IsShrink     = false;
        // 初期化
        SessionManager.DoubtThreeAppealTime.MultiMode = false;

        DoubtThreeAppealTimeHelper.GetAppealInfo(true);
    }

    /// <summary>
    /// パネルを構築
    /// </summary>
    public static IVFPanelBuilder CreateAppealTimeTopPanel()
    {
        // The panel takes its name and layer from PanelDepth.AppealTimeTop and has one child, the
        // background node that holds everything else on the screen.
        var panel = new VFPanelBuilder
            {
                NameAndDepth = PanelDepth.AppealTimeTop,
            };
        panel.Children.Add(CreateAppealTimeTopBuilder());

        // パネルを削除する前にObjectを削除するための判断を追加
        panel.IsDestroy += () => IsDestroy;

        // パネルを削除した後処理
        panel.AfterDestroy += () =>
        {
            // After teardown both flags go back to false, so a later panel starts with no pending
            // destroy and no shrink in progress.
            IsDestroy = false;
            IsShrink = false;
        };

        return panel;
    }

    /// <summary>
    /// 中央nodeの子ゲームオブジェクト構築
    /// </summary>
    private static IVFGameObjectBuilder CreateAppealTimeTopBuilder()
    {
        // The background texture is sized to the display width and height, cast to int, and
        // centred; every other element of the screen is added as its child.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth   = Depth.Background,
                Texture        = DoubtThreeAppealTimeTexture.TopBackground,
                Height         = (int)ScreenUtil.DisplayHeight,
                Width          = (int)ScreenUtil.DisplayWidth,
                LocalPosition = new VFPosition(VFPositionType.Center)
            };

        // ドウベィナの体
        builder.Children.Add(CreateDoubtynaBodyBuilder());

        // スタートボタンの下地
        builder.Children.Add(CreateStartButtonBaseBuilder());

        // 現在の文堂スコア枠
        builder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());

        // 目標まで文堂スコア枠
        builder.Children.Add(CreateGapToGoalMotedoScoreFrameBuilder());

        // 文堂ショップボタン
        builder.Children.Add(CreateCoinShopButtonBuilder());

        // 説明ボタン
        builder.Children.Add(CreateExplanationButtonBuilder());

        // FEVER時だけ表示
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            // FeverStartFlag is read once at build time, so the banner is not added or removed if
            // the flag changes after the panel is built.
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }

        return builder;
    }

    /// <summary>
    /// ドウベィナの体の構築
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        // The body sprite always gets exactly one comment child: the fever comment when
        // FeverStartFlag is set, otherwise the usual comment.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.DoubtynaObjects,
                Sprite       = AppealTimeAtlas.DoubtynaIcon,
                Position     = new VFPosition(-132, 200, 0)
            };

        // 上記設定しているオブジェクトの子要素になる
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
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
    /// ドウベィナのコメント
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        // The usual comment is a single sprite at (50, 193), 5 to the left of where the fever
        // comment base sits.
        return new VFGameObjectBuilder
            {
                NameAndDepth = Depth.CommentObjects,
                Sprite       = AppealTimeAtlas.D3DoubtynaComment,
                Position     = new VFPosition(50, 193, 0)
            };
    }

    /// <summary>
    /// FEVER時用のドウベィナのコメント
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        // The fever comment is a sliced base 285 wide and 100 high with two labels 250 wide, so
        // both fit inside it: the fever end date on one line at the top and the fever text on up
        // to two lines below.
        return new VFGameObjectBuilder
            {
                NameAndDepth = Depth.CommentObjects,
                Sprite       = AppealTimeAtlas.RandomCommentBase,
                SpriteType   = UIBasicSprite.Type.Sliced,
                Height       = 100,
                Width        = 285,
                Position     = new VFPosition(55, 193, 0),
                Children =
                    {
                        CreateFeverCommentLabelTopBuilder(),
                        CreateFeverCommentLabelBottomBuilder(),
                    },
            };
    }

    /// <summary>
    /// FEVER時用のドウベィナのコメント(上側文章)
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverCommentLabelTopBuilder()
    {
        // FeverEndDate is copied into the message when the builder is made; the label has no
        // update callback, so it does not follow later changes.
        return new VFLabelBuilder
            {
                NameAndDepth  = Depth.Label,
                Message = new VFMessage(SessionManager.DoubtThreeAppealTime.FeverEndDate),
                Font          = ResourceFont.MainFont,
                FontSize      = 16,
                Height        = 40,
                Width         = 250,
                Alignment     = NGUIText.Alignment.Left,
                MaxLine       = 1,
                FontColor     = Color.black,
                LocalPosition = new VFPosition(0, 18, 0)
            };
    }

    /// <summary>
    /// FEVER時用のドウベィナのコメント(下側文章)
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverCommentLabelBottomBuilder()
    {
        // FeverText is also read once; with height 80 and two lines it sits at y -13, under the
        // end date label at y 18.
        return new VFLabelBuilder
            {
                NameAndDepth  = Depth.Label,
                Message = new VFMessage(SessionManager.DoubtThreeAppealTime.FeverText),
                Font          = ResourceFont.MainFont,
                FontSize      = 16,
                Height        = 80,
                Width         = 250,
                Alignment     = NGUIText.Alignment.Left,
                MaxLine       = 2,
                FontColor     = Color.black,
                LocalPosition = new VFPosition(0, -13, 0)
            };
    }

    /// <summary>
    /// スタートボタンとオフボタンの下地
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        // The sliced base is 480 wide and 132 high and holds both start buttons, one stamina off
        // icon per MaxStamina and the free stamina frame; it sits at y -55 when MissionFlag is set
        // and at y -38 otherwise.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.Base,
                Sprite       = AppealTimeAtlas.StartButtonBase,
                SpriteType   = UIBasicSprite.Type.Sliced,
                Height       = 132,
                Width        = 480
            };

        if (SessionManager.DoubtThreeAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(0, -55, 0);
        }
        else
        {
            builder.Position = new VFPosition(0, -38, 0);
        }

        // スタートボタン
        builder.Children.Add(CreateStartButtonBuilder());

        // ダブルスタートボタン
        builder.Children.Add(CreateMultipleStartButtonBuilder());

        // スタミナのOFFアイコン(スタミナ数字の個数だけ)
        builder.Children.AddRange(CreateOffIconsBuilderList());

        // 体力+5の枠
        builder.Children.Add(CreateFreeStaminaCountFrameBuilder());

        return builder;
    }

    /// <summary>
    /// スタートボタンの構築
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // 構築
        var builder = new VFButtonBuilder
            {
                NameAndDepth = Depth.Button,
                Sprite       = AppealTimeAtlas.StartButton,
                LocalPosition = new VFPosition(-110, 15, 0),
                SE           = ResourceSE.SE_01,
                Width        = 181,
            };

        // エフェクトの追加
        builder.Children.Add(CreateButtonKiraBuilder());

        // クリック時、縮小のエフェクト
        builder.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };

        // クリック時、挙動変更
        builder.OnClick += () =>
            {
                // シングルスタートボタンが押されたので、判断学習モードのシングルスタート
                SessionManager.DoubtThreeAppealTime.MultiMode = false;

                // 条件分岐
                if (DoubtThreeAppealTimeHelper.CheckStaminaEnough())
                {
                    // スタミナが足ります

                    // スタミナアイコンの縮小を開始する
                    IsShrink = true;

                    // スタミナが0の場合はフリースタミナを消費する
                    if (SessionManager.UserStatus.Stamina == 0)
                    {
                        // 縮小するスタミナアイコンが無いので、そのまま遷移する
                        SessionManager.UserStatus.FreeStamina--;          // Free体力数減算
                        // With Stamina at 0 a free stamina is spent instead, and no on icon can
                        // shrink: every on icon is hidden at 0 and none has an index equal to 0,
                        // so AfterShrinkFinished would never be reached through a shrink and is
                        // called here to move at once. With Stamina above 0 the on icon whose
                        // index equals Stamina shrinks and its callback does the move.
                        AfterShrinkFinished();
                    }
                }
                // コインの数が足りていたら
                else if (DoubtThreeAppealTimeHelper.CheckCoinEnough())
                {
                    // スタミナ不足モーダルだけを表示する
                    DoubtThreeAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
                }
                else
                {
                    // コインもスタミナも足りていない場合

                    // コインとスタミナの不足モーダルを表示する
                    DoubtThreeAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
                }
            };
        // FEVER時広告の表示
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            // The single start button's fever badge uses FeverIcon; the multi button uses the same
            // depth and offset with FeverIconMulti.
            builder.Children.Add(DoubtThreeAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn,
                                                                            new VFPosition(-85, 39, 0),
                                                                            AppealTimeAtlas.FeverIcon));
        }

        return builder;
    }

    /// <summary>
    /// ダブルスタートボタンの構築
    /// </summary>
    private static IVFGameObjectBuilder CreateMultipleStartButtonBuilder()
    {
        // The double start button sits 110 right of centre, mirroring the single button at -110.
        // Its click sets multi mode and starts the shrink with no stamina or coin check, and takes
        // from free stamina only the part of UseStaminaMultiple that Stamina cannot cover: with a
        // need of 3 and Stamina 1, 2 free stamina are taken; with Stamina 5, Math.Max keeps the
        // deduction at 0.
        var builder = new VFButtonBuilder
            {
                NameAndDepth = Depth.Button,
                Sprite = AppealTimeAtlas.StartButtonMulti,
                LocalPosition = new VFPosition(110, 15, 0),
                SE = ResourceSE.SE_01,
                Height = 80,
            };

        // エフェクトの追加
        builder.Children.Add(CreateButtonKiraBuilder());

        // クリック時、縮小のエフェクト
        builder.AddSetting += (go) => { ButtonUtility.PressedScaleUpEffect(go); };

        // クリック時、挙動変更
        builder.OnClick += () =>
            {
                // ダブルスタートボタンが押されたので、判断学習モードのマルチスタートに切り替え
                SessionManager.DoubtThreeAppealTime.MultiMode = true;

                // スタミナアイコンの縮小を開始する
                IsShrink = true;

                // 必要数に対するスタミナの不足分をフリースタミナから減らす
                SessionManager.UserStatus.FreeStamina = SessionManager.UserStatus.FreeStamina - System.Math.Max(0, DoubtThreeAppealTimeHelper.UseStaminaMultiple - SessionManager.UserStatus.Stamina);
            };
        // FEVER時広告の表示
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            builder.Children.Add(DoubtThreeAppealTimeHelper.CreateFeverIcon(Depth.FeverIconBadgeOn,
                                                                            new VFPosition(-85, 39, 0),
                                                                            AppealTimeAtlas.FeverIconMulti));
        }

        //チュートリアル対応
        builder.Update += () =>
                          {
                              // Evaluated on every Update: the button is disabled during the
                              // TUTORIAL_TD12 registration step or when Stamina plus FreeStamina
                              // is below UseStaminaMultiple, for example 1 plus 1 against a need
                              // of 3, and enabled otherwise. A fresh IsEnabled delegate returning
                              // a constant is assigned on each call.
                              if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12
                                  || SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina < DoubtThreeAppealTimeHelper.UseStaminaMultiple)
                              {
                                  builder.IsEnabled = () =>
                                                       {
                                                           return false;
                                                       };
                              }
                              else
                              {
                                  builder.IsEnabled = () =>
                                                       {
                                                           return true;
                                                       };
                              }
                          };

        return builder;
    }

    /// <summary>
    /// Both start buttons add this prefab effect as a child at their own origin.
    /// </summary>
    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        var builder = new VFPrefabBuilder
            {
                Name          = "AppealTimeMultiStartButtonEffect",
                Prefab        = new DoubtThreeAppealTimeMultiStartButtonEffectPrefab(),
                LocalPosition = new VFPosition(0, 0, 0),
            };

        return builder;
    }

    /// <summary>
    /// スタミナOFF数分のBuilderのList
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        // One off icon per stamina slot, indices 1 through MaxStamina inclusive; with MaxStamina 0
        // or less the list is empty and no icons appear.
        var list = new List<IVFGameObjectBuilder>();
        for (int i = 1; i <= SessionManager.DoubtThreeAppealTime.MaxStamina; i++)
        {
            // Indices start at 1 so they can be compared directly with Stamina in the on icon's
            // visibility and shrink checks.
            list.Add(CreateOffIconBuilder(i));
        }
        return list;
    }

    /// <summary>
    /// スタミナOFFのBuilder
    /// </summary>
    /// <param name="index">何番目</param>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        // 親Objectのデフォより
        float spinWidth = 32;
        float spinMarginX = 7;
        var spinUnitWidth = spinWidth + spinMarginX;
        // The row width counts MaxStamina icons but one gap fewer than icons.
        var spinTotalWidth = spinWidth * SessionManager.DoubtThreeAppealTime.MaxStamina + spinMarginX * (SessionManager.DoubtThreeAppealTime.MaxStamina - 1);
        // The row is centred on the base and then shifted 4 to the right. With MaxStamina 5 the
        // row is 32*5+7*4 = 188 wide, the first icon sits at -94+16+4 = -74, and each next one is
        // 39 further: -74, -35, 4, 43, 82.
        var spinOffX = -(spinTotalWidth / 2) + (spinWidth / 2) + 4f;
        var spinY = -43f;

        // Each off icon carries its on icon as a child at the same spot, so a filled slot shows
        // the on icon laid over the off icon.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.OffIcon,
                Sprite = AppealTimeAtlas.StaminaOffIcon,
                LocalPosition = new VFPosition(spinOffX + spinUnitWidth * (index - 1), spinY, 0),
                Children = { CreateStaminaOnIconBuilder(index), },
            };

        return builder;
    }

    /// <summary>
    /// スタミナOFF上に乗るスタミナONのBuilder
    /// </summary>
    /// <param name="iconIndex">何番目</param>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // 自分の大きさ
        var scale = Vector3.one;

        // The scale variable is captured by the UpdateScale closure and kept between calls, so
        // each shrink step starts from the scale returned last time.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.OnIcon,
                Sprite = AppealTimeAtlas.StaminaOnIcon,
                LocalScale = scale,
                LocalPosition = new VFPosition(0, 0, 0),
            };

        // stamina値によって、表示非表示を切り替える
        builder.IsVisible += () =>
            {
                // iconIndex <= Stamina
                return SessionManager.UserStatus.Stamina >= iconIndex;
            };

        // 縮小中は大きさが変化する
        builder.UpdateScale += () =>
            {
                // In single mode only the icon whose index equals Stamina, the rightmost visible
                // one, shrinks. In multi mode every on icon runs the shrink, and each passes
                // AfterShrinkFinished as its completion callback.
                if (SessionManager.UserStatus.Stamina == iconIndex || SessionManager.DoubtThreeAppealTime.MultiMode)
                {
                    // Nothing changes until a start click sets IsShrink; once AfterShrinkFinished
                    // clears it, the scale stays at its last value.
                    if (IsShrink)
                    {
                        // 縮小を開始する
                        scale = DoubtThreeAppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
                    }
                }

                return scale;
            };

        return builder;
    }

    /// <summary>
    /// スタミナオンの縮小が終わったあとの処理
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // フラグをオフ
        IsShrink = false;

        // フラグがon
        SessionManager.DoubtThreeAppealTime.IsStartAnimation = true;

        // 遷移
        Scene.DoubtThreeAppealTime.Move();
    }

    /// <summary>
    /// 現在の文堂スコア枠
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.Frame,
                Sprite = AppealTimeAtlas.TopCurrentMotedoScoreFrame,
            };

        // The current score frame sits at y 92 when MissionFlag is set and at y 80 otherwise; the
        // gap frame, at y 50, is shown only with the flag.
        if (SessionManager.DoubtThreeAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(-2, 92, 0);
        }
        else
        {
            builder.Position = new VFPosition(-2, 80, 0);
        }

        // WEBから取得したポイント数を表示する
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder());

        return builder;
    }

    /// <summary>
    /// 現在の文堂スコアのラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // The score is captured once and compared on each UpdateText call, with null returned
        // while it is unchanged.
        var currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;

        // スコアの切れ目がフォーマットできるように
        var builder = new VFLabelBuilder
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
                LocalPosition = new VFPosition(55, 0, 0),
            };

        // A new message is built only when the stored score differs from the one in UserStatus: a
        // change from 1200 to 1500 stores 1500 and returns its formatted text once, and later
        // calls return null again.
        builder.UpdateText += () =>
            {
                if (currentMotedoScore == SessionManager.UserStatus.DoubtThreeMotedoScore)
                {
                    return null;
                }

                // 変わってる場合は表示を変える
                currentMotedoScore = SessionManager.UserStatus.DoubtThreeMotedoScore;

                return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
            };

        return builder;
    }

    /// <summary>
    /// 目標まで文堂スコア枠の構築
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.Frame,
                Sprite = AppealTimeAtlas.GapToGoalmotedoScoreFrame,
                Position = new VFPosition(-1, 50, 0),
            };

        // Visibility follows MissionFlag on every check, but the label child is added only if the
        // flag was set at build time.
        builder.IsVisible += () =>
            {
                return SessionManager.DoubtThreeAppealTime.MissionFlag;
            };

        if (SessionManager.DoubtThreeAppealTime.MissionFlag)
        {
            // WEBから取得したポイント数を表示する
            builder.Children.Add(CreateGapToGoalMotedoScoreLabelBuilder());
        }

        return builder;
    }

    /// <summary>
    /// 目標まで文堂スコアのラベルの構築
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreLabelBuilder()
    {
        // This is the amount left to reach the hurdle, clamped at zero: a hurdle of 5000 with a
        // score of 3200 shows 1800, and a score of 6000 shows 0 instead of -1000.
        var diffScore = SessionManager.DoubtThreeAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtThreeMotedoScore;

        // 差分が0未満にならないように0にする
        if (diffScore < 0)
        {
            diffScore = 0;
        }

        var builder = new VFLabelBuilder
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
                LocalPosition = new VFPosition(-85, 0, 0),
            };

        // Recomputes the gap from MotedoHurdle and the user score when it no longer matches the
        // stored value, then clamps it again before formatting.
        builder.UpdateText += () =>
            {
                // 数字に変更があれば処理される
                if (diffScore == SessionManager.DoubtThreeAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtThreeMotedoScore)
                {
                    // 差分に変化が無いのでnull
                    return null;
                }

                // 差分の更新をするために再計算
                diffScore = SessionManager.DoubtThreeAppealTime.MotedoHurdle - SessionManager.UserStatus.DoubtThreeMotedoScore;

                // 差分が0未満にならないように0にする
                if (diffScore < 0)
                {
                    diffScore = 0;
                }

                return new VFMessage(StringUtil.FormatNumber(diffScore));
            };

        return builder;
    }

    /// <summary>
    /// 文堂ショップボタンのビルダー
    /// </summary>
    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        var builder = new VFButtonBuilder
            {
                NameAndDepth = Depth.Button,
                Sprite = AppealTimeAtlas.CoinShopButton,
                SE = ResourceSE.SE_01,
            };

        // The shop button sits at y -196 in mission mode and at -182 otherwise, lower in mission
        // mode like the start button base.
        if (SessionManager.DoubtThreeAppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(12.5f, -196, 0);
        }
        else
        {
            builder.Position = new VFPosition(12.5f, -182, 0);
        }

        builder.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };

        // The tab flag is cleared before CreateMotedoShop runs so the shop opens with the stamina
        // tab unselected; a new ShopBuildHelper is made on each click.
        builder.OnClick += () =>
            {
                var shopHelper = new ShopBuildHelper();

                // ショップに表示するものをMotedo(文堂)にセットする
                SessionManager.Shop.IsStaminaTabSelect = false;

                // ショップ表示
                shopHelper.CreateMotedoShop(false);
            };

        return builder;
    }

    /// <summary>
    /// 体力枠の構築
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        // With no free stamina the frame is scaled to zero rather than hidden. The captured count
        // lets UpdateScale recompute the scale only when FreeStamina changes: a change from 2 to 0
        // collapses the frame, and one from 0 to 1 restores it.
        int userFreeStamina = SessionManager.UserStatus.FreeStamina;

        var scale = Vector3.one;

        if (userFreeStamina > 0)
        {
            scale = Vector3.one;
        }
        else
        {
            scale = Vector3.zero;
        }

        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.StaminaCountBase,
                Sprite = AppealTimeAtlas.StaminaCountBase,
                LocalPosition = new VFPosition(139, -42, 0),
                Children = { CreateFreeStaminaCountLabelBuilder(), },
            };
        builder.UpdateScale += () =>
            {
                if (userFreeStamina != SessionManager.UserStatus.FreeStamina)
                {
                    userFreeStamina = SessionManager.UserStatus.FreeStamina;

                    if (userFreeStamina > 0)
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

        return builder;
    }

    /// <summary>
    /// フリースタミナ数のラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        // Initial text is '+' and the formatted count when the count is positive, for example +3,
        // and a single space when it is zero or below.
        var userFreeStamina = SessionManager.UserStatus.FreeStamina;

        // スコアの切れ目がフォーマットできるように
        var builder = new VFLabelBuilder
            {
                NameAndDepth = Depth.Label,
                Font = ResourceFont.MainFont,
                FontSize = 18,
                Height = 30,
                Width = 100,
                Alignment = NGUIText.Alignment.Center,
                MaxLine = 1,
                FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
                LocalPosition = new VFPosition(0, 0, 0),
            };

        if (userFreeStamina > 0)
        {
            builder.Message = new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        }
        else
        {
            builder.Message = new VFMessage(" ");
        }

        // Changes after build always use the '+' form, even at 0; at that value the parent frame's
        // UpdateScale sets zero scale, which also shrinks this child label.
        builder.UpdateText += () =>
            {
                if (userFreeStamina == SessionManager.UserStatus.FreeStamina)
                {
                    return null;
                }

                // 変わってる場合は表示を変える
                userFreeStamina = SessionManager.UserStatus.FreeStamina;

                return new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
            };

        return builder;
    }

    /// <summary>
    /// 説明ボタンの構築
    /// </summary>
    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        // 初期化
        var builder = new VFButtonBuilder
            {
                NameAndDepth = Depth.Button,
                Sprite = AppealTimeAtlas.ExplanationButton,
                SE = ResourceSE.SE_01,
                Position = new VFPosition(196, 317, 0),
            };

        // クリック時、縮小のエフェクト
        builder.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };

        // クリック時、挙動変更
        builder.OnClick += () => { DoubtThreeAppealTimePopupBuildHelper.CreateExplanationPopup(); };

        return builder;
    }

    /// <summary>
    /// FEVER時広告の構築
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        // The fever banner texture is placed 300 below the background's centre; it is built only
        // when FeverStartFlag is set.
        var builder = new VFGameObjectBuilder
            {
                NameAndDepth = Depth.FeverBanner,
                Texture = DoubtThreeAppealTimeTexture.FeverBannerAreaTop,
                LocalPosition = new VFPosition(0, -300, 0),
            };

        return builder;
    }

    /// <summary>
    /// 差分で使う奥行のenumを定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// These members supply NameAndDepth for the builders above: the background node uses
        /// Background, and its children use the later members.
        /// </summary>
        Background,
        DoubtynaObjects,
        CommentObjects,
        Base,
        Frame,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,
        FeverIconBadgeOff,
        Label,
        FeverBanner,
    }
}
