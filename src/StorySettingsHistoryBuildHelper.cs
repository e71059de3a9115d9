/*
 * Shows a paged popup of past story lines from a JSON array and lets the player restart the story
 * from the shown line. Create resets all static state, fills it from the array, and builds the
 * panel. The pager buttons move an index through the array, then raise flags that make the text
 * and page-number labels report themselves as destroyed. Those labels then rebuild themselves from
 * the updated static values under the background object. Closing or restarting raises IsDestroy on
 * the panel, and its AfterDestroy clears the state again.
 */
using System;
using UnityEngine;
using ScriptEngine;
using LANNEZO.Core;


public class StorySettingsHistoryBuildHelper
{
    /// <summary>
    /// Shared by every builder and lambda below. Only one history popup's state can exist at a
    /// time, and InitAndRelease is the single reset point.
    /// </summary>
    static VFJsonArray HistoryInfoArray = null;
    static int CurrentHistoryInfoNumber = 0;
    static int TotalPage = 0;
    static int CurrentPage = 0;
    static int CurrentSheetNumber = 0;
    static  string CurrentLabel = null;
    static string CurrentSpeaker = null;
    static  string CurrentBody = null;
    static string CurrentText = null;
    static GameObject ParentOfCurrentText = null;
    static GameObject ParentOfCurrentPage = null;

    enum PagerStatus
    {
        None,
        BothDisplayed,
        RightDisplayed,
        LeftDisplayed
    }
    static  PagerStatus Status { get; set; }
    static bool IsCurrentTextDestroy { get; set; }
    static bool IsCurrentPageDestroy { get; set; }
    static bool IsDestroy { get; set; }
    enum  Depth
    {
        Mask,
        Background,
        HistoryLabel,
        CurrentPageLabel,
        SlashLabel,
        TotalPageLabel,
        BackButton,
        NextButton,
        PlayFromHereButton,
        Charm,
        CloseButton
    }
    enum JsonKey
    {
        sheet,
        label,
        speaker,
        text
    }

    /// <summary>
    /// Null or empty input shows a connection-error alert whose button moves to the Start scene,
    /// and no panel is built.
    /// </summary>
    public static void Create(VFJsonArray jsonArray)
    {
        InitAndRelease();
        if(jsonArray!=null && jsonArray.Count!=0)
        {
            HistoryInfoArray = jsonArray;
            // Entry 0 is shown as the last page. With 3 entries, TotalPage = 3, CurrentPage = 3
            // and the index is 0. Each back click raises the index and lowers the page, so page
            // plus index always equals the entry count.
            TotalPage = HistoryInfoArray.Count;
            CurrentPage = HistoryInfoArray.Count;
            CurrentHistoryInfoNumber = 0;
            UpdateHistory();
            CreateStorySettingsHistoryPanel().Create();
        }
        else
        {
            PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => { Scene.Start.Move(); });
        }
    }
    /// <summary>
    /// Runs before filling and again after the panel is destroyed, so values from an earlier popup
    /// never leak into the next one.
    /// </summary>
    static void InitAndRelease()
    {
        Status = PagerStatus.None;
        IsCurrentTextDestroy = false;
        IsCurrentPageDestroy = false;
        IsDestroy = false;

        HistoryInfoArray = null;
        CurrentHistoryInfoNumber = 0;
        TotalPage = 0;
        CurrentPage = 0;
        CurrentSheetNumber = 0;
        CurrentLabel = null;
        CurrentSpeaker = null;
        CurrentBody = null;
        CurrentText = null;
        ParentOfCurrentText = null;
        ParentOfCurrentPage = null;
    }
    static IVFPanelBuilder CreateStorySettingsHistoryPanel()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.StorySettingsItem;
      
        panelBuilder.Children.Add(CreateStorySettingsHistoryMaskBuilder());
        // The panel reports destruction once either the close button or the play-from-here button
        // sets IsDestroy.
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () => InitAndRelease();
        return panelBuilder;
    }
    static IVFGameObjectBuilder CreateStorySettingsHistoryMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = (int)ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom,
            Width = (int)ScreenUtil.MaskWidth,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Children = { CreateStorySettingsHistoryBackgroundBuilder() }
        };
    }
    static IVFGameObjectBuilder CreateStorySettingsHistoryBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = StorySettingsAtlas.HistoryBackground;
        builder.Position = new VFPosition(-0.5f, 30.5f, 0);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateCharmBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        builder.Children.Add(CreateHistoryLabelBuilder());
        builder.Children.Add(CreateCurrentPageLabelBuilder());
        builder.Children.Add(CreateSlashLabelBuilder());
        builder.Children.Add(CreateTotalPageCountLabelBuilder());
        builder.Children.Add(CreateHistoryBackButtonBuilder());
        builder.Children.Add(CreateHistoryNextButtonBuilder());
        builder.Children.Add(CreatePlayFromHereButtonBuilder());
        // Both label parents point at the background so that rebuilt text and page labels attach
        // to it again.
        builder.AddSetting += (gameObject) =>
        {
            ParentOfCurrentText = gameObject;
            ParentOfCurrentPage = gameObject;
        };
        return builder;
    }
    static IVFGameObjectBuilder CreateHistoryLabelBuilder()
    {
        // Cleared at build time so that a freshly rebuilt label does not report itself destroyed
        // straight away.
        IsCurrentTextDestroy = false;
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.HistoryLabel;
        builder.Height = 220;
        builder.Width = 250;
        // The text is read once, when the builder is made. Showing a new entry therefore needs the
        // destroy-and-rebuild cycle driven by IsCurrentTextDestroy.
        builder.Message = new VFMessage(CurrentText);
        builder.Position = new VFPosition(0, 130f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.AddSetting += (gameObject) =>
        {
            var label = gameObject.GetComponent<UILabel>();
            label.pivot = UIWidget.Pivot.Top;
        };
        builder.IsDestroy += () => IsCurrentTextDestroy;
        // After destruction, the flag is reset and a new label is built from the current
        // CurrentText under ParentOfCurrentText. This repeats on every page change.
        builder.AfterDestroy += () =>
        {
            IsCurrentTextDestroy = false;
        CreateHistoryLabelBuilder().Create(ParentOfCurrentText);
    };
        return builder;
    }
    static IVFGameObjectBuilder CreateCurrentPageLabelBuilder()
    {
        IsCurrentPageDestroy = false;
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CurrentPageLabel;
        // The page number is fixed when the label is built, so it uses the same
        // destroy-and-rebuild cycle through IsCurrentPageDestroy.
        builder.Message = new VFMessage(CurrentPage.ToString());
        builder.Position = new VFPosition(-20, -88f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.IsDestroy += () => IsCurrentPageDestroy;
        builder.AfterDestroy += () =>
        {
            IsCurrentPageDestroy = false;
            CreateCurrentPageLabelBuilder().Create(ParentOfCurrentPage);
        };
        return builder;
    }
    static IVFGameObjectBuilder CreateSlashLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.SlashLabel;
        builder.Message = new VFMessage("/");
        builder.Position = new VFPosition(0, -88f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        return builder;
    }
    static IVFGameObjectBuilder CreateTotalPageCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TotalPageLabel;
        // TotalPage never changes while the popup is open, so this label has no rebuild hook.
        builder.Message = new VFMessage(TotalPage.ToString());
        builder.Position = new VFPosition(20, -88f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        return builder;
    }
    static IVFGameObjectBuilder CreateHistoryBackButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.BackButton;
        builder.Sprite = StorySettingsAtlas.LeftArrowButton;
        builder.Position = new VFPosition(-54, -89f, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Back moves to an older entry, with a higher index and a lower page. For example,
            // with 3 entries and page 3 showing index 0, one click shows index 1 as page 2.
            // UpdateHistory must run before the flags are raised so the rebuilt labels read the
            // new values.
            CurrentHistoryInfoNumber++;
            CurrentPage--;
            UpdateHistory();
            IsCurrentTextDestroy = true;
            IsCurrentPageDestroy = true;
        };
        // The button is moved offscreen instead of destroyed whenever the pager status excludes
        // the left arrow, for example on page 1.
        builder.UpdatePosition += () =>
        {
            if (Status == PagerStatus.LeftDisplayed || Status == PagerStatus.BothDisplayed)
            {
                return new VFPosition(-54, -89f, 0);
            }
            else
            {
                return ScreenUtil.OffscreenPosition;
            }
        };
        return builder;
    }
    static IVFGameObjectBuilder CreateHistoryNextButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.NextButton;
        builder.Sprite = StorySettingsAtlas.RightArrowButton;
        builder.Position = new VFPosition(53, -89f, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Next is the reverse of back: the index falls and the page rises. It is only placed
            // onscreen when the status allows a right arrow.
            CurrentHistoryInfoNumber--;
            CurrentPage++;
            UpdateHistory();
            IsCurrentTextDestroy = true;
            IsCurrentPageDestroy = true;
        };
        builder.UpdatePosition += () =>
        {
            if (Status == PagerStatus.RightDisplayed || Status == PagerStatus.BothDisplayed)
            {
                return new VFPosition(53, -89f, 0);
            }
            else
            {
                return ScreenUtil.OffscreenPosition;
            }
        };
        return builder;
    }
    static IVFGameObjectBuilder CreatePlayFromHereButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PlayFromHereButton;
        builder.Sprite = StorySettingsAtlas.HistoryRestartButton;
        builder.Position = new VFPosition(-1, -158f, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // With no PlayFromOthers delegate set, the click only closes the popup. Otherwise the
            // story restarts at the current entry's sheet and label in the session's scenario
            // script.
            if (StoryManager.StoryDelegateDto.PlayFromOthers != null)
            {
                var storyScenarioScriptFileName = SessionManager.Story.StoryScenarioScriptFileName;
                StoryManager.StoryDelegateDto.PlayFromOthers(storyScenarioScriptFileName, CurrentSheetNumber, CurrentLabel);
            }
            IsDestroy = true;
        };
        return builder;
    }
    static IVFGameObjectBuilder CreateCharmBuilder()
    {
        return new VFGameObjectBuilder((gameObject) =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
            Position = new VFPosition(147.5f, 238f, 0f),
            Animation = new CharmRightAnimation()
        };
    }
    static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5.5f, -252f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += () =>
        {
            // Closing only raises the panel flag, and the panel's AfterDestroy performs the state
            // reset.
            IsDestroy = true;
        };
        return builder;
    }
    static void UpdateHistory()
    {
        // A missing key falls back to sheet 0 or an empty string, so an entry without a speaker
        // still yields a leading line break before the body.
        if (HistoryInfoArray.Count > 0)
        {
            var historyInfo = HistoryInfoArray.GetJsonDic(CurrentHistoryInfoNumber);
            CurrentSheetNumber = historyInfo.GetInt(JsonKey.sheet, 0);
            CurrentLabel = historyInfo.GetString(JsonKey.label, string.Empty);
            CurrentSpeaker = historyInfo.GetString(JsonKey.speaker, string.Empty);
            CurrentBody = historyInfo.GetString(JsonKey.text, string.Empty);
            CurrentText = CurrentSpeaker + "\n" + CurrentBody;
        }
        else
        {
            CurrentText = null;
        }
        // One page shows no arrows. Otherwise page 1 shows only the right arrow, the last page
        // only the left arrow, and pages between show both. With 3 entries, pages 3, 2 and 1 give
        // LeftDisplayed, BothDisplayed and RightDisplayed.
        if (TotalPage > 1)
        {
            if (CurrentPage == 1)
            {
                Status = PagerStatus.RightDisplayed;
            }
            else if (CurrentPage == TotalPage)
            {
                Status = PagerStatus.LeftDisplayed;
            }
            else
            {
                Status = PagerStatus.BothDisplayed;
            }
        }
        else
        {
            Status = PagerStatus.None;
        }
    }
}
