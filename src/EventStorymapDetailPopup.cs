/*
 * Builds and shows a detail popup for one event's story map: Create stores the event id in session
 * state and runs a data request whose callback keeps the response DTO and builds the panel tree.
 * The tree is a mask plus a popup frame holding a downloaded background image, a close button and
 * a scroll view whose children depend on whether the event is open, in entry or neither. Reward
 * icon rows are laid out by moving a shared static cursor, DrawPositionY, downward. The resulting
 * TotalScrollHeight, together with TopObjectY, is read on the first frame update to size the
 * scroll background. Closing works through the static IsPopupMaskPanelDestroy flag, which the
 * close button sets and the panel polls and then resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントストーリーマップ詳細ダイアログ
/// </summary>
public class EventStorymapDetailPopup
{

    /// <summary>
    /// Depth
    /// </summary>
    private enum Depth
    {
        //　マスク(最背面)
        Mask = 0,
        //　ポップアップ背景
        PopupBackground = 1,
        //　ワッパパネル 直下
        Background = 2,
        //　閉じるボタン
        CloseButton = 3,
        //　スクロールビューの表示領域を消す背景
        ScrollBackground = 4,
        //　ストーリー閲覧の背景
        StoryReadBackground = 5,
        //　早期クリア獲得日時の背景
        EarlyClearBackground = 6,
        //　ランク表示場所
        RankIcon = 7,
        //　END STATUS ボタン
        GoEndStatusButton = 8,
        //　ストーリーを閲覧するボタン
        StoryReadButton = 9,
        //　章題表示ラベル
        ChapterNameLabel = 10,
        //　早期クリア獲得日時ラベル
        EarlyClearLabel = 11,
        //　ランク表示ラベルキャプション
        RankCaption = 12,
        //　タップするとボタン説明ラベルキャプション
        TapIconCaption = 13,
        //　獲得漢ラベルキャプション
        GetOtokoFileCaption = 14,
        //　早期クリア達成報酬キャプション
        EarlyClearRewardCaption = 15,
        //　全ステージクリア達成報酬キャプション
        AllClearRewardCaption = 16,
        //　ランク獲得報酬キャプション
        RankRewardCaption = 17,
        //　漢アイコンラベル
        OtokoFileIconLabel = 18,
        //　漢アイコン
        OtokoFileIcon = 19,
        //　ボイス獲得済みアイコン
        VoiceIcon = 20,
        //　ストーリー取得済みアイコン
        StoryIcon = 21,
        //　レアリティ
        Rarity = 22,
        //　ファイル番号
        FileNo = 23,
        // ランキングの空欄
        EventRankingBackground = 24,
        // イベントランキング表示ラベル
        EventRankingLabel = 25,
    }
    /// <summary>
    /// ポップアップが破棄される時にtrueにする
    /// シーン遷移時にはこの値をfalseにしておく
    /// </summary>
    public static bool IsPopupMaskPanelDestroy = false;

    #region プロパティ

    /// <summary>
    ///     スクロールビュー 高さ
    /// </summary>
    private const int ScrollViewHeight = 491;
    /// <summary>
    ///     スクロールビュー 横幅
    /// </summary>
    private const int ScrollViewWidth = 400;
    /// <summary>
    ///     スクロールビュー上部のイベント情報部分の高さ
    /// </summary>
    private const int ScrollHeaderHeight = 300;
    /// <summary>
    /// スクロールの背景
    /// </summary>
    private static GameObject ScrollBackgroundGameObject;
    /// <summary>
    /// スクロールビューの全体の高さ
    /// </summary>
    private static int TotalScrollHeight;
    /// <summary>
    /// ポップアップ上部の余白
    /// </summary>
    private static float TopObjectY;
    /// <summary>
    /// 描画位置のスタート地点
    /// </summary>
    private static float DrawPositionY;
    /// <summary>
    /// レスポンスのDTO
    /// </summary>
    static EventStorymapDetailDto DetailDto;

    #endregion

    #region ポップアップ作成メソッド

    /// <summary>
    ///     ポップアップ作成メソッド
    /// </summary>
    /// <param name="eventID">指定したイベントのID</param>
    public static void Create(int eventID)
    {
        // The id must be stored before the request runs, because the background image path and the
        // rank popup logo path both read ConfirmEventId from session state later.
        SessionManager.Event.ConfirmEventId = eventID;
        // The popup is not built here; METHOD receives the response and builds it, so nothing
        // appears until the request completes.
        new EventStorymapDetailDao(METHOD).Execute();
    }
    #endregion

    #region 各種ビルダーメソッド

    /// <summary>
    /// Response callback: the DTO must be stored in the static field before the panel is built,
    /// because every builder method below reads DetailDto while the tree is being constructed.
    /// </summary>
    private static readonly Action<EventStorymapDetailDto> METHOD = resultList =>
    {
        // Replaces any earlier response, so an already open popup would see the new data in its
        // later click handlers.
        DetailDto = resultList;
        // Building the panel runs CreateScrollViewBuilder, which resets and recomputes the static
        // layout fields for this response.
        CreatePanelBuilder().Create();
    };

    /// <summary>
    ///     ポップアップのPanelビルダー作成メソッド
    /// </summary>
    private static IVFPanelBuilder CreatePanelBuilder()
    {
        // The panel is destroyed while IsDestroy returns true, and AfterDestroy clears the flag
        // again so the next popup does not close straight away.
        return new VFPanelBuilder()
        {
            IsDestroy = () => IsPopupMaskPanelDestroy,
            // ポップアップが破棄された後にフラグを戻す
            AfterDestroy = () => IsPopupMaskPanelDestroy = false,
            NameAndDepth = PanelDepth.EventStorymapDetailPopup,
            Children = {
                CreateCommonMask(),
                CreatePopupBackgroundBuilder(),
            },
        };
    }
    /// <summary>
    /// Popup frame with its opening animation; it carries the image background, which holds the
    /// scroll view, and the close button as siblings.
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        // The background is listed before the close button, so the close button is added after it
        // in the frame's children.
        return new VFGameObjectBuilder()
        {
            Position = new VFPosition(0f, 0f, 0f),
            Sprite = PopUpAtlas.BgPopupLarge,
            NameAndDepth = Depth.PopupBackground,
            Children = {
                CreateBackgroundBuilder(),

                CreateCloseButton(),
            },
            Animation = new PopupAnimation(),
        };
    }


    /// <summary>
    ///     スクロールビューの表示部分の背景　ポップアップのコンポーネントより下にする
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBackground()
    {
        // Captured by both lambdas: AddSetting fills it when the object is created, and Update
        // uses it later.
        BoxCollider bc = null;
        // Makes the resize in Update run once, on the first update after creation.
        bool updateFlag = true;

        // Width and Height here are placeholders; the real height is only known after
        // CreateScrollViewBuilder has finished laying out every section, so it is applied in
        // Update.
        return new VFGameObjectBuilder()
        {
            Position = new VFPosition(0, 0, 0),
            Width = EventStorymapDetailPopup.ScrollViewWidth,
            Height = 100,
            SpriteType = UIBasicSprite.Type.Sliced,
            NameAndDepth = Depth.ScrollBackground,
            AddSetting = (gameObject) =>
            {
                // Kept in a static field so the Update lambda can reach the created object.
                ScrollBackgroundGameObject = gameObject;
                // サイズ直すのにBoxCollider使う
                bc = ScrollBackgroundGameObject.GetComponent<BoxCollider>();
            },
            Update = new Action(() =>
            {
                // Deferred to the first update because TotalScrollHeight and DrawPositionY are
                // assigned after this builder is created, at the end of CreateScrollViewBuilder.
                if (updateFlag)
                {
                    // サイズ直す bc.sizeとUISpriteでサイズを変更させる
                    bc.size = new Vector3(ScrollViewWidth, TotalScrollHeight, 0f);
                    // Both the collider and the sliced sprite get the full content height, so the
                    // dragged area matches what is drawn.
                    UISprite us = ScrollBackgroundGameObject.GetComponent<UISprite>();
                    us.height = TotalScrollHeight;
                    // Centres the background between the top marker and the last drawn row, then
                    // shifts it 20 down. Example: DrawPositionY -293 and TopObjectY 242 give y =
                    // -(293 - 242) / 2 - 20 = -45.5.
                    ScrollBackgroundGameObject.transform.localPosition = new Vector3(0f, -(Mathf.Abs(DrawPositionY) - Mathf.Abs(TopObjectY)) / 2 - 20);
                    // Cleared so later frames leave the size and position alone.
                    updateFlag = false;
                }
            }),
        };
    }

    /// <summary>
    /// ポップアップ背景
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Starts with a transparent texture that is replaced once the event-specific image has
        // downloaded.
        return new VFGameObjectBuilder
        {
            Position = new VFPosition(0, 0, 0),
            Texture = new VFTexture("TransparencyBG.png"),
            AddSetting = (gameObject) =>
            {
                // The image name depends on the event id, so each event shows its own background,
                // served from the event info source.
                string backgroundimagePath = string.Format("{0}/bg_event_storymap_detail_{1}.png", SrcServer.EventInfo, SessionManager.Event.ConfirmEventId);

                UITexture ut = gameObject.GetComponent<UITexture>();
                // The download runs as a coroutine on the scene controller and fills the UITexture
                // when it arrives.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(backgroundimagePath, ut));

            },
            NameAndDepth = Depth.Background,
            Children = {
                CreateScrollViewBuilder()
            }
        };
    }

    /// <summary>
    /// 共通マスク
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        // Full-screen mask at the lowest depth, sized by ScreenUtil to cover the screen behind the
        // popup.
        return new VFGameObjectBuilder()
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0f, 0f, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    private static VFButtonBuilder CreateCloseButton()
    {
        // Clicking only sets the static flag; the panel's IsDestroy check picks it up and removes
        // the popup.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5f, -370f, 0f),
            SE = ResourceSE.SE_02,
            OnClick = () => { IsPopupMaskPanelDestroy = true; },
        };
    }

    /// <summary>
    ///     スクロールビュー
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        // Builds the scroll content and, as a side effect, sets DrawPositionY and
        // TotalScrollHeight, which the scroll background reads on its first update.
        var builder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.EventStorymapDetailPopupScrollView,
            Height = EventStorymapDetailPopup.ScrollViewHeight,
            Width = EventStorymapDetailPopup.ScrollViewWidth,
            DisableDragIfFits = true,
            DragEffect = UIScrollView.DragEffect.Momentum,
            LocalPosition = new VFPosition(-2f, -58f, 0f),
            // スクロールバーの座標が普通にしてると消えてしまうので爆発的に多い値を入れることで、画面内からできるだけ動かないように調整
            MarginTop = 10000,
            MarginBottom = 10000,
            Children = {
                CreateScrollBackground(),

                // 一番上にランクとENDSTATUSボタン
                CreateRankIconButton(),
                CreateGoEndStatusButton(),
                CreateRankCaption(),
                CreateTopObject(),
            }
        };

        // The tap caption shows only while the event is open or in entry, the same states in which
        // the rank button keeps its collider.
        if (DetailDto.IsTargetEventEntry || DetailDto.IsTargetEventOpen)
        {
            builder.Children.Add(CreateTapIconCaption());
        }

        // 開催中はストーリー周りを出力、開催前と終了後はランキング
        if (DetailDto.IsTargetEventOpen)
        {
            // Open event: early clear date, story read area and current chapter name; the icon
            // sections then start lower, at -80.
            builder.Children.Add(CreateEarlyClearBackground());
            builder.Children.Add(CreateStoryReadBackground());
            builder.Children.Add(CreateStoryReadButton());
            builder.Children.Add(CreateChapterNameLabel());
            DrawPositionY = -80;
        }
        else
        {
            // Not open: the ranking box replaces the story area, leaving room for the icon
            // sections to start higher, at 50.
            builder.Children.Add(CreateEventRankingBackground());
            DrawPositionY = 50;
        }

        // Each reward section below appears only if its list is not null. Each caption is placed
        // at the cursor, then its icons, then the cursor moves down 120 for the next caption.
        if (DetailDto != null)
        {
            // 漢イベント獲得
            if (DetailDto.OtokoFileDtolist != null)
            {
                // Caption and icon rows share the cursor, so the order of these sections is their
                // top-to-bottom order in the popup.
                builder.Children.Add(CreateGetOtokoFileCaption(new VFPosition(0, DrawPositionY, 0f)));
                DrawIconList(builder, DetailDto.OtokoFileDtolist);
                // 120 is the gap from the last icon row to the next caption.
                DrawPositionY -= 120;
            }

            // 早期クリア達成報酬
            if (DetailDto.EarlyClearRewardOtokoFileList != null)
            {
                builder.Children.Add(CreateEarlyClearRewardCaption(new VFPosition(0, DrawPositionY, 0f)));
                DrawIconList(builder, DetailDto.EarlyClearRewardOtokoFileList);
                DrawPositionY -= 120;
            }

            // 全ステージクリア達成報酬
            if (DetailDto.AllClearRewardOtokoFileList != null)
            {
                builder.Children.Add(CreateAllClearRewardCaption(new VFPosition(0, DrawPositionY, 0f)));
                DrawIconList(builder, DetailDto.AllClearRewardOtokoFileList);
                DrawPositionY -= 120;
            }

            // ランク獲得報酬
            if (DetailDto.RankRewardOtokoFileList != null)
            {
                // The rank reward section is last, so no 120 gap is added after it.
                builder.Children.Add(CreateRankRewardCaption(new VFPosition(0, DrawPositionY, 0f)));
                // Worked example for an open event with only OtokoFileDtolist holding 4 items:
                // caption at -80, rows at -153 and -293, cursor -413 after the gap, then +120 in
                // the else branch gives -293.
                DrawIconList(builder, DetailDto.RankRewardOtokoFileList);
            }
            else
            {
                // 終了したら最後が座標が下にいるので戻す
                DrawPositionY += 120;
            }
        }
        // Content height is the cursor's distance from zero plus the fixed 300 header. For -293
        // this gives 293 + 300 = 593.
        TotalScrollHeight = Mathf.Abs((int)DrawPositionY) + EventStorymapDetailPopup.ScrollHeaderHeight;
        return builder;
    }

    /// <summary>
    /// 漢ファイルアイコン一覧の描画
    /// </summary>
    private static void DrawIconList(VFScrollViewBuilder builder, IList<OtokoFileDto> otokoFileDtolist)
    {
        // Column index 0 to 2 within the current row.
        int lineCount = 0;
        // X positions of the three columns, left to right.
        float[] dtolistPositionX = { -129, -1, 127 };
        // 次の行に行くまでのY座標の幅
        int lineWidth = 140;
        // Drops 73 below the caption before placing the first row.
        DrawPositionY -= 73;
        // Icons fill rows of three left to right, and each full row moves the cursor down 140.
        foreach (var dto in otokoFileDtolist)
        {
            builder.Children.Add(CreateOtokoFileIconLabel(new VFPosition(dtolistPositionX[lineCount], DrawPositionY, 0f), dto));
            lineCount++;
            // 横の列が３個表示したら
            if (lineCount >= 3)
            {
                // カウントを0にして改行する
                lineCount = 0;
                // After every third icon the cursor moves to the next row, even when no more icons
                // follow.
                DrawPositionY -= lineWidth;
            }
        }

        // ３で割り切れたら、次の行にしているので戻す
        if (otokoFileDtolist.Count % 3 == 0)
        {
            // Undoes the extra step taken after a full last row, so the cursor stays on the last
            // drawn row. Example: 3 items at -153 move to -293, then back to -153. An empty list
            // also passes this check, giving a net change of +67 (-73 then +140).
            DrawPositionY += lineWidth;
        }
    }

    /// <summary>
    /// Rank button: shows the rank image once at least one file is gained, otherwise a question
    /// mark, and opens a matching popup.
    /// </summary>
    private static VFButtonBuilder CreateRankIconButton()
    {
        // The texture name uses the lower-cased Rank string, so Rank "S" loads the image ending in
        // rank_s.png.
        var buildChildeObject = new VFButtonBuilder()
        {
            NameAndDepth = Depth.RankIcon,
            LocalPosition = new VFPosition(-97, 152f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
        };
        // 獲得ファイル数が1以上なら、ランク画像を出力
        if (DetailDto.OtokoFileCount > 0)
        {
            //ランク表示場所
            buildChildeObject.Texture = new DlTexture("button_event_storymap_detail_icon_rank_" + DetailDto.Rank.ToLower() + ".png");
        }
        // 獲得ファイル数が0なら、？を出力
        else
        {
            buildChildeObject.Sprite = EventStorymapAtlas.ButtonEventStorymapDetailQuestion;
        }

        // Reads DetailDto when clicked, not when built, so it uses whatever response was stored
        // last.
        buildChildeObject.OnClick = () =>
       {
           // ファイル数が1以上なら、ランクポップアップを出す、
           if (DetailDto.OtokoFileCount > 0)
           {
               // Achievement popup with a rank-specific background, the file count, the rank
               // thresholds and an event-specific logo built from ConfirmEventId.
               EventStoryMapAchivementPopupBuildHelper.Create(new DlTexture("bg_event_achievement_result_" + DetailDto.Rank.ToLower() + ".png"), DetailDto.OtokoFileCount, DetailDto.RankHurdle, "bg_event_end_status_popup_logo_" + SessionManager.Event.ConfirmEventId + ".png");
           }
           // 獲得ファイル数が0なので、ヒントポップアップを出す
           else
           {
               // With no files gained, only the rank thresholds are shown as a hint.
               EventEndRankPopupBuildHelper.Create(DetailDto.RankHurdle);
           }
       };
        // 開催前と終了なら文言設定は出るけどボタンは無効
        if (!(DetailDto.IsTargetEventOpen || DetailDto.IsTargetEventEntry))
        {
            // Without a collider the button is still drawn but cannot be tapped before or after
            // the event.
            buildChildeObject.HasBoxCollider = false;
        }
        return buildChildeObject;
    }

    /// <summary>
    ///     END STATUSボタン
    /// </summary>
    private static VFButtonBuilder CreateGoEndStatusButton()
    {
        // Opens the end status popup; no event data is passed here.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.GoEndStatusButton,
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
            LocalPosition = new VFPosition(84f, 118f, 0f),
            Sprite = EventStorymapAtlas.ButtonEventStorymapDetailGoEndStatus,
            SE = ResourceSE.SE_01,
            OnClick = () => { EventEndStatusPopupBuildHelper.Create(); },
        };
    }

    /// <summary>
    ///     ストーリー閲覧の背景
    /// </summary>
    private static VFGameObjectBuilder CreateStoryReadBackground()
    {
        // Frame placed behind the story read button and chapter label.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.StoryReadBackground,
            LocalPosition = new VFPosition(0, 8, 0),
            Sprite = EventStorymapAtlas.BgEventStorymapDetailStoryRead,
        };
    }
    /// <summary>
    ///     ストーリー閲覧ボタン
    /// </summary>
    private static VFButtonBuilder CreateStoryReadButton()
    {
        // Set to true when the builder is created; the button's enabled state follows this session
        // flag, so other code clearing it disables the button.
        SessionManager.Download.IsBytesDownload = true;
        // Disabled uses white, so a disabled button looks the same as an enabled one.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.StoryReadButton,
            LocalPosition = new VFPosition(0, -4, 0),
            Sprite = EventStorymapAtlas.ButtonEventStorymapDetailStoryRead,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
            IsEnabled = () => SessionManager.Download.IsBytesDownload,
            Disabled = Color.white,
            OnClick = () =>
            {
                // Session state is switched to the event season and event shop tab before the
                // story starts, so the story and later screens use it.
                SessionManager.Story.SeasonId = SeasonId.Event;
                SessionManager.Shop.IsEventMotedoTabSelect = true;
                SessionManager.Shop.IsStaminaTabSelect = false;
                SessionManager.Event.IsEventSceneDisplay = true;
                // Both stored preference sets are reset before StartStory.
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                StoryManager.StartStory();
            }
        };
    }

    /// <summary>
    ///     現在読み進めているストーリー章題表示
    /// </summary>
    private static VFLabelBuilder CreateChapterNameLabel()
    {
        // Shows the current chapter name, clamped to a 360-wide single area.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ChapterNameLabel,
            Message = new VFMessage(DetailDto.CurrentStoryName),
            FontSize = 15,
            Height = 24,
            Width = 360,
            FontColor = Color.white,
            LocalPosition = new VFPosition(0, 39f, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    ///     早期クリア獲得日時ラベルのバックグラウンド
    /// </summary>
    private static VFGameObjectBuilder CreateEarlyClearBackground()
    {
        // Early clear date box; its label is a child and is positioned relative to it.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EarlyClearBackground,
            LocalPosition = new VFPosition(80, 191, 0),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailEarlyClear,
            Children = {
                CreateEarlyClearLabel(),
            }
        };
    }
    /// <summary>
    /// 早期クリア獲得日時ラベル
    /// </summary>
    private static VFLabelBuilder CreateEarlyClearLabel()
    {
        // Text comes as prepared in EarlyClearDateText; no date formatting happens here.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.EarlyClearLabel,
            Message = new VFMessage(DetailDto.EarlyClearDateText),
            FontSize = 16,
            Height = 24,
            Width = 178,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, -12, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// イベントランキングの空欄
    /// </summary>
    private static VFGameObjectBuilder CreateEventRankingBackground()
    {
        // Ranking box used instead of the story area when the event is not open.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EventRankingBackground,
            LocalPosition = new VFPosition(90, 201, 0),
            Sprite = EventStorymapAtlas.ObjectEventStorymapRanking,
            Children = { CreateEventRankingLabel() }
        };
    }

    /// <summary>
    /// イベントランキング表示ラベル
    /// </summary>
    private static VFLabelBuilder CreateEventRankingLabel()
    {
        // A rank of 0 is shown as "---" instead of a number.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.EventRankingLabel,
            // 0だったらーを入れる
            Message = (DetailDto.EventRank == 0) ? new VFMessage("---") : new VFMessage(DetailDto.EventRank.ToString()),
            FontSize = 28,
            Height = 36,
            Width = 178,
            FontColor = Color.black,
            LocalPosition = new VFPosition(-16, -17, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }
    /// <summary>
    ///     ランク獲得場所のキャプション
    /// </summary>
    private static VFGameObjectBuilder CreateRankCaption()
    {
        // Fixed image caption above the rank button.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankCaption,
            LocalPosition = new VFPosition(-99, 223, 0),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailTextRank,
        };
    }

    /// <summary>
    /// ポップアップ内のy座標が消える部分
    /// </summary>
    private static VFGameObjectBuilder CreateTopObject()
    {
        // Invisible marker at the top of the content; it only records the top Y used when
        // positioning the scroll background.
        VFGameObjectBuilder b = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankCaption,
            LocalPosition = new VFPosition(0, 242, 0),
            Texture = new VFTexture("whiteBG.png"),
            Alpha = 0f,
        };
        // Recorded when the builder is created, which happens while the scroll view's children are
        // being built and before the first update.
        TopObjectY = b.LocalPosition.Y;
        return b;
    }

    /// <summary>
    /// Caption explaining that the icons can be tapped; added only for open or entry events.
    /// </summary>
    private static VFGameObjectBuilder CreateTapIconCaption()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TapIconCaption,
            LocalPosition = new VFPosition(-100f, 89f, 0f),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailTextTapIcon,
        };
    }

    /// <summary>
    ///     漢獲得キャプション
    /// </summary>
    private static VFGameObjectBuilder CreateGetOtokoFileCaption(VFPosition position)
    {
        // Caption without a collider, so touches on it pass through to the scroll view.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.GetOtokoFileCaption,
            LocalPosition = position,
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailCaptionGetOtokofile,
            Height = 26,
            Width = 372,
            HasBoxCollider = false,
        };
    }
    /// <summary>
    /// アイコンと文章が合わさったオブジェクトの生成
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoFileIconLabel(VFPosition position, OtokoFileDto dto)
    {
        // Cell group at the grid position; its children use offsets relative to the cell.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.OtokoFileIconLabel,
            LocalPosition = position,
            Children = {
                CreateOtokoFileRarityLabel(dto.Rarity),
                CreateOtokoFileNoLabel(dto.FileNumber),
                CreateOtokoFileIcon(position,dto),
            }
        };
    }
    /// <summary>
    /// 漢ファイル本体アイコン
    /// </summary>
    private static VFButtonBuilder CreateOtokoFileIcon(VFPosition position, OtokoFileDto dto)
    {
        // Thumbnail button at the cell origin; the position argument is not used for its own
        // placement.
        VFButtonBuilder b = new VFButtonBuilder()
        {
            NameAndDepth = Depth.OtokoFileIcon,
            LocalPosition = new VFPosition(0, 0, 0),
            Texture = dto.OtokoFileThumbnail,
            Width = 106,
            Height = 106,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
        };

        // Voice badge only when the file has a non-empty voice file name.
        if (!string.IsNullOrEmpty(dto.VoiceFileName))
        {
            b.Children.Add(CreateOtokoFileVoiceIcon());
        }

        // Story badge only for a positive story id.
        if (dto.StoryId > 0)
        {
            b.Children.Add(CreateOtokoFileStoryIcon());
        }
        // Gained files open the full file popup; others open the popup that hides parts of the
        // file.
        b.OnClick = () =>
        {
            // 獲得済みならそのままダイアログが出る
            if (dto.IsGained)
            {
                OtokoFilePopupBuildHelper.Create(dto);
                return;
            }
            // 未取得ならイラストや名前を一部隠したダイアログを出す
            EventStorymapUnGainOtokoFilePopup.Create(dto);
        };
        return b;
    }

    /// <summary>
    /// 漢ファイルのボイスアイコン
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.VoiceIcon,
            LocalPosition = new VFPosition(12, -37, 0),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailIconVoice,
            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// 漢ファイルのストーリーアイコン
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.StoryIcon,
            LocalPosition = new VFPosition(37, -37, 0),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailIconStory,
            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// 漢ファイルの希少度レベルラベル
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
    {
        // One star per rarity point: 3 gives "★★★"; 0 or less gives an empty label.
        var sb = new StringBuilder();
        for (int i = 0; i < rarityCount; i++)
        {
            sb.Append("★");
        }
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.OtokoFileIconLabel,
            Message = new VFMessage(sb.ToString()),
            FontSize = 16,
            Height = 20,
            Width = 100,
            FontColor = StringUtil.HexToColor("#d4870a"),
            LocalPosition = new VFPosition(-5, -74, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// 漢ファイルの番号ラベル
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
    {
        // Pads to at least three digits: 7 shows as "No.007", 1234 as "No.1234".
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.OtokoFileIconLabel,
            Message = new VFMessage("No." + fileNo.ToString("000")),
            FontSize = 14,
            Height = 20,
            Width = 100,
            FontColor = Color.black,
            LocalPosition = new VFPosition(-4, -60, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// 早期クリア達成報酬キャプション
    /// </summary>
    private static VFGameObjectBuilder CreateEarlyClearRewardCaption(VFPosition position)
    {
        // Caption drawn at the cursor position passed by CreateScrollViewBuilder.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EarlyClearRewardCaption,
            LocalPosition = position,
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailCaptionEarlyClearReward,
            Height = 26,
            Width = 372,
        };
    }

    /// <summary>
    /// 全ステージクリア達成報酬キャプション
    /// </summary>
    private static VFGameObjectBuilder CreateAllClearRewardCaption(VFPosition position)
    {
        // Caption drawn at the cursor position passed by CreateScrollViewBuilder.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.AllClearRewardCaption,
            LocalPosition = position,
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailCaptionAllClearReward,
            Height = 26,
            Width = 372,
        };
    }

    /// <summary>
    /// ランク獲得報酬キャプション
    /// </summary>
    private static VFGameObjectBuilder CreateRankRewardCaption(VFPosition position)
    {
        // Last section caption, drawn at the cursor position passed by CreateScrollViewBuilder.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankRewardCaption,
            LocalPosition = position,
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailCaptionRankReward,
            Height = 26,
            Width = 372,
        };
    }

    #endregion

}
