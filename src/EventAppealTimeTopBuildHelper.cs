/*
 * Builds the event appeal time top screen as a tree of VF builders: a panel holding a full-screen
 * background, whose children are the character with its comment, the start button base with
 * stamina icons, score frames, shop and explanation buttons, and fever-only header, mask and
 * banner. Most parts read SessionManager once at build time to pick textures, positions and
 * children, while per-frame callbacks (UpdateText, UpdateScale, UpdateAlpha, IsVisible) poll
 * SessionManager again to refresh what is shown. Two static flags are shared: IsDestroy, which the
 * panel polls to decide when to be destroyed, and IsShrink, which the start button sets so the
 * matching stamina icon plays its shrink animation. When that animation completes,
 * AfterShrinkFinished marks the start animation and moves to the EventAppealTime scene. Create
 * resets both flags and loads the event info, and in test modes it moves on by itself after one
 * second.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class EventAppealTimeTopBuildHelper
{
    /// <summary>
    /// Each member is passed as NameAndDepth to the builders below; Frame and Button are shared by
    /// more than one builder.
    /// </summary>
    private enum Depth
    {
        Background,
        DoubtynaObjects,
        CommentObjects,
        Frame,
        CurrentMotedoLabel,
        MissionClearMotedoLabel,
        FeverCommentLabelBottom,
        FeverCommentLabelTop,
        FeverMask,
        ItemFeverHeader,
        ItemFeverLeftTimeLabel,
        ItemFeverCheckLetter,
        Base,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,
        FeverIconBadgeOff,
        Label,
        FeverBanner,
    }

    /// <summary>
    /// Nothing in this class sets this to true; Create and the panel's AfterDestroy reset it to
    /// false, and the panel's IsDestroy callback returns it.
    /// </summary>
    public static bool IsDestroy { get; set; } 
    /// <summary>
    /// True from a start click that had enough stamina until AfterShrinkFinished; every stamina
    /// on-icon reads it in UpdateScale.
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// Clears both flags, fetches the event info with argument true, and in either test mode starts
    /// AutoPlay on the scene controller instead of waiting for a click.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;
        IsShrink = false;
        EventAppealTimeHelper.GetEventAppealInfo (true);
        if (SessionManager.UserStatus.EventAppealTimeAllTestMode || SessionManager.UserStatus.EventAppealTimeMonkeyTestMode)
        {
            VFSceneManager.SceneController.StartCoroutine (AutoPlay());
        }
    }

    /// <summary>
    /// Waits one second (WaitForSeconds follows Time.timeScale) and then moves to the event scene
    /// directly, skipping the stamina and coin checks the start button makes.
    /// </summary>
    private static IEnumerator AutoPlay()
    {
        yield return new WaitForSeconds (1f);
        AfterShrinkFinished ();
    }

    public static IVFPanelBuilder CreateEventAppealTimeTopPanel()
    {
        // Runs before the child builders are made, because CreateStartButtonBuilder registers
        // tutorial click actions for the Arrow1 step.
        EventAppealTimeTutorialHelper.Create();

        var panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeTop,
        };

        panelBuilder.Children.Add(CreateEventAppealTimeTopBuilder());

        // The panel is destroyed once outside code sets IsDestroy; this class only ever clears it.
        panelBuilder.IsDestroy += () => { return IsDestroy; };
        // Clearing both flags here means a later panel starts with no pending destroy and no
        // stamina icon left shrinking.
        panelBuilder.AfterDestroy += () =>{
            IsDestroy = false;
            IsShrink = false;
        };


        // When the tutorial flag is on, the tutorial is moved to its Popup1_1 step once the
        // panel's game object has been set up.
        panelBuilder.AddSetting += (GameObject gameobject) => {
            if(SessionManager.EventAppealTime.TutorialFlag) 
            {
                EventAppealTimeTutorialHelper.SetTutorialNumber( EventAppealTimeTutorialHelper.TutorialEventAppealTime.Popup1_1 );
            }
        };
            
            return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateEventAppealTimeTopBuilder()
    {
        // The background is sized to the full display and centered; every other element of the
        // screen is added as its child.
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = EventAppealTimeTexture.EventTopBackground,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
        };

        panelBuilder.Children.Add (CreateDoubtynaBodyBuilder ());
        panelBuilder.Children.Add (CreateStartButtonBaseBuilder ());
        panelBuilder.Children.Add (CreateCurrentEventMotedoScoreFrameBuilder ());
        panelBuilder.Children.Add (CreateGapToGoalEventMotedoScoreFrameBuilder ());
        panelBuilder.Children.Add (CreateCoinShopButtonBuilder ());
        panelBuilder.Children.Add (CreateExplanationButtonBuilder ());

        //フィーバー関連
        if (Enum.IsDefined (typeof(EventAppealTimeHelper.EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateTop)) {
            panelBuilder.Children.Add (CreateItemFeverHeaderBuilder ());
            panelBuilder.Children.Add (CreateItemFeverCheckLetterBuilder ());
            panelBuilder.Children.Add (CreateFeverMask());

        }

        //アイテムフィーバー　開催バナーエリア
        if (SessionManager.EventAppealTime.EventFeverStartFlag) {
            panelBuilder.Children.Add (CreateFeverBannerAreaBuilder());
        }

        return panelBuilder;
    }

    /// <summary>
    /// Exactly one comment child is attached, chosen once at build time: the fever comment while
    /// EventFeverStartFlag is set, otherwise the usual comment.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.DoubtynaObjects,
            Sprite = EventAppealTimeAtlas.ObjectEventAppealtimeDoubtyna,
            Position = new VFPosition (-132f, 200f, 0f),
        };

        if (SessionManager.EventAppealTime.EventFeverStartFlag) {
            panelBuilder.Children.Add (CreateDoubtynaFeverCommentBuilder());
        } else {
            panelBuilder.Children.Add (CreateDoubtynaUsualCommentBuilder());
        }

        return panelBuilder;
    }

    /// <summary>
    /// Prefers a downloaded PNG named after the atlas sprite, read from the persistent download
    /// directory, and falls back to the atlas sprite when no such file exists. For example, a
    /// sprite named X is looked up as the persistent path plus "/X.png".
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CommentObjects,
            Position = new VFPosition (50f, 193f, 0f),
        };

        //可変コメント
        var dlTextureName = EventAppealTimeAtlas.ObjectEventAppealtimeDoubtynaComment.SpriteName + ".png";
        var dlTexturePath = VFDownloadDirectory.Persistent.Path + "/" + dlTextureName;

        if (System.IO.File.Exists(dlTexturePath)) {
            panelBuilder.Texture = new DlTexture(dlTextureName);
        } else {
            panelBuilder.Sprite = EventAppealTimeAtlas.ObjectEventAppealtimeDoubtynaComment;
        }

        return panelBuilder;
    }

    /// <summary>
    /// A sliced 285×100 comment base with two left-aligned labels, placed slightly to the right of
    /// the usual comment's position.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CommentObjects,
            Sprite = EventAppealTimeAtlas.EventRandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 285,
            Position = new VFPosition (55f, 193f, 0f),
            Children =
            {
                CreateEventFeverCommentLabelTopBuilder(),
                CreateEventFeverCommentLabelBottomBuilder(),
            },
        };


        return panelBuilder;
    }

    /// <summary>
    /// Shows EventFeverEndDate as given, limited to one line and placed 18 units above the base's
    /// center.
    /// </summary>
    private static IVFGameObjectBuilder CreateEventFeverCommentLabelTopBuilder()
    {
        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.FeverCommentLabelTop,
            Message = new VFMessage(SessionManager.EventAppealTime.EventFeverEndDate),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 40,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition (0f,18f,0f),
        };

        return label;
    }

    /// <summary>
    /// Shows EventFeverText in up to two lines below the end-date label.
    /// </summary>
    private static IVFGameObjectBuilder CreateEventFeverCommentLabelBottomBuilder()
    {
        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.FeverCommentLabelBottom,
            Message = new VFMessage(SessionManager.EventAppealTime.EventFeverText),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 80,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition (0f,-13f,0f),
        };

        return label;
    }

    /// <summary>
    /// The base, the score frame and the coin shop button each move when EventMissionFlag is set
    /// (−55 instead of −38 here), which leaves room for the goal-gap frame that is shown only then.
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Base,
            Texture = EventAppealTimeTexture.EventAppealTimeStartBase,
            Height = 132,
            Width = 480,
        };

        if (SessionManager.EventAppealTime.EventMissionFlag) {
            panelBuilder.Position = new VFPosition (0f,-55f,0f);
        } else {
            panelBuilder.Position = new VFPosition (0f,-38f,0f);
        }

        panelBuilder.Children.Add (CreateStartButtonBuilder());
        // One off-icon is added for each stamina point up to EventMaxStamina, each carrying its
        // own on-icon.
        panelBuilder.Children.AddRange (CreateOffIconsBuilderList());
        panelBuilder.Children.Add (CreateFreeStaminaCountFrameBuilder());

        //レスポンシブ対応 切れを防止する為　比率を横長くしています
        panelBuilder.AddSetting += (GameObject gameobject) => {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(72, 0, 75, 0);
        };

        return panelBuilder;
    }

    /// <summary>
    /// The click handler takes one of four paths. In the tutorial it moves to the scene at once
    /// without spending stamina. With enough stamina it sets IsShrink, and the on-icon whose index
    /// equals Stamina shrinks and then calls AfterShrinkFinished. Otherwise it opens the stamina
    /// shortage popup when coins are enough, or the combined shortage popup when they are not.
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = EventAppealTimeTexture.EventAppealTimeStart,
            LocalPosition = new VFPosition (3f,15f,0f),
            SE = ResourceSE.SE_01,
        };

        buttonBuilder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        buttonBuilder.OnClick += () =>{
            if(SessionManager.EventAppealTime.TutorialFlag) 
            {
                AfterShrinkFinished ();
                return;
            }

            if (EventAppealTimeHelper.CheckEventStaminaEnough())
            {          
                IsShrink = true;

                // On-icons are numbered from 1, so with Stamina at 0 no icon can match and none
                // would ever shrink. This branch instead takes one free stamina and moves to the
                // scene immediately.
                if (SessionManager.UserStatus.Stamina == 0) {
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }

            }
            else if (EventAppealTimeHelper.CheckEventCoinEnough())
            {
                EventAppealTimePopupBuildHelper.CreateEventStaminaShortagePopup();
            }
            else
            {
                EventAppealTimePopupBuildHelper.CreateEventStaminaAndCoinShortagePopup();
            }                
        };

        // Both badges share one position and are added when either the fever or the entry fever
        // flag is set.
        if(SessionManager.EventAppealTime.EventFeverStartFlag || SessionManager.EventAppealTime.EventEntryFeverStartFlag)
        {
            buttonBuilder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOn(Depth.FeverIconBadgeOn, new VFPosition (-103f, 39f, 0f)));
            buttonBuilder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOff(Depth.FeverIconBadgeOff, new VFPosition (-103f, 39f, 0f)));
        }

        // For the Arrow1 tutorial step this registers the button's click handler, then a second
        // action that moves the tutorial to WaitNext1.
        EventAppealTimeTutorialHelper.SetOnClickAction(EventAppealTimeTutorialHelper.TutorialEventAppealTime.Arrow1, buttonBuilder.OnClick );
        EventAppealTimeTutorialHelper.SetOnClickAction(EventAppealTimeTutorialHelper.TutorialEventAppealTime.Arrow1, () => {
            EventAppealTimeTutorialHelper.SetTutorialNumber( EventAppealTimeTutorialHelper.TutorialEventAppealTime.WaitNext1 );
        } );

        return buttonBuilder;
    }

    /// <summary>
    /// Builds icons for indices 1 to EventMaxStamina inclusive; a maximum of zero or less gives an
    /// empty list.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var builders = new List<IVFGameObjectBuilder>();

        for (int i = 1; i <= SessionManager.EventAppealTime.EventMaxStamina; i++)
        {
            builders.Add(CreateOffIconBuilder(i));
        }
        return builders;
    }

    /// <summary>
    /// Lays icons out in one centered row, 32 wide with 7-unit gaps, shifted 4 units right. With a
    /// maximum of 5, allSize is 5·32 + 4·7 = 188 and leftPos is −94 + 16 + 4 = −74, so icons 1 to 5
    /// sit at x = −74, −35, 4, 43 and 82, all at y = −43.
    /// </summary>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        float size = 32f;
        float margin = 7f;
        float baseSize = size + margin;
        float allSize = size * SessionManager.EventAppealTime.EventMaxStamina + margin * (SessionManager.EventAppealTime.EventMaxStamina - 1);
        float leftPos = -(allSize / 2) + (size / 2) + 4f;
        float iconPosY = -43f;
        var buttonBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.OffIcon,
            Texture = EventAppealTimeTexture.StaminaOffIcon,
            LocalPosition = new VFPosition(leftPos + (baseSize * (index - 1f)), iconPosY ),
            Children =
            {
                CreateStaminaOnIconBuilder(index),
            },

        };

        return buttonBuilder;
    }

    /// <summary>
    /// The on-icon sits on top of its off-icon. Alpha is 1 for indices up to Stamina, so with
    /// Stamina 3, icons 1 to 3 are lit and the rest show the off texture.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        Vector3 scale = Vector3.one;

        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.OnIcon,
            Texture = EventAppealTimeTexture.StaminaOnIcon,
            LocalScale = scale,
            LocalPosition = new VFPosition (0,0),
        };

        builder.UpdateAlpha += () => { return (SessionManager.UserStatus.Stamina >= iconIndex) ? 1f : 0f; };
        // The captured scale persists between frames for each icon. While IsShrink is set, only
        // the icon whose index equals Stamina feeds its current scale to ShrinkEventStaminaOnIcon
        // each frame, passing AfterShrinkFinished as the completion callback.
        builder.UpdateScale += () =>{
            if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
            {
                scale = EventAppealTimeHelper.ShrinkEventStaminaOnIcon(scale, AfterShrinkFinished);
            }
            return scale;
        };

        return builder;
    }

    /// <summary>
    /// Reached from the tutorial click, the zero-stamina path, the end of the icon shrink and
    /// AutoPlay. IsShrink is cleared first so no icon keeps shrinking, then IsEventStartAnimation
    /// is set before the scene move.
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // 縮小終了後、試験スタートシーンへ移動
        IsShrink = false;
        SessionManager.EventAppealTime.IsEventStartAnimation = true;
        Scene.EventAppealTime.Move();
    }

    /// <summary>
    /// Placed at y 90 when EventMissionFlag is set and at 80 otherwise, like the other
    /// mission-dependent positions.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreFrameBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Frame,
            Sprite = EventAppealTimeAtlas.EventTopCurrentMotedoScoreFrame,
        };

        if (SessionManager.EventAppealTime.EventMissionFlag) {
            panelBuilder.Position = new VFPosition (-3f, 90f, 0f);
        } else {
            panelBuilder.Position = new VFPosition (-3f, 80f, 0f);
        }

        panelBuilder.Children.Add (CreateCurrentEventMotedoScoreLabelBuilder());

        return panelBuilder;
    }

    /// <summary>
    /// The closure caches the score it last showed. UpdateText returns null while the score is
    /// unchanged and builds a freshly formatted message only when it differs.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder()
    {
        var currentEventMotedoScore = SessionManager.UserStatus.EventMotedoScore;
        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.CurrentMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(currentEventMotedoScore)),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 40,
            Width = 150,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition (50f,0f,0f),
        };

        label.UpdateText += () =>
        {
            if (currentEventMotedoScore == SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }
            currentEventMotedoScore = SessionManager.UserStatus.EventMotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentEventMotedoScore));
        };

        return label;
    }

    /// <summary>
    /// IsVisible is polled each frame, but the label child is added only when the mission flag is
    /// already set at build time. A flag turned on later shows the frame without a label.
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalEventMotedoScoreFrameBuilder()
    {
        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Frame,
            Sprite = EventAppealTimeAtlas.EventGapToGoalmotedoScoreFrame,
            Position = new VFPosition (-1f, 50f, 0f),
        };

        panelBuilder.IsVisible += () =>{
            return SessionManager.EventAppealTime.EventMissionFlag;
        };

        if (SessionManager.EventAppealTime.EventMissionFlag) {
            panelBuilder.Children.Add (CreateGapToGoalEventMotedoScoreLabelBuilder ());
        }

        return panelBuilder;
    }

    /// <summary>
    /// The gap is EventMotedoHurdle minus the current score, clamped at 0. For example, a hurdle of
    /// 1000 and a score of 1200 give −200, which is shown as 0.
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalEventMotedoScoreLabelBuilder()
    {
        var diffScore = SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore;

        if (diffScore < 0) {
            diffScore = 0;
        }

        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.MissionClearMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(diffScore)),
            Font = ResourceFont.MainFont,
            FontSize = 23,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition (-85f,0f,0f),
        };

        // Recomputes the raw gap and compares it with the cached value, then clamps and formats
        // the new gap whenever they differ.
        label.UpdateText += () =>
        {
            if (diffScore == SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }
            diffScore = SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore;

            if (diffScore < 0) {
                diffScore = 0;
            }

            return new VFMessage(StringUtil.FormatNumber(diffScore));
        };

        return label;
    }

    /// <summary>
    /// Positioned at y −196 with a mission and −182 without. Both shop flags are set before
    /// CreateMotedoShop(false) builds the shop.
    /// </summary>
    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Sprite = EventAppealTimeAtlas.EventCoinShopButton,
            SE = ResourceSE.SE_01,
        };

        if (SessionManager.EventAppealTime.EventMissionFlag) {
            buttonBuilder.Position = new VFPosition (12.5f, -196f, 0f);
        } else {
            buttonBuilder.Position = new VFPosition (12.5f, -182f, 0f);
        }

        buttonBuilder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        buttonBuilder.OnClick += () =>
        {
            var shopHelper = new ShopBuildHelper();

            //終了したイベント名がモテ道場かつ次がある場合は該当期間中のガチャでなく
            //開催中のイベント名がモテ道場の最新ガチャを確認させるためフラグ切り替え
            SessionManager.Shop.IsEventMotedoTabSelect = true;
            SessionManager.Shop.IsStaminaTabSelect = false;
            shopHelper.CreateMotedoShop(false);
        };

        return buttonBuilder;
        
    }

    /// <summary>
    /// The frame's scale is 1 while FreeStamina is above 0 and 0 otherwise, which hides it. The
    /// scale is recalculated only when FreeStamina differs from the cached value, for example after
    /// the start button takes one free stamina.
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        var freeStamina = SessionManager.UserStatus.FreeStamina;

        Vector3 scale = Vector3.one;

        if (freeStamina > 0) {
            scale = Vector3.one;
        } else {
            scale = Vector3.zero;
        }

        var panelBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
            LocalPosition = new VFPosition (139f, -42f),
        };

        panelBuilder.Children.Add (CreateFreeStaminaCountLabelBuilder());

        panelBuilder.UpdateScale += () =>{
            if(freeStamina != SessionManager.UserStatus.FreeStamina){
                freeStamina = SessionManager.UserStatus.FreeStamina;
                if (freeStamina > 0) {
                    scale = Vector3.one;
                } else {
                    scale = Vector3.zero;
                }
            }
            return scale;
        };
        return panelBuilder;
    }

    /// <summary>
    /// At build time the label shows "+N" for a positive count and a single space otherwise. Later
    /// changes are always shown with the "+" prefix.
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        var freeStamina = SessionManager.UserStatus.FreeStamina;

        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition (0f,0f,0f),
        };

        if (freeStamina > 0) {
            label.Message = new VFMessage ("+" + StringUtil.FormatNumber (freeStamina));
        } 
        else {
            label.Message = new VFMessage(" ");
        }

        label.UpdateText += () =>
        {
            if (freeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }
            freeStamina = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
        };

        return label;
    }

    /// <summary>
    /// Uses the same downloaded-PNG-or-atlas choice as the usual comment, keyed on the explain
    /// sprite's name, and opens the explanation popup on click.
    /// </summary>
    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Position = new VFPosition (196f, 317f),
            SE = ResourceSE.SE_01,

        };

        buttonBuilder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        buttonBuilder.OnClick += () =>
        {
            EventAppealTimePopupBuildHelper.CreateEventExplanationPopup();
        };

        var dlTextureName = EventAppealTimeAtlas.ButtonEventAppealtimeExplain.SpriteName + ".png";
        var dlTexturePath = VFDownloadDirectory.Persistent.Path + "/" + dlTextureName;

        if (System.IO.File.Exists(dlTexturePath)) {
            buttonBuilder.Texture = new DlTexture(dlTextureName);
        } else {
            buttonBuilder.Sprite = EventAppealTimeAtlas.ButtonEventAppealtimeExplain;
        }
        return buttonBuilder;
    }

    //アイテムフィーバー ヘッダー
    private static IVFGameObjectBuilder CreateItemFeverHeaderBuilder()
    {
           var buttonBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ItemFeverHeader,
            LocalPosition = new VFPosition (0f,233f),
        };

        buttonBuilder.Children.Add(CreateCurrentItemFeverLeftTimeLabelBuilder ());

        var headerTexture = EventAppealTimeTexture.FeverThreeTimesHeaderTop;
        if (SessionManager.EventAppealTime.ItemFeverRateTop == EventAppealTimeHelper.EventFeverRate.FeverFiveTimes) {
            headerTexture = EventAppealTimeTexture.FeverFiveTimesHeaderTop;
        }

        buttonBuilder.Texture = headerTexture;

        return buttonBuilder;
    }

    //アイテムフィーバー 終了までタイマー
    private static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeLabelBuilder()
    {
        var label = new VFLabelBuilder
        {
            NameAndDepth = Depth.ItemFeverLeftTimeLabel,
            Message = new VFMessage(string.Empty),
            Font = ResourceFont.MainFont,
            FontSize = 25,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition (185f,-81f,0f),
        };


        var timer = 0f;
        var isCounting = true;
        label.UpdateText += () =>
        {
            if (!isCounting)
            {
                return new VFMessage("00:00");
            }

            timer += Time.deltaTime;
            var newLeftTime = SessionManager.EventAppealTime.ItemFeverLeftTopTime - Mathf.FloorToInt(timer);

            // When the time reaches zero the OK popup is opened just once, because isCounting is
            // cleared here. Every later update returns "00:00", and the popup's button moves to
            // the EventAppealTime scene.
            if (newLeftTime <= 0) {
                var message = new VFMessage ("フィーバーが終了しましたので、\nトップに戻ります！", "Fever has ended! \nGo back to the top!");
                var buttonAction = new Action (Scene.EventAppealTime.Move);
                PopupBuildHelper.CreateCommonOKPopup (message, null, buttonAction, PopUpAtlas.CommonMaskBackground);

                isCounting = false;
            }

            return new VFMessage(string.Format("[b]{0:00}:{1:00}", newLeftTime / 60, newLeftTime % 60));
        };

        return label;
    }

    //アイテムフィーバー ダウティーナ全体をマスク
    private static VFGameObjectBuilder CreateFeverMask()
    {
        var spriteAtlas = PopUpAtlas.CommonMaskBackground;
        var spriteType = UIBasicSprite.Type.Sliced;

        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.FeverMask,
            Sprite = spriteAtlas,
            SpriteType = spriteType,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };

        return builder;
    }

    //アイテムフィーバー 残り時間チェック文字
    private static IVFGameObjectBuilder CreateItemFeverCheckLetterBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ItemFeverCheckLetter,
            Texture = EventAppealTimeTexture.FeverCheckLetter,
            LocalPosition = new VFPosition (10f,-191f),
        };

        return builder;
    }

    /// <summary>
    /// Placed at y −300, beneath the coin shop button, and added only while EventFeverStartFlag is
    /// set.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.FeverBanner,
            Texture = EventAppealTimeTexture.FeverBannerAreaTop,
            LocalPosition = new VFPosition (0f,-300f,0f),
        };

        return builder;
    }

}
