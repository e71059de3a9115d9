/*
 * Builds an end-of-part info popup as a tree of VF builders: a root panel holding a bottom button
 * strip and a vertical scroll view, whose clipping panel carries a background image plus labels
 * and plates. The three public entry points differ in the button sprite and click action, and in
 * whether data is fetched first through DoubtPartEndInfoDao; two of them build inside the DAO
 * callback. Static state links the pieces: the panel polls IsDestroy to close and AfterDestroy
 * resets it, and buttonType, set before building, chooses the click sound. Layout switches on
 * first play versus repeat play and on season.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtPartEndInfoBuildHelper {

    /// <summary>
    /// Values used as NameAndDepth for the bottom strip and its button; declaration order fixes
    /// their underlying integers.
    /// </summary>
    enum Depth{
        Background,
        Button,
    }

    /// <summary>
    /// Set by each entry point before building; CreateButtonBuilder reads it to pick SE_02 for Back
    /// and SE_01 for Start.
    /// </summary>
    enum ButtonType{
        Start,
        Back,
    }

    /// <summary>
    /// NameAndDepth values for the items inside the clipping panel, from the background image up to
    /// the early-clear plates.
    /// </summary>
    enum ScrollViewDepth
    {
        Background,
        Banner,
        LabelBase,
        Label,
        EarlyClearPlate,
    }
    
    /// <summary>
    /// Close request polled through the panel's IsDestroy; raised by the default button action or
    /// AllDestroy and cleared again in AfterDestroy, so the next popup starts open.
    /// </summary>
    private static bool IsDestroy;

    /// <summary>
    /// Only CreateFromFooter sets this to true; AfterDestroy clears it when any popup built here is
    /// torn down.
    /// </summary>
    public static bool IsDisplay = false;

    /// <summary>
    /// Body area minus 97 for the button strip, truncated to int; a body height of 960 gives 863.
    /// </summary>
    private static int ScrollViewHeight {
        get { return (int)ScreenUtil.BodyAreaHeight - 97; }
    }
    
    private static ButtonType buttonType;

    /// <summary>
    /// Column X positions for the S, A, B and C threshold labels, left to right, about 100 units
    /// apart.
    /// </summary>
    private const float SRankPositionX = -154.0f;
    private const float ARankPositionX = -55.0f;
    private const float BRankPositionX = 54.0f;
    private const float CRankPositionX = 153.0f;

    /// <summary>
    /// On first play both rows sit 4 units higher than on repeat play, and the 49-unit gap between
    /// the Motedo and Milume rows stays the same.
    /// </summary>
    private const float MotedoPositionFirstPlayY  = 28.5f;
    private const float MotedoPositionRoundPlayY  = 24.5f;

    private const float MilumePositionFirstPlayY  = -20.5f;
    private const float MilumePositionRoundPlayY = -24.5f;

    private const int LpImageHeight = 1600;

    /// <summary>
    /// Start-button variant: the click hands control to StoryManager rather than setting IsDestroy,
    /// and the popup is built immediately without a DAO call.
    /// </summary>
    public static void CreateFromStoryManager()
    {
        IsDestroy = false;
        // Must be set before CreatePanelBuilder, because the button builder reads it while it is
        // being constructed.
        buttonType = ButtonType.Start;

        var builder = CreatePanelBuilder(
            DoubtPartEndInfoAtlas.StartStoryButton,
            () => { StoryManager.AfterGettingStoryInfoProcess (false); }
        );
        
        builder.Create(null);
    }

    /// <summary>
    /// Fetches through the DAO and builds only in its callback, ignoring the result; with no action
    /// passed, the button simply raises IsDestroy.
    /// </summary>
    public static void CreateFromFooter()
    {
        IsDestroy = false;
        IsDisplay = true;
        buttonType = ButtonType.Back;
        new DoubtPartEndInfoDao((result) => {
            var builder = CreatePanelBuilder(DoubtPartEndInfoAtlas.BackToStoryButton);
            builder.Create(null);
        }).Execute(null);
    }

    /// <summary>
    /// Same flow as CreateFromFooter but with the story-map back sprite, and IsDisplay is left
    /// unchanged.
    /// </summary>
    public static void CreateFromStoryMap()
    {
        IsDestroy = false;
        buttonType = ButtonType.Back;
        new DoubtPartEndInfoDao((result) => {
            var builder = CreatePanelBuilder(DoubtPartEndInfoAtlas.BackToStoryMapButton);
            builder.Create(null);
        }).Execute(null);
    }
    /// <summary>
    /// Assembles the root panel. The same isDestroy lambda becomes the panel's close test and is
    /// also handed to the scroll view. A null buttonAction yields a callback that only raises
    /// IsDestroy.
    /// </summary>
    private static IVFPanelBuilder CreatePanelBuilder(IVFSprite buttonSprite, Action buttonAction = null)
    {
        // A lambda rather than a copied bool, so each poll reads the current value of the static
        // flag.
        Func<bool> isDestroy = () => IsDestroy;
        var buttonCallback = buttonAction ??
                             (() => 
                               { IsDestroy = true; }
                             );

        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ReleaseHurdlePopup,
            Children = {
                CreateButtonBackgroundBuilder(buttonSprite, buttonCallback),
                CreateScrollViewBuilder(isDestroy),
            },
        };
        builder.IsDestroy += isDestroy;
        // Resets both flags after teardown so a later entry point starts with IsDestroy false.
        builder.AfterDestroy = () => {
            IsDestroy = false;
            IsDisplay = false;
        };

        // During this tutorial step, the story map tutorial is created and set to TD16Popup1_1
        // while the builder is being prepared, before Create runs.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD16)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD16Popup1_1);
        }

        return builder;
    }

    /// <summary>
    /// Lets outside code close an open popup by raising the flag the panel polls.
    /// </summary>
    public static void AllDestroy()
    {
        IsDestroy = true;
    }

    private static IVFGameObjectBuilder CreateButtonBackgroundBuilder(IVFSprite buttonSprite, Action action)
    {
        // Full-width sliced strip at y -284, so the sprite stretches to any display width; the
        // button is its only child.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = DoubtPartEndInfoAtlas.ButtonBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0f, -284f, 0f),
            Width = (int)ScreenUtil.DisplayWidth,
            Children =
            {
                CreateButtonBuilder(buttonSprite, action),
            }
        };
    }

    private static IVFGameObjectBuilder CreateButtonBuilder(IVFSprite buttonSprite, Action action)
    {
        // Sets the download flag to true; IsEnabled below reads the same flag, so the button stays
        // enabled until other code clears it.
        SessionManager.Download.IsBytesDownload = true;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = buttonSprite,
            SE = buttonType == ButtonType.Back ? ResourceSE.SE_02 : ResourceSE.SE_01,

            LocalPosition = new VFPosition(4.0f,-9f,0f),
        };

        // Delegate combination: the given action runs first, then the footer buttons are restored.
        builder.OnClick += action +
                           FooterBuildHelper.RevertFooterButtonsState;

        builder.IsEnabled += () => SessionManager.Download.IsBytesDownload;
        // White disabled tint, so the sprite keeps its own colors while disabled.
        builder.Disabled = Color.white;

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// Its only child is the clipping panel that holds all the scrollable content.
    /// </summary>
    private static IVFPanelBuilder CreateScrollViewBuilder(Func<bool> isDestroy)
    {
        return new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.ReleaseHurdleScrollView,
            Height = ScrollViewHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            MarginTop = 800,
            MarginBottom = 800,
            Position = new VFPosition(0.0f,57f,0f),
            Children =
            {
                CreateClippingPanelBuilder(isDestroy),
            },
            DragEffect = UIScrollView.DragEffect.Momentum
        };
    }

    private static IVFPanelBuilder CreateClippingPanelBuilder(Func<bool> isDestroy)
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ReleaseHurdlePopup,
            Children =
            {
                CreatePopupBackgroundBuilder(),
            },
        };
        builder.Children.AddRange(CreateLabelList());
        // Clipping is set in AddSetting because the UIPanel component is reached through the
        // created game object.
        builder.AddSetting += (gameObject) => {
            var component = gameObject.GetComponent<UIPanel>();
            component.clipping = UIDrawCall.Clipping.SoftClip;
            component.clipSoftness = new Vector2(0.0f, 0.0f);
            // baseClipRegion is center x, center y, width, height. First play spans y -882 to 298
            // (1180 tall), repeat play y -1172 to 298 (1470 tall), so both share the top edge and
            // repeat play shows 290 more units below for its extra labels.
            if (SessionManager.Story.IsFirstPlay) 
            {
                  component.baseClipRegion = new Vector4(0.0f, -292.0f, ScreenUtil.DisplayWidth, 1180.0f);
            }
            else
            {
                component.baseClipRegion = new Vector4(0.0f, -437.0f, ScreenUtil.DisplayWidth, 1470.0f);
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.Background,
        };
        
        // Prefers a file named "new_" plus the popup image name in the persistent download folder;
        // for example, popup.png gives way to new_popup.png when that file exists, otherwise the
        // image from the hurdle data is used.
        var fileName = SessionManager.Story.ReleaseEpilogueHurdle.ReleaseHurdlePopupImage.FileName;
        var newFileName = "new_" + fileName;
        var path =  VFDownloadDirectory.Persistent.Path + "/" + newFileName;
        if(File.Exists(path))
        {
            builder.Texture = new DlTexture(newFileName);
        }
        else
        {
            builder.Texture = SessionManager.Story.ReleaseEpilogueHurdle.ReleaseHurdlePopupImage;
        }

        builder.AddSetting += (gameObject) =>
        {
            // Aligns the image top with the scroll view top: with ScrollViewHeight 863 and an
            // image height of 1600 this is 431.5 - 800 = -368.5.
            builder.LocalPosition = new VFPosition(0.0f, ScrollViewHeight / 2f - builder.Height / 2f, 0f);
            // パネルをドラッグするとスクロールビューが動くように
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    /// <summary>
    /// First play shows the threshold grid at y 28 with the early-bonus and limit labels, plus the
    /// term-end plate if the term has ended. Repeat play adds the two score labels and lower label
    /// positions, and chooses between the acquired and term-end plates.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateLabelList()
    {
        IList<IVFGameObjectBuilder> bannerList = new List<IVFGameObjectBuilder>();
        
        if (SessionManager.Story.IsFirstPlay) 
        {
            bannerList.Add(CreateHurdleLabels(new VFPosition(0,28,0f)));

            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                bannerList.Add(
                    CreateEarlyBonusLabelBuilder(new VFPosition(-30f, -851f, 0f)));
                bannerList.Add(
                    CreateEarlyClearLimitLabelBuilder(new VFPosition(128f, -803f, 0f)));
            }
            else
            {
                // Seasons other than DoubtTwo share the limit label position and differ only in
                // bonus label X: -57 for DoubtThree, -110 otherwise.
                VFPosition earlyBonusLabelPosition;
                if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
                {
                    earlyBonusLabelPosition = new VFPosition(-57f, -851f, 0f);
                }
                else
                {
                    earlyBonusLabelPosition = new VFPosition(-110f, -851f, 0f);
                }

                bannerList.Add(CreateEarlyBonusLabelBuilder(earlyBonusLabelPosition));
                bannerList.Add(CreateEarlyClearLimitLabelBuilder(new VFPosition(107f, -800f, 0f)));
            }
            
            if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearTermEndFlag)
            {
                // 初回プレイ中で期間外の場合
                bannerList.Add(CreateEarlyClearBonusTermEndPlate(new VFPosition(0,-798,0f)));
            }
        }
        else
        {
            bannerList.Add(CreateHurdleLabels(new VFPosition(0 , ARankPositionX, 0f)));

            bannerList.Add(CreateMotedoLabelBuilder());
            bannerList.Add(CreateMilumeLabelBuilder());
            
            // Repeat play sets limit and bonus labels about 90 units lower than first play, at y
            // -888 to -891 and -940.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                bannerList.Add(
                    CreateEarlyClearLimitLabelBuilder(new VFPosition(125f, -891f, 0f)));
                bannerList.Add(
                    CreateEarlyBonusLabelBuilder(new VFPosition(-35, -940f, 0f)));
            }
            else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
            {
                bannerList.Add(
                    CreateEarlyClearLimitLabelBuilder(new VFPosition(110f, -888f, 0f)));
                bannerList.Add(
                    CreateEarlyBonusLabelBuilder(new VFPosition(ARankPositionX, -940f, 0f)));
            }
            else
            {
                bannerList.Add(
                    CreateEarlyClearLimitLabelBuilder(new VFPosition(110f, -888f, 0f)));
                bannerList.Add(
                    CreateEarlyBonusLabelBuilder(new VFPosition(-110f, -940f, 0f)));
            }

            // Acquired takes precedence: when both flags are true, only the acquired plate is
            // added.
            if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearAcquiredFlag)
            {
                // 達成済み
                bannerList.Add(CreateEarlyClearBonusAcquiredPlate());

            }
            else if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearTermEndFlag)
            {
                // 条件を満たせずに期間が終わった
                bannerList.Add(CreateEarlyClearBonusTermEndPlate(new VFPosition(0, -885f, 0f)));
            }
        }

        return bannerList;
    }

    /// <summary>
    /// Groups the eight threshold labels under one parent, so localPosition moves the whole grid
    /// while each label keeps its column and row offsets.
    /// </summary>
    private static IVFGameObjectBuilder CreateHurdleLabels(VFPosition localPosition)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelBase,
            LocalPosition = localPosition,
            Children =
            {
                CreateSRankMotedoBuilder(),
                CreateSRankMilumeBuilder(),
                CreateARankMotedoBuilder(),
                CreateARankMilumeBuilder(),
                CreateBRankMotedoBuilder(),
                CreateBRankMilumeBuilder(),
                CreateCRankMotedoBuilder(),
                CreateCRankMilumeBuilder(),

            }
        };
    }

    /// <summary>
    /// Each of the eight rank builders follows this pattern: the threshold value as text at size
    /// 16, in a 50 by 25 label, at the rank's column and the row for the current play state.
    /// </summary>
    private static IVFGameObjectBuilder CreateSRankMotedoBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.SRankHurdleMotedo.ToString()),
            FontSize     = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(SRankPositionX, MotedoPositionFirstPlayY, 0) :
                                                                 new VFPosition(SRankPositionX, MotedoPositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }
    
    private static IVFGameObjectBuilder CreateARankMotedoBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.ARankHurdleMotedo.ToString()),
            FontSize     = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(ARankPositionX, MotedoPositionFirstPlayY, 0) :
                                                                 new VFPosition(ARankPositionX, MotedoPositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }
    
    private static IVFGameObjectBuilder CreateBRankMotedoBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.BRankHurdleMotedo.ToString()),
            FontSize     = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(BRankPositionX, MotedoPositionFirstPlayY, 0) :
                                                                 new VFPosition(BRankPositionX, MotedoPositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }
    
    private static IVFGameObjectBuilder CreateCRankMotedoBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.CRankHurdleMotedo.ToString()),
            FontSize     = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(CRankPositionX, MotedoPositionFirstPlayY, 0) :
                                                                 new VFPosition(CRankPositionX, MotedoPositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }

    /// <summary>
    /// The Milume row uses the same four columns, completing a 4 by 2 grid.
    /// </summary>
    private static IVFGameObjectBuilder CreateSRankMilumeBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.SRankHurdleMilume.ToString()),
            FontSize = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(SRankPositionX, MilumePositionFirstPlayY, 0) :
                                                                 new VFPosition(SRankPositionX, MilumePositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }
    
    private static IVFGameObjectBuilder CreateARankMilumeBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.ARankHurdleMilume.ToString()),
            FontSize = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(ARankPositionX, MilumePositionFirstPlayY, 0) :
                                                                 new VFPosition(ARankPositionX, MilumePositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }
    
    private static IVFGameObjectBuilder CreateBRankMilumeBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.BRankHurdleMilume.ToString()),
            FontSize = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(BRankPositionX, MilumePositionFirstPlayY, 0) :
                                                                 new VFPosition(BRankPositionX, MilumePositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCRankMilumeBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.CRankHurdleMilume.ToString()),
            FontSize = 16,

            LocalPosition = (SessionManager.Story.IsFirstPlay) ? new VFPosition(CRankPositionX, MilumePositionFirstPlayY, 0) :
                                                                 new VFPosition(CRankPositionX, MilumePositionRoundPlayY, 0),
            Height = 25,
            Width = 50,
        };
        return builder;
    }

    /// <summary>
    /// The Motedo score comes from a season-specific user status field, with MotedoScore for any
    /// other season; the Milume label below reads the hurdle data instead.
    /// </summary>
    private static IVFGameObjectBuilder CreateMotedoLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            FontSize = 22,

            LocalPosition = new VFPosition(-96, 130, 0),
            FontColor = Color.gray,
            Height = 22,
            Width = 92,
            Alignment = NGUIText.Alignment.Center	
        };

        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            builder.Message = new VFMessage (SessionManager.UserStatus.DoubtTwoMotedoScore.ToString());
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.Message = new VFMessage (SessionManager.UserStatus.DoubtThreeMotedoScore.ToString());
        }
        else
        {
            builder.Message = new VFMessage (SessionManager.UserStatus.MotedoScore.ToString());
        }

        return builder;
    }
    
    private static IVFGameObjectBuilder CreateMilumeLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.MilumeScore.ToString()),
            FontSize = 22,

            LocalPosition = new VFPosition(89, 130, 0),
            FontColor = Color.gray,
            Height = 22,
            Width = 92,
            Alignment = NGUIText.Alignment.Center	
        };
    }

    /// <summary>
    /// Shows the limit date string as given, centered in a 408-wide label in the site's main color.
    /// </summary>
    private static IVFGameObjectBuilder CreateEarlyClearLimitLabelBuilder(VFPosition position)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            Message      = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearLimitDate),
            FontSize     = 30,

            LocalPosition = position,
            FontColor     = SiteSettings.SiteColorMain,
            Height        = 45,
            Width         = 408,
            Alignment     = NGUIText.Alignment.Center
        };
    }

    private static IVFGameObjectBuilder CreateEarlyBonusLabelBuilder(VFPosition position)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.Label,
            FontSize = 43,

            LocalPosition = position,
            FontColor = SiteSettings.SiteColorMain,
            Height = 43,
            Width = 90,
            Alignment = NGUIText.Alignment.Right
        };
        
        // A bonus of 0 shows as a dash with a trailing space; any other value, negatives included,
        // is printed with ToString.
        if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearBonus == 0)
        {
            builder.Message = new VFMessage ("- ");
            return builder;
        }
        
        builder.Message = new VFMessage (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearBonus.ToString());
        return builder;
    }

    /// <summary>
    /// Shows a yes/no popup with one bold message label. On yes, any "zldk" in the scheme becomes
    /// "2ldk" before Application.OpenURL; no action is passed for no.
    /// </summary>
    private static void OpenInstallApp(string url_scheme)
    {
        var onYes = new Action(() => {
            if (url_scheme.Contains("zldk")) {
                url_scheme = url_scheme.Replace("zldk", "2ldk");
            }
            Application.OpenURL(url_scheme);
        });

        var labelBuilderList = CreateOpenInstallAppPopupLabelBuilderList();

        PopupBuildHelper.CreateCommonYesNoPopup(
            labelBuilderList,
            PopUpAtlas.ButtonPopupYes,
            PopUpAtlas.ButtonPopupNO,
            onYes,
            null,
            PopUpAtlas.CommonMaskBackground);
    }

    private static IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateOpenInstallAppLabel());
        return list;
    }

    private static VFLabelBuilder CreateOpenInstallAppLabel()
    {
        // The "[b]" prefix is NGUI BBCode that makes the message bold.
        return new VFLabelBuilder
        {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 40f, 0f),
            Message       = new VFMessage ("[b]" + Message.BargainAppLaunchConfirm.Message),
            Height        = 172,
            Width         = 296,
            Font          = ResourceFont.MainFont,
            FontSize      = 20,
            MaxLine       = 8,
            FontColor     = SiteSettings.SiteColor.HexToColor()
        };
    }

    /// <summary>
    /// Same yes/no popup as OpenInstallApp but with the website message; yes opens the store link
    /// through VLinkPlugin with the fixed "25", the site contents id and the stored user id.
    /// </summary>
    private static void GotoAppliStore(string store_url)
    {
        var onYes = new Action(() => {
            VLinkPlugin.OpenStoreLink(store_url, "25", SiteSettings.ContentsId, UserPrefs.DlapUid);
        });

        var labelBuilderList = CreateGotoAppliStorePopupLabelBuilderList();

        PopupBuildHelper.CreateCommonYesNoPopup(
            labelBuilderList,
            PopUpAtlas.ButtonPopupYes,
            PopUpAtlas.ButtonPopupNO,
            onYes,
            null,
            PopUpAtlas.CommonMaskBackground);
    }

    private static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateGotoAppliStoreLabel());
        return list;
    }

    private static VFLabelBuilder CreateGotoAppliStoreLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 40f, 0f),
            Message       = new VFMessage ("[b]" + Message.ShowWebSite.Message),
            Height        = 172,
            Width         = 296,
            Font          = ResourceFont.MainFont,
            FontSize      = 20,
            MaxLine       = 8,
            FontColor     = SiteSettings.SiteColor.HexToColor()
        };
    }

    /// <summary>
    /// Fixed at y -829, unlike the term-end plate, whose position is passed in because first and
    /// repeat play place it at -798 and -885.
    /// </summary>
    private static VFGameObjectBuilder CreateEarlyClearBonusAcquiredPlate()
    {
        return new VFGameObjectBuilder
        {
            Texture = DoubtPartEndInfoTexture.EarlyClearBonusAcquiredPlate,
            NameAndDepth = ScrollViewDepth.EarlyClearPlate,
            LocalPosition = new VFPosition(0,-829,0),
            HasBoxCollider = false,
        };
    }

    private static VFGameObjectBuilder CreateEarlyClearBonusTermEndPlate(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            Texture = DoubtPartEndInfoTexture.EarlyClearBonusTermEndPlate,
            NameAndDepth = ScrollViewDepth.EarlyClearPlate,
            LocalPosition = position,
            HasBoxCollider = false,
        };
    }
}
