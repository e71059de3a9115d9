/*
 * Builds the story popups that come up before a chapter is read: the ticket-use prompt in
 * tutorial, campaign and normal forms, the ticket-shortage prompt, and the finish-or-continue
 * prompt. CreateAskUsingTicketPopup is the entry point and picks the form from SessionManager
 * state. In the campaign form it waits until every texture in the story's texture list exists
 * locally or has finished downloading before it builds anything. Every popup goes through
 * CreatePanel, which attaches the parts made by the small factory methods to a panel that closes
 * once one of its buttons is clicked. Button actions link the popups together: Yes with too few
 * tickets opens the shortage popup, and No there can open the finish-or-continue popup.
 */
using System;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public class StoryPopupBuildHelper
{

    /// <summary>
    /// Each part of a popup gets one of these members through NameAndDepth. All labels share Label
    /// and all Yes/No buttons share Button, so parts of the same kind are told apart only by the
    /// Name each factory sets.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        Label,
        Button,
        LinkToIncentiveButton,
        CampaignNextItem,
        DailyTicketIcon,
    }

    /// <summary>
    /// チュートリアル/チケット使用/チケット不足
    /// </summary>
    public static void CreateAskUsingTicketPopup()
    {
        // チュートリアル。
        if (SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TD16)
        {
            // Before step TD16 of registration, only the tutorial popup is shown and the ticket
            // popups are skipped by returning early.
            CreateTutorialNextStoryPopup();
            return;
        }

        // At exactly TD16 with the tutorial unfinished, the tutorial overlay is created and moved
        // to its popup step. There is no return here, so the normal or campaign ticket popup below
        // is still built.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD16 &&
            !StoryMapTutorialHelper.IsTutorialFinished)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(
                StoryMapTutorialHelper.TutorialMap.TD16Popup2_1);
        }

        // 通常のチケット使用ポップアップ。
        if (SessionManager.Story.ItemUseCampaignId != 0 && !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupBgImageFileName) &&
            !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupIconFileName) && !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupCaption))
        {
            // The counter is captured by the closure and shared by all download completions. The
            // popup is built when the counter reaches TextureList.Count. For example, with three
            // textures of which two exist, the loop counts to 2 at once, and the third call, made
            // when the download finishes, reaches 3 and builds the popup.
            int count = 0;
            Action callback = () =>
            {
                count++;
                if (count == SessionManager.Story.TextureList.Count)
                {
                    // This runs once, after the last texture is accounted for, so it sees every
                    // file the downloads in this loop have written under the persistent download
                    // path.
                    NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                    CreateCampaignTicketUsePopup();
                }
            };

            // A texture that is already present counts straight away, on this thread. A missing
            // one counts only when its download reports back.
            foreach (IVFTexture texture in SessionManager.Story.TextureList)
            {
                if (!texture.IsExist)
                {
                    // The completion lambda ignores both the resource and the result, so any
                    // completion the download reports adds to the count.
                    new VFDownloadDao(texture, (resorce, result) => callback(), null, false, false, 0).Execute(null);
                }
                else
                {
                    callback();
                }
            }
        }
        else
        {
            // This branch is taken when the campaign id is 0 or any of the three campaign strings
            // (background file, icon file, caption) is null or empty.
            CreateNormalTicketUsePopup();
        }
    }

    /// <summary>
    /// チケット不足ポップアップを表示します
    /// </summary>
    public static void CreateAskBuyingTicketPopup()
    {

        // The shortage popup has no labels: the background sprite carries its own content. Yes
        // opens the ticket shop. No does something only for a between-story entry and otherwise
        // just closes the popup. The incentive link button is added below the buttons.
        CreatePanel(

                    CreateMask(),
                    CreateBackgroundSprite(StoryPopupAtlas.ShortageBackground, new VFPosition(0, 26, 0)),
                    CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtRight, new VFPosition(146.5f, 238, 0)),
                    leftButton: CreateButton("YesButton", PopUpAtlas.ButtonPopupYes, new VFPosition(-69, -35, 0), () =>
                    {
                        // チケット不足ポップアップの「はい」はチケット購入ポップアップへ遷移
                        new ShopBuildHelper().CreateTicketShop(false);
                    }),
                    rightButton: CreateButton("NoButton", PopUpAtlas.ButtonPopupNO, new VFPosition(74, -35, 0), () =>
                    {
                        //追加分
                        if (SessionManager.Story.IsFromBetweenStory)
                        {
                            // Leads the user back to the choice between leaving the story and
                            // continuing.
                            CreateAskFinishingStoryPopup();
                        }
                    }),
                    linkToIncentive: CreateLinkToIncentiveButtonBuilder()).Create();
    }

    /// <summary>
    /// Shows the finish-or-continue choice. The left button leaves for My Page, and the right
    /// button resumes the story flow through StoryManager.AfterGettingStoryInfoProcess(false). Both
    /// close this popup through the handler that CreatePanel adds.
    /// </summary>
    public static void CreateAskFinishingStoryPopup()
    {
        CreatePanel(

                    CreateMask(),
                    CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 50, 0)),
                    CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 140, 0)),
                    upperLabel: CreateLabel(

                                            labelName: "Label",
                                            position: new VFPosition(0, 85, 0),
                                            message: Message.AskFinishingStory,
                                            height: 200,
                                            width: 400,
                                            fontSize: 22,
                                            maxLine: 1,
                                            color: SiteSettings.SiteColor.HexToColor()),
                    leftButton: CreateButton("YesButton", PopUpAtlas.ButtonPopupMypage, new VFPosition(-69, 9, 0), () =>
                    {
                        SceneMoveUtil.MyPageSceneMove();
                    }),
                    rightButton: CreateButton("NoButton", PopUpAtlas.ButtonPopupContinue, new VFPosition(74, 9, 0), () =>
                    {
                        // 終了するかストーリーを継続するかのポップアップ
                        // ストーリーを継続するボタンを押したらこっち
                        StoryManager.AfterGettingStoryInfoProcess(false);
                    })).Create();
    }

    /// <summary>
    /// This tutorial popup shows a fixed heading and the next chapter's name, with one OK button
    /// centred at x 0. The button is passed as leftButton only because CreatePanel has no
    /// centre-button slot. It plays the story without any ticket check.
    /// </summary>
    private static void CreateTutorialNextStoryPopup()
    {
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 50, 0)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 140, 0)),
            upperLabel: CreateLabel(

                    labelName: "SubjectLabel",
                    position: new VFPosition(0, 110, 0),
                    message: Message.NextStory,
                    height: 30,
                    width: 200,
                    fontSize: 20,
                    maxLine: 1,
                    color: Color.black),
            lowerLabel: CreateLabel(
                    labelName: "ChapterNameLabel",
                    position: new VFPosition(0, 70, 0),
                    message: new VFMessage(SessionManager.Story.ChapterName),
                    height: 40,
                    width: 290,
                    fontSize: 24,
                    maxLine: 1,
                    color: SiteSettings.SiteColor.HexToColor()),
            leftButton: CreateButton(
                buttonName: "OkButton",
                sprite: StoryPopupAtlas.ContinueButton,
                position: new VFPosition(0, 0, 0),
                action: () =>
                {
                   // チュートリアルのストーリー冒頭で呼ばれるポップアップです
                   // 「OK」押したらストーリー画面へ遷移
                   StoryManager.PlayStory(false);
                })).Create();
    }

    /// <summary>
    /// The campaign form uses the downloaded background texture in place of an atlas sprite and has
    /// no charm. It adds the campaign item image and caption, and moves the buttons lower than in
    /// the shortage popup (y -42).
    /// </summary>
    private static void CreateCampaignTicketUsePopup()
    {
        VFLabelBuilder remainingTimeLabel;
        float nextChapterNameLabelPositionY;

        // When countdown text is present, a countdown label is added at y 171 and the chapter name
        // moves up from 183 to 195 so the two do not overlap. Otherwise centerLabel stays null and
        // CreatePanel skips it.
        if (!string.IsNullOrEmpty(SessionManager.Story.TicketUsePopUpDisplayText))
        {
            remainingTimeLabel = CreateLabel(

                                            labelName: "DoubtPartCountDown",
                                            position: new VFPosition(0, 171, 0),
                                            message: new VFMessage(SessionManager.Story.TicketUsePopUpDisplayText),
                                            height: 40,
                                            width: 350,
                                            fontSize: 15,
                                            maxLine: 1,
                                            color: Color.black);

            nextChapterNameLabelPositionY = 195;
        }
        else
        {
            remainingTimeLabel = null;
            nextChapterNameLabelPositionY = 183;
        }

        // The charm argument is passed as null by position, so CreatePanel adds no charm to this
        // background.
        CreatePanel(
            CreateMask(),
            CreateBackgroundTexture(new VFPosition(0, 10, 0)),
            null,
            upperLabel: CreateLabel(

                        labelName: "NextChapterNameLabel",
                        position: new VFPosition(-2, nextChapterNameLabelPositionY, 0),
                        message: new VFMessage(SessionManager.Story.ChapterName),
                        height: 40,
                        width: 290,
                        fontSize: 24,
                        maxLine: 1,
                        color: SiteSettings.SiteColor.HexToColor()),
            centerLabel: remainingTimeLabel,
            lowerLabel: CreateLabel(

                        labelName: "RemainingTicketLabel",
                        position: new VFPosition(69, 92, 0),
                        message: new VFMessage(SessionManager.UserStatus.TicketCount.FormatNumber()),
                        height: 40,
                        width: 150,
                        fontSize: 24,
                        maxLine: 1,
                        color: Color.black),
           leftButton: CreateButton("YesButton", PopUpAtlas.ButtonPopupYes, new VFPosition(-69, -42, 0), () =>
           {
               // If there are not enough tickets, the shortage popup is opened. This popup closes
               // either way, because CreatePanel adds its close handler to the same click.
               if (TicketHelper.CheckTicketEnough())
               {
                   TicketHelper.UseTicketForStory();
               }
               else
               {
                   CreateAskBuyingTicketPopup();
               }
           }),
           rightButton: CreateButton("NoButton", PopUpAtlas.ButtonPopupNO, new VFPosition(74, -42, 0), () =>
           {
               // A current offer takes precedence: the offer animation starts instead of the
               // between-story finish prompt. With neither condition true, the click only closes
               // the popup.
               if (SessionManager.Offer.CurrentOfferDto != null)
               {
                   SessionManager.Offer.IsOffer = true;
                   OfferAnimationBuildHelper.LoadAndStartInitialAnimation();
               }
               else if (SessionManager.Story.IsFromBetweenStory)
               {
                   //追加分
                   CreateAskFinishingStoryPopup();
               }
           }),
            campaignNextItem: CreateCampaignNextItem(new VFPosition(-70, -192, 0)),
            campaignCaptionLabel: CreateLabel(

                    labelName: "CampaignLabel",
                    position: new VFPosition(69, -192, 0),
                    message: new VFMessage(SessionManager.Story.TicketUsePopupCaption),
                    height: 150,
                    width: 150,
                    fontSize: 14,
                    maxLine: 9,
                    color: Color.black),
            dailyTicketBuilder: CreateDailyTicketIconBuilder()).Create();
    }

    /// <summary>
    /// The normal form uses the atlas usage background and the right-hand charm. Its layout matches
    /// the campaign form except that every element sits lower and the chapter name font depends on
    /// the season.
    /// </summary>
    private static void CreateNormalTicketUsePopup()
    {
        VFLabelBuilder remainingTimeLabel;
        float nextChapterNameLabelPositionY;

        int fontSize;
        int maxLine;
        // The chapter name font depends on the season. Event uses 19pt over up to 2 lines,
        // DoubtTwo uses 19pt on 1 line, and every other season, listed or not, uses 24pt on 1
        // line. Inside the 290×40 label, ShrinkContent scales down any text that still does not
        // fit.
        switch (SessionManager.Story.SeasonId)
        {
            case SeasonId.Event:
                fontSize = 19;
                maxLine = 2;
                break;
            case SeasonId.DoubtTwo:
                fontSize = 19;
                maxLine = 1;
                break;
            case SeasonId.DoubtPart:
            case SeasonId.LovePart:
            default:
                fontSize = 24;
                maxLine = 1;
                break;
        }

        // Same idea as the campaign form with lower coordinates: countdown at y 129, with the
        // chapter name at 153 when the countdown is shown and at 140 when it is not.
        if (!string.IsNullOrEmpty(SessionManager.Story.TicketUsePopUpDisplayText))
        {
            remainingTimeLabel = CreateLabel(

                                            labelName: "DoubtPartCountDown",
                                            position: new VFPosition(0, 129, 0),
                                            message: new VFMessage(SessionManager.Story.TicketUsePopUpDisplayText),
                                            height: 40,
                                            width: 350,
                                            fontSize: 15,
                                            maxLine: 1,
                                            color: Color.black);

            nextChapterNameLabelPositionY = 153;
        }
        else
        {
            remainingTimeLabel = null;
            nextChapterNameLabelPositionY = 140;
        }

        CreatePanel(

            CreateMask(),
            CreateBackgroundSprite(StoryPopupAtlas.UsageBackground, new VFPosition(0, 26, 0)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtRight, new VFPosition(146.5f, 238, 0)),
            upperLabel: CreateLabel(

                        labelName: "NextChapterNameLabel",
                        position: new VFPosition(0, nextChapterNameLabelPositionY, 0),
                        message: new VFMessage(SessionManager.Story.ChapterName),
                        height: 40,
                        width: 290,
                        fontSize: fontSize,
                        maxLine: maxLine,
                        color: SiteSettings.SiteColor.HexToColor()),
            centerLabel: remainingTimeLabel,
            lowerLabel: CreateLabel(

                        labelName: "RemainingTicketLabel",
                        position: new VFPosition(69, 45, 0),
                        message: new VFMessage(SessionManager.UserStatus.TicketCount.FormatNumber()),
                        height: 40,
                        width: 150,
                        fontSize: 24,
                        maxLine: 1,
                        color: Color.black),
                leftButton: CreateButton("YesButton", PopUpAtlas.ButtonPopupYes, new VFPosition(-69, -100, 0), () =>
                {
                    // Same click flow as the campaign form: use a ticket when enough are held,
                    // otherwise stack the shortage popup on top.
                    if (TicketHelper.CheckTicketEnough())
                    {
                        TicketHelper.UseTicketForStory();
                    }
                    else
                    {
                        CreateAskBuyingTicketPopup();
                    }
                }),
                rightButton: CreateButton("NoButton", PopUpAtlas.ButtonPopupNO, new VFPosition(74, -100, 0), () =>
                {
                    // The offer is checked first, then the between-story prompt. If neither
                    // applies, the popup simply closes.
                    if (SessionManager.Offer.CurrentOfferDto != null)
                    {
                        SessionManager.Offer.IsOffer = true;
                        OfferAnimationBuildHelper.LoadAndStartInitialAnimation();
                    }
                    else if (SessionManager.Story.IsFromBetweenStory)
                    {
                        //追加分
                        CreateAskFinishingStoryPopup();
                    }
                }),
            dailyTicketBuilder: CreateDailyTicketIconBuilder()).Create();
    }

    /// <summary>
    /// パネル
    /// </summary>
    /// <param name="mask">マスク</param>
    /// <param name="background">バックグラウンド</param>
    /// <param name="charm">チャーム</param>
    /// <param name="upperLabel">上</param>
    /// <param name="centerLabel">中</param>
    /// <param name="lowerLabel">下</param>
    /// <param name="leftButton">左</param>
    /// <param name="rightButton">右</param>
    /// <param name="linkToIncentive">インセンティブショップリンク画像ボタン</param>
    /// <param name="campaignNextItem">キャンペーン時ストーリー商品画像</param>
    /// <param name="campaignCaptionLabel">キャンペーン時ストーリー文言</param>
    /// <param name="dailyTicketBuilder">デイリーチケット</param>
    /// <param name="callback">パネル削除時コールバック</param>
    /// <returns>パネル</returns>
    private static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder mask,
        VFGameObjectBuilder background,
        VFGameObjectBuilder charm,
        VFLabelBuilder upperLabel = null,
        VFLabelBuilder centerLabel = null,
        VFLabelBuilder lowerLabel = null,
        VFButtonBuilder leftButton = null,
        VFButtonBuilder rightButton = null,
        VFButtonBuilder linkToIncentive = null,
        VFGameObjectBuilder campaignNextItem = null,
        VFLabelBuilder campaignCaptionLabel = null,
        VFGameObjectBuilder dailyTicketBuilder = null,
        Action callback = null)
    {
        // The flag is captured by the closures below. It starts true and is set to false by the
        // first click on any button wired here. The panel reads it through IsDestroy.
        bool isExist = true;
        Action afterDestroy = () =>
        {
            isExist = false;
        };

        var panel = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CommonPopup,
        };

        // Only the mask and the background are direct children of the panel. Everything else is
        // attached to the background, so a caller must pass a non-null background whenever it
        // passes any other part.
        if (mask != null)
        {
            panel.Children.Add(mask);
        }

        if (background != null)
        {
            panel.Children.Add(background);
        }

        // Parts are added in a fixed order: charm, labels, buttons, then campaign and daily-ticket
        // parts. Their drawing order comes from each part's Depth.
        if (charm != null)
        {
            background.Children.Add(charm);
        }

        if (upperLabel != null)
        {
            background.Children.Add(upperLabel);
        }

        if (centerLabel != null)
        {
            background.Children.Add(centerLabel);
        }

        if (lowerLabel != null)
        {
            background.Children.Add(lowerLabel);
        }

        if (leftButton != null)
        {
            // afterDestroy is added after the action that CreateButton subscribed, so the button's
            // own action is registered first and the close flag is set second.
            leftButton.OnClick += afterDestroy;
            background.Children.Add(leftButton);
        }

        if (rightButton != null)
        {
            rightButton.OnClick += afterDestroy;
            background.Children.Add(rightButton);
        }

        if (linkToIncentive != null)
        {
            // The incentive link also closes the popup, even in the variant whose collider is
            // shrunk to zero.
            linkToIncentive.OnClick += afterDestroy;
            background.Children.Add(linkToIncentive);
        }

        if (campaignNextItem != null)
        {
            background.Children.Add(campaignNextItem);
        }

        if (campaignCaptionLabel != null)
        {
            background.Children.Add(campaignCaptionLabel);
        }

        if (dailyTicketBuilder != null)
        {
            background.Children.Add(dailyTicketBuilder);
        }

        if (callback != null)
        {
            // This is the only hook for code that must run after the panel is gone. The flag
            // handlers above do not provide one.
            panel.AfterDestroy += callback;
        }

        // IsDestroy reports true only after a button, or the incentive link, wired above has been
        // clicked. No other part can change the flag.
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// マスク
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateMask()
    {
        // A sliced sprite centred in the frame and sized from ScreenUtil's mask dimensions, placed
        // directly under the panel beside the background.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    /// <summary>
    /// バックグラウンド
    /// </summary>
    /// <param name="sprite">画像</param>
    /// <param name="position">座標</param>
    /// <returns>バックグラウンド画像情報</returns>
    private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position)
    {
        // The background is the parent of every other popup part, and it carries PopupAnimation.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            Position = position,
            Animation = new PopupAnimation()
        };
    }

    /// <summary>
    /// バックグラウンド
    /// </summary>
    /// <param name="position">座標</param>
    /// <returns>バックグラウンド情報</returns>
    private static VFGameObjectBuilder CreateBackgroundTexture(VFPosition position)
    {
        // Same as the sprite background, except that the image is a downloaded texture named by
        // the campaign background file name in the story session.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture(SessionManager.Story.TicketUsePopupBgImageFileName),
            Position = position,
            Animation = new PopupAnimation()
        };
    }

    /// <summary>
    /// チャ―ム
    /// </summary>
    /// <param name="sprite">画像</param>
    /// <param name="position">座標</param>
    /// <returns>チャ―ム画像情報</returns>
    private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position)
    {
        // The setup callback sets the widget pivot to Top, so Position places the charm's top
        // edge. CharmRightAnimation is used for both the left and the right charm.
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = sprite,
            Position = position,
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// ラベル
    /// </summary>
    /// <param name="labelName">ラベル名</param>
    /// <param name="position">座標</param>
    /// <param name="message">表示文言</param>
    /// <param name="height">高さ</param>
    /// <param name="width">幅</param>
    /// <param name="fontSize">フォントサイズ</param>
    /// <param name="maxLine">最大行数</param>
    /// <param name="color">色</param>
    /// <returns>ラベル情報</returns>
    private static VFLabelBuilder CreateLabel(
        string labelName,
        VFPosition position,
        IVFMessage message,
        int height,
        int width,
        int fontSize,
        int maxLine,
        Color color)
    {
        // Every label uses the main font and centre alignment. ShrinkContent scales text down to
        // fit its width, height and MaxLine instead of clipping it.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Name = labelName,
            Position = position,
            Message = message,
            Height = height,
            Width = width,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = maxLine,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
            FontColor = color
        };
    }

    /// <summary>
    /// ボタン
    /// </summary>
    /// <param name="buttonName">ボタン名</param>
    /// <param name="sprite">画像</param>
    /// <param name="position">座標</param>
    /// <param name="action">処理</param>
    /// <returns>ボタンオブジェクト</returns>
    private static VFButtonBuilder CreateButton(string buttonName, IVFSprite sprite, VFPosition position, Action action = null)
    {
        // Each button plays SE_01 and gets the pressed scale-up effect. The action passed in is
        // subscribed here, before CreatePanel adds its close handler.
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Name = buttonName,
            Sprite = sprite,
            Position = position,
            SE = ResourceSE.SE_01,
        };
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        if (action != null)
        {
            button.OnClick += action;
        }

        return button;
    }

    /// <summary>
    /// インセンティブショップリンク画像ボタン
    /// </summary>
    /// <returns>インセンティブショップリンク画像ボタン情報</returns>
    private static VFButtonBuilder CreateLinkToIncentiveButtonBuilder()
    {
        // When SubmissionFlag is false and IncentiveOpenFlag is true, the link is tappable: it
        // opens the bargain corner with sound and the press effect. Otherwise a static image is
        // shown, and its BoxCollider is set to size zero so it cannot be tapped.
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.LinkToIncentiveButton;

        // 追加画像表示条件
        if (!SessionManager.UserStatus.SubmissionFlag &&
            SessionManager.UserStatus.IncentiveOpenFlag)// インセンティブ表示中
        {
            button.Texture = StoryPopupTexture.LinkToIncentive;
            button.OnClick += () => new ShopBuildHelper().CreateBirgainCorner(false);
            button.SE = ResourceSE.SE_01;
            button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        }
        else
        {
            button.Texture = new VFTexture("object_ticket_use_popup_no_incentive.png",ResourceDirectory.TicketUsePopUpTexture,null);
            button.AddSetting += (gameObject) =>
                {
                    var component = gameObject.GetComponent<BoxCollider>();
                    component.size = new Vector3(0, 0);
                };
        }

        // The position is the same in both branches: below the Yes/No buttons at y -142 on the
        // shortage background.
        button.Position = new VFPosition(0, -142, 0);
        return button;
    }

    /// <summary>
    /// キャンペーン時ストーリー商品画像
    /// </summary>
    /// <param name="position">座標</param>
    /// <returns>キャンペーン時ストーリー商品画像情報</returns>
    private static VFGameObjectBuilder CreateCampaignNextItem(VFPosition position)
    {
        // If the icon file is already stored locally, it is used directly. Otherwise a transparent
        // placeholder is shown and the icon is drawn from the server once the object exists. For
        // example, the file name "a.png" gives the URL SrcServer.OtokoFile + "/a.png". The size is
        // fixed at 110×110 in both cases.
        var gameObject = new VFGameObjectBuilder();
        gameObject.NameAndDepth = Depth.CampaignNextItem;

        var texture = new DlTexture(SessionManager.Story.TicketUsePopupIconFileName);
        if (texture.IsExist)
        {
            gameObject.Texture = texture;
        }
        else
        {
            gameObject.Texture = new VFTexture("TransparencyBG.png", null, null);
            gameObject.AddSetting += (gameObj) =>
            {
                var url = SrcServer.OtokoFile + "/" + SessionManager.Story.TicketUsePopupIconFileName;
                var uiTexture = gameObj.GetComponent<UITexture>();

                // The coroutine runs on the scene controller, because this static helper has no
                // MonoBehaviour to start it on.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, uiTexture));
            };
        }

        gameObject.Position = position;
        gameObject.Width = 110;
        gameObject.Height = 110;

        return gameObject;

    }

    /// <summary>
    /// デイリーチケット
    /// </summary>
    /// <returns>デイリーチケット情報</returns>
    public static VFGameObjectBuilder CreateDailyTicketIconBuilder()
    {
        // 現在の所持数を取得
        int ticketCount = SessionManager.UserStatus.DailyFreeTicket;

        // デイリーチケット
        var dailyTicketBuilder = new VFGameObjectBuilder();
        // This method is public. It reads the daily free ticket count and the beginner-term flag
        // once, when the builder is created.
        dailyTicketBuilder.NameAndDepth = Depth.DailyTicketIcon;

        VFPosition position;
        // With no campaign id the icon sits at y 21; with one it sits at y 84. LocalPosition is
        // used here instead of the Position used elsewhere.
        if (SessionManager.Story.ItemUseCampaignId == 0)
        {
            position = new VFPosition(-56, 21, 0);
        }
        else
        {
            position = new VFPosition(-56, 84, 0);
        }

        dailyTicketBuilder.LocalPosition = position;

        bool isBeginnerTerm = SessionManager.UserStatus.IsInTicketLimitTerm; // 初心者期間

        // Counts 0 to 5 pick the beginner or the regular sprite. Counts 6 to 10 exist only as
        // beginner sprites and are used whatever the term, so a count of 7 outside the beginner
        // term still shows DailyTicketBeginnter7. Any other count leaves Sprite unset.
        switch (ticketCount)
        {
            case 0:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter0 : StoryPopupAtlas.DailyTicket0;
                break;
            case 1:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter1 : StoryPopupAtlas.DailyTicket1;
                break;
            case 2:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter2 : StoryPopupAtlas.DailyTicket2;
                break;
            case 3:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter3 : StoryPopupAtlas.DailyTicket3;
                break;
            case 4:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter4 : StoryPopupAtlas.DailyTicket4;
                break;
            case 5:
                dailyTicketBuilder.Sprite = isBeginnerTerm ? StoryPopupAtlas.DailyTicketBeginnter5 : StoryPopupAtlas.DailyTicket5;
                break;
            case 6:
                dailyTicketBuilder.Sprite = StoryPopupAtlas.DailyTicketBeginnter6;
                break;
            case 7:
                dailyTicketBuilder.Sprite = StoryPopupAtlas.DailyTicketBeginnter7;
                break;
            case 8:
                dailyTicketBuilder.Sprite = StoryPopupAtlas.DailyTicketBeginnter8;
                break;
            case 9:
                dailyTicketBuilder.Sprite = StoryPopupAtlas.DailyTicketBeginnter9;
                break;
            case 10:
                dailyTicketBuilder.Sprite = StoryPopupAtlas.DailyTicketBeginnter10;
                break;
            default:
                break;
        }

        return dailyTicketBuilder;
    }

}
