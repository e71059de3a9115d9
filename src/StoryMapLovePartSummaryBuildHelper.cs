/*
 * Builds the date summary panel for one love episode, taking the episode list by type id and the
 * episode by SessionManager.StoryMap.LoveSummaryEpisodeIndex, which the builders here read for
 * textures, price and ids. Create stores the type id, fills LoveEpisodeDtoData, builds the panel
 * under the scene base panel, then the episode scroll, and records the place as Summary. The
 * episode's PurchaseFlag picks which button pair is on screen: free-read and purchase when not
 * purchased, go-chapter and album when purchased, the other pair moved offscreen. Teardown runs
 * through the static IsDestroy flag, which buttons set and AfterDestroy clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// デートサマリー panel 組立て
/// </summary>
public static class StoryMapLovePartSummaryBuildHelper {

    /// <summary>
    /// Returned by both the panel's and the background's IsDestroy delegates; each AfterDestroy
    /// sets it back to false.
    /// </summary>
    public static bool IsDestroy = false;

    /// <summary>
    /// Last type id passed to Create; a call with 0 keeps it, which is how ChangeCharaBackground
    /// rebuilds with the same episode type.
    /// </summary>
    public static int CurrentEpisodeTypeId = default(int);

    private enum Depth {
        Background,
        Header,
        FirstChapterFreeReadButton,
        StoryGoChapterButton,
        StoryPurchaseButton,
        StoryGoAlbumButton,
        HisTrueFaceButton,
        BackButton,
        ScrollViewBackground,
        PurchaseButtonText
    }

    public static void Create(int episodeTypeId = 0) {

        // Zero means keep the stored type id.
        if (episodeTypeId != 0) {
            CurrentEpisodeTypeId = episodeTypeId;
        }
        // Reset to an empty list first, so a type id with no match leaves an empty list instead of
        // the previous one; the loop does not stop early, so if several entries match, the last
        // one wins.
        SessionManager.StoryMap.LoveEpisodeDtoData = new List<StoryMapLoveEpisodeDto>();
        for (int i = 0; i < SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count; i++) {
            if (SessionManager.StoryMap.LoveEpisodeTypeDtoList[i].EpisodeTypeId == CurrentEpisodeTypeId) {
                SessionManager.StoryMap.LoveEpisodeDtoData = SessionManager.StoryMap.LoveEpisodeTypeDtoList[i].EpisodeDtoList;
            }
        }

        CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject);
        StoryMapLovePartEpisodeScrollBuildHelper.Create();
        SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
    }

    public static void ChangeCharaBackground(int summaryDtoIndex) {

        // Flags the current panel for destruction, then calls Create with no argument so
        // CurrentEpisodeTypeId is kept.
        IsDestroy = true;
        Create();
    }

    public static void ExecStoryEpisodeExchange() {
        // Shop session values are set before the coin check, so they hold this episode's ids and
        // type even when the shortage popup is shown.
        SessionManager.Shop.EpisodeRateId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeRateId;
        SessionManager.Shop.EpisodeId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
        SessionManager.Shop.EpisodeTypeId = CurrentEpisodeTypeId;

        // Example: a price of 300 with 250 coins shows the shortage popup and returns; with
        // exactly 300 coins the check passes and the confirm popup opens.
        if (SessionManager.UserStatus.CoinCount < SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price) {
            CreateCoinShortagePopUp(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price);
            return;
        }
        ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Name,
                                                                    SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price,
                                                                    SessionManager.UserStatus.CoinCount, Message.StoryExchangeCompleteEpisode2,
                                                                    SessionManager.StoryMap.LoveSummaryEpisodeIndex, 2);
    }

    private static void CreateCoinShortagePopUp(int price) {
        // Handed to the alert popup together with the go-to-coin-shop button sprite as that
        // button's action.
        Action goCoinShop =
            () => {
                var shop = new ShopBuildHelper();
                shop.CreateCoinShop(true);
            };

        // The message shows the required price and the current coin count, both passed through
        // number formatting.
        ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage,
                                              new VFMessage(string.Format(Message.RequireAndNowCoin.Message,
                StringUtil.FormatNumber(price),
                StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
            ShopAtlas.PopupButtonGoCoinShop, goCoinShop);

    }

    /// <summary>
    /// Panel 作成
    /// </summary>
    private static IVFPanelBuilder CreatePanel() {
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.Base,
            Children = {
                CreateBackgroundBuilder(),
            },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () => {
                IsDestroy = false;
            }
        };
    }

    /// <summary>
    /// 背景作成
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundBuilder() {

        // Captured by AddSetting and Update; AddSetting has to run first, since Update reads this
        // without a null check.
        UITexture imageTexture = null;

        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].ImageFileName,
            Position = new VFPosition(0, -43, 0),
            AddSetting = (gameObject) => {
                imageTexture = gameObject.GetComponent<UITexture>();
                imageTexture.alpha = 0.2f;
            },
            Update = () => {
                // Fade-in: alpha starts at 0.2 and gains 0.04 per Update, reaching full opacity
                // after about 20 updates, after which the check stops further increments.
                if (imageTexture.alpha < 1.0f) {
                    imageTexture.alpha += 0.04f;
                }
            },
            Children = {
                CreateHeaderBuilder(),
                Create1stChapterFreeReadButtonBuilder(),
                CreateStoryPurchaseButtonBuilder(),
                CreateStoryGoChapterButtonBuilder(),
                CreateStoryGoAlbumButtonBuilder(),
                CreateHisTrueFaceButtonBuilder(),
                CreateBackButtonBuilder(),
                CreateScrollViewBackgroundBuilder()
            },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () => {
                IsDestroy = false;
            }
        };

        return builder;
    }

    /// <summary>
    /// ヘッダーラベル作成
    /// </summary>
    private static VFGameObjectBuilder CreateHeaderBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Header,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].HeaderFileName,
            LocalPosition = new VFPosition(0, 301, 0),
        };
    }

    /// <summary>
    /// 1話目無料読みボタン
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder Create1stChapterFreeReadButtonBuilder() {
        // Shown only for an unpurchased episode; once purchased it moves offscreen and the
        // go-chapter button takes the same spot at (-138, -194).
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.FirstChapterFreeReadButton,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].FreeReadButtonFileName,
            LocalPosition = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag ?
                  ScreenUtil.OffscreenPosition :
                  new VFPosition(-138, -194, 0),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Opens the chapter view for this episode id, then flags this summary panel for
                // destruction.
                StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
                IsDestroy = true;
            }
        };
        return builder;
    }

    /// <summary>
    /// ストーリーに進むボタン
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateStoryPurchaseButtonBuilder() {
        // Shown only for an unpurchased episode; once purchased the album button takes its spot at
        // (52, -194).
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.StoryPurchaseButton,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PayButtonFileName,
            LocalPosition = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag ?
                  ScreenUtil.OffscreenPosition :
                  new VFPosition(52, -194, 0),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Runs the coin check, then either the shortage alert or the exchange
                // confirmation.
                ExecStoryEpisodeExchange();
            },
            Children = {
                CreateStoryPurchaseButtonTextLabelBuilder()
            }
        };

        return builder;
    }

    /// <summary>
    /// ストーリーに進むボタンテキストラベル作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateStoryPurchaseButtonTextLabelBuilder() {
        // Shows the price through plain ToString, without the number formatting used in the
        // shortage message.
        return new VFLabelBuilder {
            NameAndDepth = Depth.PurchaseButtonText,
            Message = new VFMessage(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price.ToString()),
            FontSize = 23,
            Height = 30,
            Width = 100,
            FontColor = Color.white,
            LocalPosition = new VFPosition(40, -15, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// このEpisodeに進むボタン作成
    /// </summary>
    private static VFGameObjectBuilder CreateStoryGoChapterButtonBuilder() {
        // Positions are the reverse of the free-read button's, so exactly one of the two occupies
        // (-138, -194).
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.StoryGoChapterButton,
            Sprite = StoryMapAtlas.GoChapterButton,
            LocalPosition = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag ?
                  new VFPosition(-138, -194, 0) :
                  ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
                IsDestroy = true;
            }
        };

        return builder;
    }

    /// <summary>
    /// アルバムへ進むボタン作成
    /// </summary>
    private static VFGameObjectBuilder CreateStoryGoAlbumButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.StoryGoAlbumButton,
            Sprite = StoryMapAtlas.GoAlbumButton,
            LocalPosition = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag ?
                        new VFPosition(52, -194, 0) :
                        ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Stores the episode id for the album helper before creating it; this button does
                // not set IsDestroy, so the summary panel is not flagged.
                SessionManager.StoryMap.AlbumEpisodeId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
                StoryMapAlbumBuildHelper.Create();
            }
        };
        return builder;
    }

    /// <summary>
    /// 彼のTrueFaceボタン作成
    /// </summary>
    private static VFGameObjectBuilder CreateHisTrueFaceButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.HisTrueFaceButton,
            Sprite = StoryMapAtlas.HisTrueFaceButton,
            LocalPosition = new VFPosition(192, -193, 0),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Passes the episode's detail button file name to the character detail helper; the
                // summary panel is not flagged for destruction.
                StoryMapLovePartCharDetailBuildHelper
                    .Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeDetailButtonFileName);
            }
        };
        return builder;
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    private static VFGameObjectBuilder CreateBackButtonBuilder() {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.BackButton,
            Sprite = StoryMapAtlas.BackButton,
            LocalPosition = new VFPosition(200, 300, 0),
            SE = ResourceSE.SE_02,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Builds the love part view, then flags both this panel and the episode scroll for
                // destruction.
                StoryMapLovePartBuildHelper.Create();
                IsDestroy = true;
                StoryMapLovePartEpisodeScrollBuildHelper.IsEpisodeScrollDestroy = true;
            }
        };

        return builder;
    }

    /// <summary>
    /// スクロールビュー
    /// </summary>
    private static VFGameObjectBuilder CreateScrollViewBackgroundBuilder() {
        // Placed at y -264, below the button row at about -194, behind the episode scroll that
        // Create builds afterwards.
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.ScrollViewBackground,
            Sprite = StoryMapAtlas.EpisodeScrollBackground,
            LocalPosition = new VFPosition(0, -264, 0),
        };
    }
}
