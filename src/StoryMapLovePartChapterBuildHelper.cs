/*
 * Builds the chapter screen of the love story map for one episode. Create picks that episode's
 * chapter list from the session data, then builds a panel: a fading background, a header, the
 * navigation, purchase and album buttons, and a grid of chapter heart buttons. If no episode
 * scroll strip exists yet, it builds one, and it marks the session as being on the chapter screen.
 * The strip calls RedrawChapterHeart when the centered episode changes, which rebuilds the panel.
 * The static IsDestroy flag is shared by whichever chapter panel is live: setting it true closes
 * that panel, and the panel's AfterDestroy clears it again.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StoryMapLovePartChapterBuildHelper
{
    /// <summary>
    /// Read by each chapter panel's IsDestroy callback. Navigation buttons and RedrawChapterHeart
    /// set it true to close the current panel, and AfterDestroy sets it back to false.
    /// </summary>
    public static bool IsDestroy = false;

    /// <summary>
    /// Gates heart-button taps so that only the first tap starts a story. Create resets it to true.
    /// </summary>
    private static bool IsEpisodeBtnEnable;

    /// <summary>
    /// Points at the ChapterDtoList of an entry in SessionManager.StoryMap.LoveEpisodeDtoData. The
    /// heart grid builders read it while the panel is being built.
    /// </summary>
    private static IList<StoryMapLoveChapterDto> StoryMapLoveChapterDtolist; //選択したEpisodeの情報

    public static void Create(int episodeId)
    {
        //初期化
        IsEpisodeBtnEnable = true;
        // Clears the stored episode id every time the chapter screen is opened.
        SessionManager.StoryMap.EpisodeId = null;

        // Scans every episode and keeps the chapter list of the last match. If no episode has this
        // id, the list from the previous call stays in place.
        for (int i = 0; i < SessionManager.StoryMap.LoveEpisodeDtoData.Count; i++)
        {
            if (SessionManager.StoryMap.LoveEpisodeDtoData[i].EpisodeId == episodeId)
            {
                StoryMapLoveChapterDtolist = SessionManager.StoryMap.LoveEpisodeDtoData[i].ChapterDtoList;
            }
        }

        // The chapter list must be chosen before this line, because CreatePanel builds the heart
        // grid from it right away.
        CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject);

        //エピソードスクロール作成
        if (StoryMapLovePartEpisodeScrollBuildHelper.EpisodeScrollObject == null)
        {
            // Only created when no strip exists. When the panel is redrawn, the current strip
            // stays and keeps its scroll position.
            StoryMapLovePartEpisodeScrollBuildHelper.Create();
        }

        // Set last. The episode strip's onCenter handler checks this value to choose between a
        // summary redraw and a chapter redraw.
        SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
    }

    /// <summary>
    /// TLチャプターのチャプター一覧を再描画
    /// </summary>
    public static void RedrawChapterHeart(int summaryDtoIndex)
    {
        // Asks the current chapter panel to close. Create then builds a replacement for the
        // episode at LoveSummaryEpisodeIndex, which the episode strip has just updated.
        IsDestroy = true;
        Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
    }

    /// <summary>
    /// Swaps in a new chapter list and builds a fresh panel from it. Unlike Create, it does not
    /// reset the tap gate, the place or the episode strip.
    /// </summary>
    private static void LovePartChapterDaoCallback(IList<StoryMapLoveChapterDto> dtoList)
    {
        StoryMapLoveChapterDtolist = dtoList;
        CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject);
    }

    /// <summary>
    /// The panel's lifetime depends on the shared IsDestroy flag.
    /// </summary>
    private static IVFPanelBuilder CreatePanel()
    {
        var panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.Base,
            Children = { CreateBackgroundBuilder() },
            IsDestroy = () => { return IsDestroy; },
            AfterDestroy = () =>
            {
                // Clears the flag after destruction so that the flag does not close the next
                // chapter panel too.
                IsDestroy = false;
            }
        };

        return panelBuilder;
    }

    /// <summary>
    /// Builds the background sprite, which parents every other element of the screen. Its texture
    /// fades in from 0.2 to full opacity.
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Filled in by AddSetting once the GameObject exists. The Update closure reads it through
        // this captured variable.
        UITexture imageTexture = null;

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture("bg_storymap_chapter.png"),
            Position = new VFPosition(0, -43, 0),
            Children = {
                CreateHeaderBuilder(),
                CreateStoryGoSummaryButtonBuilder(),
                CreateStoryPurchaseButtonBuilder(),
                CreateStoryGoAlbumButtonBuilder(),
                CreateHisTrueFaceButtonBuilder(),
                CreateBackButtonBuilder()
            },
            Update = () =>
            {
                // Each update adds 0.04 to the alpha. Starting from 0.2, it takes 20 updates to
                // reach 1.0, and then the alpha stops changing.
                if (imageTexture.alpha < 1)
                {
                    imageTexture.alpha += 0.04f;
                }
            }
        };


        // The heart buttons and the scroll backdrop are appended after the initializer, so they
        // come after the six fixed buttons in the child list.
        builder.Children.AddRange(CreateHeartButtonBuilderList());
        builder.Children.Add(CreateScrollViewBackgroundBuilder());
        builder.AddSetting += gameObject =>
        {
            imageTexture = gameObject.GetComponent<UITexture>();
            imageTexture.alpha = 0.2f;
        };

        return builder;
    }

    /// <summary>
    /// The header image comes from the episode at LoveSummaryEpisodeIndex, not from the id passed
    /// to Create.
    /// </summary>
    private static VFGameObjectBuilder CreateHeaderBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Header,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].HeaderFileName,
            LocalPosition = new VFPosition(0, 301, 0)
        };
        return builder;
    }

    private static VFGameObjectBuilder CreateStoryGoSummaryButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryGoSummaryButton,
            Sprite = StoryMapAtlas.GoSummaryButton,
            LocalPosition = new VFPosition(-138, -194, 0),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                StoryMapLovePartSummaryBuildHelper.Create(0);
                // Opens the summary screen first, then closes this panel through the shared flag.
                IsDestroy = true;
            }
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    /// <summary>
    /// The purchase button and the album button share position (52, -194). Only one of them is
    /// placed there, based on PurchaseFlag.
    /// </summary>
    private static VFGameObjectBuilder CreateStoryPurchaseButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryPurchaseButton,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PayButtonFileName,
            OnClick = () =>
            {
                // Tapping the button hands the purchase of the episode to the summary helper.
                StoryMapLovePartSummaryBuildHelper.ExecStoryEpisodeExchange();
            }
        };

        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            // An episode that is already purchased moves the purchase button off screen, and the
            // album button takes its place.
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }
        else
        {
            builder.LocalPosition = new VFPosition(52, -194, 0);
        }
        builder.Children.Add(CreateStoryPurchaseButtonTextLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryPurchaseButtonTextLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = StoryMapLovePartChapterBuildHelper.Depth.PurchaseButtonText,
            Message = StringUtil.AddBoldTags(new VFMessage(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price.ToString())),
            FontSize = 23,
            Height = 30,
            Width = 100,
            FontColor = Color.white,
            LocalPosition = new VFPosition(40, -14, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent
        };

        return builder;
    }

    private static VFGameObjectBuilder CreateStoryGoAlbumButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryGoAlbumButton,
            Sprite = StoryMapAtlas.GoAlbumButton,
            OnClick = () =>
            {
                // Records which episode the album should show before the album screen is built.
                SessionManager.StoryMap.AlbumEpisodeId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
                StoryMapAlbumBuildHelper.Create();
            },
            SE = ResourceSE.SE_01
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // This is the opposite of the purchase button: the album button is shown only for episodes
        // that have been purchased.
        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            builder.LocalPosition = new VFPosition(52, -194, 0);
        }
        else
        {
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }

        return builder;
    }

    /// <summary>
    /// Lays out the chapter buttons. Ordinary chapters fill a grid of four columns, and chapters of
    /// type 17 or 18 get fixed end slots. The special chapters do not use up a grid cell.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateHeartButtonBuilderList()
    {
        var imageList = new List<IVFGameObjectBuilder>();
        int i = 0;
        float xPos = 0;
        float yPos = 166;
        for (int j = 0; j < StoryMapLoveChapterDtolist.Count; j++)
        {
            if (StoryMapLoveChapterDtolist[j].ChapterTypeId == 17 || StoryMapLoveChapterDtolist[j].ChapterTypeId == 18)
            {
                imageList.Add(CreateGoodHappyEndButtonBuilder(StoryMapLoveChapterDtolist[j]));
            }
            else
            {
                // The columns for i = 0 to 3 are at x = -172, -58, 56 and 170.
                xPos = i * 114f + -172f;
                imageList.Add(CreateHeartButtonBuilder(StoryMapLoveChapterDtolist[j], new VFPosition(xPos, yPos, 0)));
                i++;
                // After the fourth button in a row, the column goes back to 0 and the row drops 86
                // units: from y = 166 to 80, then to -6, and so on.
                if (i > 3)
                {
                    i = 0;
                    yPos -= 86;
                }
            }
        }

        return imageList;
    }

    private static VFGameObjectBuilder CreateHeartButtonBuilder(StoryMapLoveChapterDto dto, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ChapterHeartButton,
            Position = position,
            SE = ResourceSE.SE_01
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // The ChapterStatus values are 1, 2 and 3. Any other value leaves the button without a
        // texture.
        switch (dto.ChapterStatus)
        {
            case (int) ChapterStatus.Unreleased:
                builder.Texture = dto.UnreleasedIconFileName;
                break;
            case (int) ChapterStatus.Released:
                builder.Texture = dto.IconFileName;
                break;
            case (int) ChapterStatus.AlreadyRead:
                builder.Texture = dto.ClearIconFileName;
                break;
        }

        // Unreleased chapters show their locked icon but get no click handler.
        if (dto.ChapterStatus == (int) ChapterStatus.Released || dto.ChapterStatus == (int) ChapterStatus.AlreadyRead)
        {
            builder.OnClick = () =>
            {
                if (IsEpisodeBtnEnable)
                {
                    // The gate closes before the story starts, so repeated taps start nothing
                    // until Create runs again.
                    IsEpisodeBtnEnable = false;
                    StoryManager.SelectStoryStart(dto.OpeningStoryId);
                }
            };
        }

        return builder;
    }

    private static VFGameObjectBuilder CreateHisTrueFaceButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HisTrueFaceButton,
            Sprite = StoryMapAtlas.HisTrueFaceButton,
            LocalPosition = new VFPosition(192f, -193f, 0),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Opens the character detail popup with the current episode's detail image.
                StoryMapLovePartCharDetailBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeDetailButtonFileName);
            }
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };


        return builder;
    }

    private static VFGameObjectBuilder CreateBackButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.BackButton,
            Sprite = StoryMapAtlas.BackButton,
            LocalPosition = new VFPosition(200f, 300, 0),
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                // Goes back to the summary screen and closes this panel, just as the summary
                // button does.
                StoryMapLovePartSummaryBuildHelper.Create(0);
                IsDestroy = true;
            }
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        return builder;
    }

    /// <summary>
    /// Builds the button for a type 17 or 18 chapter. It uses the same icon and click rules as a
    /// heart button, but its position is chosen by chapter type.
    /// </summary>
    private static VFGameObjectBuilder CreateGoodHappyEndButtonBuilder(StoryMapLoveChapterDto dto)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.GoodHappyEndButton,
            SE = ResourceSE.SE_01
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        switch (dto.ChapterStatus)
        {
            case (int) ChapterStatus.Unreleased:
                builder.Texture = dto.UnreleasedIconFileName;
                break;
            case (int) ChapterStatus.Released:
                builder.Texture = dto.IconFileName;
                break;
            case (int) ChapterStatus.AlreadyRead:
                builder.Texture = dto.ClearIconFileName;
                break;
        }

        if (dto.ChapterStatus == (int) ChapterStatus.Released || dto.ChapterStatus == (int) ChapterStatus.AlreadyRead)
        {
            builder.OnClick = () =>
            {
                StoryManager.SelectStoryStart(dto.OpeningStoryId);
            };
        }

        // Type 17 goes in the left end slot and type 18 in the right one. Any other type leaves
        // Position unset.
        if (dto.ChapterTypeId == 17)
        {
            builder.Position = new VFPosition(-116, -124, 0);
        }
        else if (dto.ChapterTypeId == 18)
        {
            builder.Position = new VFPosition(120, -124, 0);
        }

        return builder;
    }

    /// <summary>
    /// The backdrop strip sits behind the episode scroll strip at the bottom of the screen.
    /// </summary>
    private static VFGameObjectBuilder CreateScrollViewBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = StoryMapLovePartChapterBuildHelper.Depth.ScrollViewBackground,
            Sprite = StoryMapAtlas.EpisodeScrollBackground,
            LocalPosition = new VFPosition(0, -264, 0)
        };

        return builder;
    }

    /// <summary>
    /// These names are used as child names and draw depths. Their order follows the declaration
    /// order.
    /// </summary>
    private enum Depth
    {
        Background,
        Header,
        StoryGoSummaryButton,
        StoryPurchaseButton,
        StoryGoAlbumButton,
        HisTrueFaceButton,
        BackButton,
        ChapterHeartButton,
        GoodHappyEndButton,
        ScrollViewBackground,
        PurchaseButtonText
    }

    /// <summary>
    /// Starts at 1, so Released is 2 and AlreadyRead is 3. These match the integer ChapterStatus on
    /// the data objects.
    /// </summary>
    private enum ChapterStatus
    {
        Unreleased = 1,
        Released,
        AlreadyRead
    }
}
