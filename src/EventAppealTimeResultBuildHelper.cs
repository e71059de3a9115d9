/*
 * Builds the event appeal challenge result screen as a tree of VF builders and handles the retry
 * and back-to-top actions. Create resets the static flags and fetches event info, and in the two
 * test modes it schedules an automatic retry. CreateEventAppealTimeResultPanel wraps one
 * full-screen background builder whose children are picked from SessionManager state: success
 * type, ranking flag, item fever rate and fever start flag. The static flags IsDestroy and
 * IsShrink link the callbacks: buttons and the fever countdown set them, the panel and heart icons
 * poll them, and AfterDestroy clears them. The item fever time label is built by its own public
 * method, captured in a static field and later reparented by the left-time frame, so its game
 * object must exist before that frame's setting runs.
 */
using System.Collections;
using LANNEZO.Core;

public class EventAppealTimeResultBuildHelper
{
    /// <summary>
    /// Each builder below gets one of these values through NameAndDepth. Members take implicit
    /// integer values in declaration order, so inserting a member shifts the numbers of every
    /// member after it.
    /// </summary>
    private enum Depth
    {
        Background,                         // 0
        RandomChara,                        // 1
        ResultObjects,                      // 2
        Base,                               // 3
        Frame,                              // 4
        RankingCalcingFrame,                // 5
        OffIcon,                            // 6
        OnIcon,                             // 7
        StaminaCountBase,                   // 8
        Button,                             // 9
        FeverIconBadgeOn,                   // 10
        FeverIconBadgeOff,                  // 11
        FeverIcon,                          // 12
        Label,                              // 13
        ItemFeverHeader,                    // 14
        ItemFeverLeftTimeFrame,             // 15
        ItemFeverLeftTimeLabel,             // 16
        TopButton,                          // 17
        FeverBanner,                        // 18
    }

    /// <summary>
    /// 破棄済みフラグ
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// 現在の設問タイプ
    /// </summary>
    public static int CurrentQuestionType { get; set; }

    /// <summary>
    /// ハートタッチフラグ
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// アイテムフィーバーの残り時間のウィジェット
    /// </summary>
    private static UnityEngine.GameObject ItemFeverLeftTimeLabel { get; set; }

    /// <summary>
    /// ビルド作成
    /// </summary>
    public static void Create()
    {
        // Both flags are static and outlive any panel, so they are cleared before the new panel's
        // IsDestroy callback and the heart scale callbacks start reading them.
        IsDestroy = false;
        IsShrink = false;

        // イベント応援チャレンジ情報取得
        EventAppealTimeHelper.GetEventAppealInfo(false);

        // 全問正解テストモード、サルテストモードの場合
        if (SessionManager.UserStatus.EventAppealTimeAllTestMode ||
            SessionManager.UserStatus.EventAppealTimeMonkeyTestMode)
        {
            // 1秒後にハートをタッチする処理を自動で行う為、その待機処理を入れる
            VFSceneManager.SceneController.StartCoroutine(AfterShrink());
        }
    }

    /// <summary>
    /// ハートのタッチ後の待機処理
    /// </summary>
    private static IEnumerator AfterShrink()
    {
        // After one second it calls AfterShrinkFinished directly. This skips the stamina check,
        // the IsShrink flag and the heart shrink, and moves straight on to the next scene.
        yield return new UnityEngine.WaitForSeconds(1f);
        AfterShrinkFinished();
    }

    /// <summary>
    /// イベント応援チャレンジリザルト画面を作る
    /// </summary>
    public static IVFPanelBuilder CreateEventAppealTimeResultPanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.AppealTimeResult;
        panel.Children.Add(CreateEventAppealTimeResultBuilder());
        // The panel polls this lambda, which returns the static flag. The flag is set true by the
        // top button and by the fever-end popup's callback.
        panel.IsDestroy += () => { return IsDestroy; };
        // Both flags are cleared after destruction, so a later build of this screen does not start
        // out destroyed or with a heart already shrinking.
        panel.AfterDestroy += () =>
        {
            IsDestroy = false;
            IsShrink = false;
        };
        // 画面作成時に追加するフラグ
        panel.AddSetting += (gameobject) =>
        {
            if (SessionManager.EventAppealTime.TutorialResultFlag)
            {
                EventAppealTimeTutorialHelper.SetTutorialNumber(
                    EventAppealTimeTutorialHelper.TutorialEventAppealTime.Popup3);
            }
        };
        return panel;
    }

    /// <summary>
    /// アイテムフィーバーの残り時間のウィジェットを作る
    /// </summary>
    public static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeLabelBuilder()
    {
        // The label starts offscreen and with empty text. The left-time frame later moves it into
        // place, using the game object stored in ItemFeverLeftTimeLabel by the AddSetting handler
        // below.
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.ItemFeverLeftTimeLabel;
        label.Message = new VFMessage(string.Empty);
        label.Font = ResourceFont.MainFont;
        label.FontSize = 18;
        label.Height = 40;
        label.Width = 100;
        label.Alignment = NGUIText.Alignment.Center;
        label.MaxLine = 1;
        label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        label.LocalPosition = ScreenUtil.OffscreenPosition;
        label.AddSetting += (gameobject) => { ItemFeverLeftTimeLabel = gameobject; };
        // Shared by the fever-end popup's OK action: it marks this panel for destruction through
        // IsDestroy, then builds the top screen.
        System.Action ToTopCallback = () =>
        {
            IsDestroy = true;
            EventAppealTimeTopBuildHelper.Create();
        };
        // Each label built by this method gets its own timer and isCounting, captured by the
        // UpdateText closure. The countdown starts when the label first updates, not when the
        // fever started.
        float timer = 0;
        bool isCounting = true;
        label.UpdateText += () =>
        {
            if (isCounting == false)
            {
                return new VFMessage("00:00");
            }

            // Adds each frame's deltaTime and subtracts the whole seconds elapsed from the fixed
            // ItemFeverLeftResultTime. For example, with 90 and a timer of 30.4, FloorToInt gives
            // 30 and 60 seconds are left.
            timer = timer + UnityEngine.Time.deltaTime;
            int leftTimeSecond = SessionManager.EventAppealTime.ItemFeverLeftResultTime
                                 - UnityEngine.Mathf.FloorToInt(timer);
            // When the countdown reaches zero or below, the OK popup opens. If
            // ItemFeverLeftResultTime is already 0 or less, this happens on the first update.
            if (leftTimeSecond <= 0)
            {
                PopupBuildHelper.CreateCommonOKPopup(
                    new VFMessage("フィーバーが終了しましたので、\nトップに戻ります！",
                        "Fever has ended! \nGo back to the top!"),
                    null,
                    ToTopCallback,
                    PopUpAtlas.CommonMaskBackground);
                // Clearing isCounting makes every later update return "00:00" at the top of the
                // lambda, so the popup is created only once.
                isCounting = false;
            }

            // Splits the seconds into minutes and seconds with two-digit padding. For example, 125
            // becomes 2 and 5 and shows "02:05".
            return new VFMessage(string.Format("{0:00}:{1:00}",
                leftTimeSecond / 60, leftTimeSecond % 60));
        };
        return label;
    }

    /// <summary>
    /// イベント応援チャレンジリザルトビルダーを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateEventAppealTimeResultBuilder()
    {
        // This root fills the display. Its background depends on the success type: the Good value
        // gets the Good texture and any other value gets the Excellent texture.
        VFGameObjectBuilder panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.Background;
        panel.Texture = SessionManager.EventAppealTime.EventSuccessType == (int) EventAppealTimeHelper.
            EventSuccessType.Good
            ? EventAppealTimeTexture.EventResultGoodBackground
            : EventAppealTimeTexture.EventResultExcellentBackground;
        panel.Height = (int) ScreenUtil.DisplayHeight;
        panel.Width = (int) ScreenUtil.DisplayWidth;
        panel.LocalPosition = new VFPosition(VFPositionType.Center);
        // ランダムキャラクター
        panel.Children.Add(CreateRandomCharaBuilder());
        // オブジェクト群
        panel.Children.Add(CreateResultIconBuilder());
        // イベント応援チャレンジリトライボタンベース
        panel.Children.Add(CreateEventAppealAgainButtonBaseBuilder());
        // ランダムコメントベース
        panel.Children.Add(CreateRandomCommentBaseBuilder());
        // 獲得イベントもてドスコアのフレーム
        panel.Children.Add(CreateGotEventMotedoScoreFrameBuilder());
        // 現在イベントもてドスコアのフレーム
        panel.Children.Add(CreateCurrentEventMotedoScoreFrameBuilder());
        // 現在イベントランキングのフレーム
        if (SessionManager.EventRanking.EventRankingFlag)
        {
            // The ranking frame is added only while the event ranking flag is on. Otherwise no
            // ranking row appears at all.
            panel.Children.Add(CreateCurrentEventRankingFrameBuilder());
        }

        // トップ画面戻るボタン
        panel.Children.Add(CreateTopButtonBuilder());
        // アイテムフィーバーヘッダー
        if (System.Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate),
            SessionManager.EventAppealTime.ItemFeverRateResult))
        {
            // アイテムフィーバーヘッダー
            panel.Children.Add(CreateItemFeverHeaderBuilder());
            // アイテムフィーバー残り時間（秒）のフレーム
            panel.Children.Add(CreateCurrentItemFeverLeftTimeFrameBuilder());
        }

        // フィーバー時間エリアの下にバナー表示
        if (SessionManager.EventAppealTime.EventFeverStartFlag)
        {
            // The banner follows EventFeverStartFlag, a separate flag from the item fever rate
            // checked above.
            panel.Children.Add(CreateFeverBannerAreaBuilder());
        }

        return panel;
    }

    /// <summary>
    /// ランダムキャラクターを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateRandomCharaBuilder()
    {
        VFGameObjectBuilder random = new VFGameObjectBuilder();
        random.NameAndDepth = Depth.RandomChara;
        // The character image is a downloaded texture named by EventIconFileName.
        random.Texture = new DlTexture(SessionManager.EventAppealTime.EventIconFileName);
        // 勝ち
        if (SessionManager.EventAppealTime.EventSuccessType ==
            (int)EventAppealTimeHelper.EventSuccessType.Good)
        {
            // Only a Good result on the TreasureBox question type uses the alternate position.
            // Every other Good case and every non-Good result use (119, 50).
            random.Position = CurrentQuestionType == (int) EventAppealTimeHelper.EventQuestionType.TreasureBox
                ? new VFPosition(145f, -29f) : new VFPosition(119f, 50f);
        }
        // 引き分け
        else
        {
            random.Position = new VFPosition(119f, 50f);
        }
        return random;
    }

    /// <summary>
    /// オブジェクト群を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateResultIconBuilder()
    {
        VFGameObjectBuilder result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.ResultObjects;
        // Sprite and position follow the same split as the character: a Good result on TreasureBox
        // shifts right to x 12, and all other cases sit at x -90.
        if (SessionManager.EventAppealTime.EventSuccessType == (int)EventAppealTimeHelper.EventSuccessType.Good)
        {
            result.Sprite = EventAppealTimeAtlas.EventResultGoodIcon;
            result.Position =
                CurrentQuestionType == (int)EventAppealTimeHelper.EventQuestionType.TreasureBox
                    ? new VFPosition(12f, 182f) : new VFPosition(-90, 182f);
        }
        else
        {
            result.Sprite = EventAppealTimeAtlas.EventResultExcellentIcon;
            result.Position = new VFPosition(-90, 182f);
        }
        return result;
    }

    /// <summary>
    /// イベント応援チャレンジリトライボタンベースを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateEventAppealAgainButtonBaseBuilder()
    {
        VFGameObjectBuilder bodyObject = new VFGameObjectBuilder();
        bodyObject.NameAndDepth = Depth.Base;
        bodyObject.Texture = EventAppealTimeTexture.EventAppealTimeStartBase;
        bodyObject.Height = 132;
        bodyObject.Width = 480;
        bodyObject.Position = new VFPosition(0, -201f);
        // 大きいハートタッチボタン
        bodyObject.Children.Add(CreateEventAppealAgainButtonBuilder());
        // ハートアイコン
        bodyObject.Children.Add(CreateStaminaIconBuilderList());
        // The texture is switched to sliced with 72-pixel left and 75-pixel right borders, using
        // NGUI's left, bottom, right, top order. This keeps the rounded ends intact while the
        // middle stretches to the 480 width.
        bodyObject.AddSetting += (gameobject) =>
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new UnityEngine.Vector4(72, 0, 75, 0);
        };
        return bodyObject;
    }

    /// <summary>
    /// イベント応援チャレンジリトライボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateEventAppealAgainButtonBuilder()
    {
        // ボタン
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.Button;
        button.Texture = EventAppealTimeTexture.EventAppealTimeStartAgain;
        button.LocalPosition = new VFPosition(3f, 15f, 0f);
        button.SE = ResourceSE.SE_01;
        button.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
        // If CheckEventStaminaEnough passes, IsShrink is set, and the on-heart whose index equals
        // the current Stamina starts shrinking on its next scale update. When that shrink
        // completes, it calls AfterShrinkFinished.
        button.OnClick += () =>
        {
            // スタミナまたは無料のスタミナが足りている場合
            if (EventAppealTimeHelper.CheckEventStaminaEnough())
            {
                // ハートのタッチ処理済みフラグをON
                IsShrink = true;
                // With Stamina at 0, no on-heart has a matching index and nothing would shrink. So
                // one free stamina is spent here and the flow moves on at once.
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            }
            // スタミナが足りない場合
            else
            {
                // When stamina falls short, the popup depends on coins: enough coins opens the
                // stamina shortage popup, and otherwise the popup for both stamina and coins
                // opens.
                if (EventAppealTimeHelper.CheckEventCoinEnough())
                {
                    EventAppealTimePopupBuildHelper.CreateEventStaminaShortagePopup();
                }
                else
                {
                    EventAppealTimePopupBuildHelper.CreateEventStaminaAndCoinShortagePopup();
                }
            }
        };
        // If either fever flag is on, both the on and off badges are added at the same spot. The
        // helper methods decide what each badge shows.
        if (SessionManager.EventAppealTime.EventFeverStartFlag ||
            SessionManager.EventAppealTime.EventEntryFeverStartFlag)
        {
            button.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOn(
                Depth.FeverIconBadgeOn, new VFPosition(-137f, 40f)));
            button.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOff(
                Depth.FeverIconBadgeOff, new VFPosition(-137f, 40f)));
        }

        return button;
    }

    /// <summary>
    /// ハートアイコンリストを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaIconBuilderList()
    {
        VFGameObjectBuilder pool = new VFGameObjectBuilder();
        pool.NameAndDepth = Depth.Base;
        pool.Name = "StaminaBase";
        // When an item fever is active, which is the same check as for the header, the whole heart
        // row shifts 45.7 to the right.
        pool.LocalPosition = System.Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate),
            SessionManager.EventAppealTime.ItemFeverRateResult)
            ? new VFPosition(45.7f, 0f)
            : new VFPosition(0f, 0f);
        // The free stamina counter is added after the heart icons, so it is the last child of this
        // row.
        pool.Children.AddRange(CreateOffIconsBuilderList());
        // 無料のスタミナ
        if (SessionManager.UserStatus.FreeStamina > 0)
        {
            pool.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }

        return pool;
    }

    /// <summary>
    /// ハートのアイコンビルダーリスト
    /// </summary>
    private static System.Collections.Generic.IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        System.Collections.Generic.List<IVFGameObjectBuilder> icons = new System.Collections.Generic.List<
            IVFGameObjectBuilder>();
        // Builds one heart per point of EventMaxStamina, with 1-based indices matching Stamina
        // values. A maximum of 0 or less adds no hearts.
        for (int index = 1; index <= SessionManager.EventAppealTime.EventMaxStamina; index++)
        {
            icons.Add(CreateOffIconBuilder(index));
        }

        return icons;
    }

    /// <summary>
    /// 基本ハートビルダーの作成
    /// </summary>
    /// <param name="index">配列番号</param>
    /// <returns>基本ハートビルダー</returns>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        float iconWidth = 32f;
        float space = 7f;
        float stride = iconWidth + space;
        // Total row width is the icon widths plus the gaps between them. offsetX centres the first
        // icon on that width and then adds 4. For example, a maximum of 5 gives a width of 188 and
        // a first x of -74, then -35, 4, 43 and 82 at the 39 stride.
        float width = iconWidth * SessionManager.EventAppealTime.EventMaxStamina + space *
                               (SessionManager.EventAppealTime.EventMaxStamina - 1);
        float offsetX = (-(width / 2f) + (iconWidth / 2f)) + 4f;
        float offsetY = -42f;
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OffIcon,
            Texture = EventAppealTimeTexture.StaminaOffIcon,
            LocalPosition = new VFPosition(offsetX + (stride * (index - 1)), offsetY),
            Children =
            {
                CreateStaminaOnIconBuilder(index)
            }
        };
    }

    /// <summary>
    /// Onハートビルダーの作成
    /// </summary>
    /// <param name="iconIndex">配列番号</param>
    /// <returns>Onハートビルダー</returns>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // scale is captured by the UpdateScale closure, so each shrink step carries over between
        // frames for this icon only.
        UnityEngine.Vector3 scale = UnityEngine.Vector3.one;
        VFGameObjectBuilder icon = new VFGameObjectBuilder();
        icon.NameAndDepth = Depth.OnIcon;
        icon.Texture = EventAppealTimeTexture.StaminaOnIcon;
        icon.LocalScale = scale;
        icon.LocalPosition = new VFPosition(0f, 0f);
        // A heart is fully visible while its index is at or below the current Stamina. For
        // example, with Stamina 3 hearts 1 to 3 show and the rest are hidden, leaving only the off
        // icons underneath.
        icon.UpdateAlpha += () => { return SessionManager.UserStatus.Stamina >= iconIndex ? 1f : 0f; };
        icon.UpdateScale += () =>
        {
            // Only the top filled heart, whose index equals Stamina, shrinks, and only while
            // IsShrink is set. The helper returns each next scale and receives AfterShrinkFinished
            // as its callback.
            if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
            {
                scale = EventAppealTimeHelper.ShrinkEventStaminaOnIcon(scale, AfterShrinkFinished);
            }

            return scale;
        };
        return icon;
    }

    /// <summary>
    /// ハートのタッチ後の処理（縮小より先に移動エフェクトを待機してたら移動）
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // Reached from three places: the test-mode coroutine, the zero-stamina free-stamina tap
        // and the heart shrink callback. Clearing IsShrink first stops any heart from shrinking
        // further before the scene moves.
        IsShrink = false;
        SessionManager.EventAppealTime.IsEventStartAnimation = true;
        Scene.EventAppealTime.Move();
    }

    /// <summary>
    /// ランダムコメントベースを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Sprite = EventAppealTimeAtlas.EventRandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 274,
            Position = new VFPosition(-90, -79f),
            Children =
            {
                CreateRandomCommentLabelBuilder()
            }
        };
    }

    /// <summary>
    /// ランダムコメントを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.EventAppealTime.EventRandomCommentBody)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 100,
            Width = 230,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 4,
            FontColor = UnityEngine.Color.black,
            LocalPosition = new VFPosition(0, 0),
        };
    }

    /// <summary>
    /// 獲得イベントもてドスコアのフレームを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateGotEventMotedoScoreFrameBuilder()
    {
        VFGameObjectBuilder panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.Frame;
        panel.Sprite = EventAppealTimeAtlas.EventGotMotedoScoreFrame;
        panel.Position = new VFPosition(-111f, 76f);
        panel.Children.Add(CreateGotEventMotedoScoreLabelBuilder());
        // フィーバーアイコン
        if (SessionManager.EventAppealTime.EventFeverStartFlag)
        {
            panel.Children.Add(CreateFeverIcon());
        }
        return panel;
    }

    /// <summary>
    /// 獲得イベントもてドスコアのラベルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateGotEventMotedoScoreLabelBuilder()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.Message = new VFMessage(SessionManager.EventAppealTime.EventReceivedMotedo.ToString());
        label.Font = ResourceFont.MainFont;
        // Scores below 100, including any negative value, use size 40. Anything of three or more
        // digits drops to 32 with a slightly higher offset, so it fits the 100 width.
        if (SessionManager.EventAppealTime.EventReceivedMotedo < 100)
        {
            label.FontSize = 40;
            label.LocalPosition = new VFPosition(24f, 1f, 0f);
        }
        else
        {
            label.FontSize = 32;
            label.LocalPosition = new VFPosition(24f, 1.5f, 0f);
        }

        label.Height = 80;
        label.Width = 100;
        label.Alignment = NGUIText.Alignment.Center;
        label.MaxLine = 1;
        label.FontColor = UnityEngine.Color.white;
        return label;
    }

    /// <summary>
    /// フィーバーアイコンを作る
    /// </summary>
    public static IVFGameObjectBuilder CreateFeverIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverIcon,
            Sprite = EventAppealTimeAtlas.EventAppealTimeResultFever,
            LocalPosition = new VFPosition(5.8f, 31.6f, 0f)
        };
    }

    /// <summary>
    /// 現在イベントもてドスコアのフレームを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = EventAppealTimeAtlas.EventResultCurrentMotedoScoreFrame,
            Position = new VFPosition(-86f, 28.5f),
            Children =
            {
                CreateCurrentEventMotedoScoreLabelBuilder()
            }
        };
    }

    /// <summary>
    /// 現在イベントもてドスコアのラベルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder()
    {
        // current holds the score last shown. UpdateText returns null while the score is
        // unchanged, and returns a new formatted message only when the score differs, updating
        // current at the same time.
        int current = SessionManager.UserStatus.EventMotedoScore;
        VFLabelBuilder panel = new VFLabelBuilder();
        panel.NameAndDepth = Depth.Label;
        panel.Message = new VFMessage(current.FormatNumber());
        panel.Font = ResourceFont.MainFont;
        panel.FontSize = 18;
        panel.Height = 40;
        panel.Width = 100;
        panel.Alignment = NGUIText.Alignment.Center;
        panel.MaxLine = 1;
        panel.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        panel.LocalPosition = new VFPosition(64f, -1.5f, 0f);
        panel.UpdateText += () =>
        {
            if (current == SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }

            current = SessionManager.UserStatus.EventMotedoScore;
            return new VFMessage(current.FormatNumber());
        };
        return panel;
    }

    /// <summary>
    /// 現在イベントランキングのフレームを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventRankingFrameBuilder()
    {
        VFGameObjectBuilder panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.Frame;
        panel.Sprite = EventAppealTimeAtlas.EventGotMotedoRankingFrame;
        panel.Position = new VFPosition(-86f, -6.5f, 0f);
        // 現在イベントランキングが存在する場合
        if (SessionManager.EventAppealTime.EventRanking > 0)
        {
            // 現在イベントランキングのラベル
            panel.Children.Add(CreateCurrentEventRankingLabelBuilder());
        }
        else
        {
            // 集計中のフレーム
            panel.Children.Add(CreateRankingCalcingFrameBuilder());
        }
        return panel;
    }

    /// <summary>
    /// 現在イベントランキングのラベルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventRankingLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventRanking.FormatNumber()),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(66f, -1.5f, 0f)
        };
    }

    /// <summary>
    /// 集計中のフレームを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateRankingCalcingFrameBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankingCalcingFrame,
            Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(64.28f, -0.5f, 0f),
            Width = 124,
            Height = 33,
            Children =
            {
                CreateCalcingRankingLabelBuilder()
            }
        };
    }

    /// <summary>
    /// 集計中のラベルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCalcingRankingLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage("集計中", "Calculating"),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor("#3A5D7A"),
            LocalPosition = new VFPosition(2.5f, -0.5f, 0f)
        };
    }

    /// <summary>
    /// 無料のスタミナ個数ベースを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
            LocalPosition = new VFPosition(139f, -42f),
            Children = { CreateFreeStaminaCountLabelBuilder() }
        };
    }

    /// <summary>
    /// 無料のスタミナ個数ラベルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        // freeStamina caches the count last shown. This row is only added when FreeStamina is
        // above 0, so the blank text for 0 or less applies only if the value changes at build
        // time.
        int freeStamina = SessionManager.UserStatus.FreeStamina;

        var building = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0, 0)
        };
        building.Message = freeStamina <= 0 ? new VFMessage(" ") : new VFMessage("+" + freeStamina.FormatNumber());
        // Returns null until FreeStamina differs from the cache. After any change the text is "+"
        // followed by the new count, so a later drop to 0 shows "+0" rather than the blank.
        building.UpdateText += () =>
        {
            if (freeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }

            freeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + freeStamina.FormatNumber());
        };
        return building;
    }

    /// <summary>
    /// トップ画面戻るボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateTopButtonBuilder()
    {
        var building = new VFButtonBuilder()
        {
            NameAndDepth = Depth.TopButton,
            LocalPosition = new VFPosition(197f, 316f),
            SE = ResourceSE.SE_01
        };
        building.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
        building.OnClick += () =>
        {
            // Sets IsDestroy so the panel's callback reports it for destruction, then builds the
            // top screen. This is the same sequence as the fever-end popup's callback.
            IsDestroy = true;
            EventAppealTimeTopBuildHelper.Create();
        };
        // Checks the persistent download folder for a PNG named after the atlas sprite. If the
        // file is there, the downloaded texture is used; otherwise the built-in atlas sprite is
        // used.
        string spriteFileName = EventAppealTimeAtlas.ButtonEventAppealtimeTop.SpriteName + ".png";
        if (System.IO.File.Exists(VFDownloadDirectory.Persistent.Path + "/" + spriteFileName))
        {
            building.Texture = new DlTexture(spriteFileName);
        }
        else
        {
            building.Sprite = EventAppealTimeAtlas.ButtonEventAppealtimeTop;
        }

        return building;
    }

    /// <summary>
    /// アイテムフィーバーヘッダーを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateItemFeverHeaderBuilder()
    {
        VFGameObjectBuilder panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.ItemFeverHeader;
        panel.LocalPosition = new VFPosition(0, 309.9f, 0);
        // The three-times header is the default. Only the FeverFiveTimes rate swaps it, so any
        // other defined fever rate also shows the three-times art.
        IVFTexture feverTexture = EventAppealTimeTexture.FeverThreeTimesHeaderResult;
        if (SessionManager.EventAppealTime.ItemFeverRateResult ==
            EventAppealTimeHelper.EventFeverRate.FeverFiveTimes)
        {
            feverTexture = EventAppealTimeTexture.FeverFiveTimesHeaderResult;
        }

        panel.Texture = feverTexture;
        return panel;
    }

    /// <summary>
    /// アイテムフィーバー残り時間（秒）のフレームを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeFrameBuilder()
    {
        VFGameObjectBuilder panel = new VFGameObjectBuilder();
        panel.NameAndDepth = Depth.ItemFeverLeftTimeFrame;
        panel.Position = new VFPosition(-139.5f, -243f);
        // This texture is chosen with the same three-times default and five-times swap as the
        // header.
        IVFTexture feverTexture = EventAppealTimeTexture.FeverThreeLeftTimeBase;
        if (SessionManager.EventAppealTime.ItemFeverRateResult ==
            EventAppealTimeHelper.EventFeverRate.FeverFiveTimes)
        {
            feverTexture = EventAppealTimeTexture.FeverFiveLeftTimeBase;
        }

        panel.Texture = feverTexture;
        panel.AddSetting += (gameobject) =>
        {
            // Moves the separately built countdown label under this frame. ParentHasChanged lets
            // the NGUI widget register with its new parent, and the label is then placed at x 31.2
            // and half scale. This depends on the label's own AddSetting having stored its game
            // object first.
            ItemFeverLeftTimeLabel.transform.parent = gameobject.transform;
            ItemFeverLeftTimeLabel.GetComponent<UILabel>().ParentHasChanged();
            ItemFeverLeftTimeLabel.transform.localPosition = new UnityEngine.Vector3(31.2f, 0);
            ItemFeverLeftTimeLabel.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f);
        };
        return panel;
    }

    /// <summary>
    /// フィーバー時間エリアの下にバナー表示を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        VFGameObjectBuilder banner = new VFGameObjectBuilder();
        banner.NameAndDepth = Depth.FeverBanner;
        // The Excellent banner is the default, and only a Good success type switches to the
        // success banner. The banner sits at y -300, under the fever time area.
        IVFTexture feverBannerTexture = EventAppealTimeTexture.FeverBannerAreaExcellent;
        // 勝ち
        if (SessionManager.EventAppealTime.EventSuccessType ==
            (int)EventAppealTimeHelper.EventSuccessType.Good)
        {
            feverBannerTexture = EventAppealTimeTexture.FeverBannerAreaSuccess;
        }

        banner.Texture = feverBannerTexture;
        banner.LocalPosition = new VFPosition(0, -300f, 0);
        return banner;
    }
}
