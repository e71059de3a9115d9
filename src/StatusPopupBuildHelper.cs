/*
 * Builds the status popup and switches its body between the doubt part and the love part. Create
 * clears flags, saves the event episode id, builds the mask panel holding the base panel and close
 * button, then runs a doubt-part DAO whose callback builds the update-parts panel under the base
 * panel's GameObject. All state is static: each panel's IsDestroy predicate polls the boolean
 * flags, and Type picks which part helper runs when the update-parts panel is assembled. An
 * inactive tab's click sets Type and IsUpdatePartsDestroy, and the panel's AfterDestroy rebuilds
 * it for the new Type. The close button sets IsPopupMaskPanelDestroy, which every panel here also
 * polls.
 */
using UnityEngine;
using LANNEZO.Core;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// StatusPopupBuildHelper
/// </summary>
public static class StatusPopupBuildHelper
{
    #region Depth

    /// <summary>
    /// Every builder in this file passes one of these as NameAndDepth; the values follow
    /// declaration order, so reordering members changes what each builder receives.
    /// </summary>
    private enum Depth
    {
        Mask,
        TabBackground,
        PopupBackground,
        TabLoveOff,
        TabDoubtOff,
        TabLoveOn,
        TabDoubtOn,
        MotedoScore,
        TotalMilume,
        Title,
        CloseButton,
    }

    #endregion

    #region enumStatusPopupType

    /// <summary>
    /// StatusPopupのタイプ（DoubtPart or LovePart）
    /// </summary>
    private enum StatusPopupType
    {
        DoubtPart,
        LovePart,
    }

    #endregion

    #region Property

    /// <summary>
    /// Copied into the title label's message when that builder is created, so it must be set before
    /// then.
    /// </summary>
    public static string Title { get; set; }

    /// <summary>
    /// Filled by the base panel's AddSetting hook; DaoCallBack and the love-part helper parent
    /// their panels to it, so it has to be set before they build.
    /// </summary>
    public static GameObject PopupBasePanelGameObject = null;

    /// <summary>
    /// Set by the close button; the mask, update-parts and tab panels and the love-part scroll view
    /// all report destroy while it is true.
    /// </summary>
    public static bool IsPopupMaskPanelDestroy = false;

    /// <summary>
    /// Set by an inactive tab's click; the update-parts AfterDestroy clears it before rebuilding,
    /// so the new panel does not report destroy at once.
    /// </summary>
    public static bool IsUpdatePartsDestroy = false;

    /// <summary>
    /// Like TotalMilume, read and formatted with StringUtil.FormatNumber only when its label
    /// builder is created.
    /// </summary>
    public static int MotedoScore { get; set; }

    public static int TotalMilume { get; set; }

    /// <summary>
    /// Saved on open and written back on close, both only when the story season is the event
    /// season.
    /// </summary>
    public static int ReservedEventEpisodeId = 0;

    private static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList = null;

    /// <summary>
    /// The enum's default is DoubtPart, and both teardown hooks set it back to DoubtPart, so a
    /// newly opened popup always starts on the doubt tab.
    /// </summary>
    private static StatusPopupType Type { get; set; }

    #endregion

    #region Create

    /// <summary>
    /// Flags are cleared first so stale values from an earlier popup don't make the new panels
    /// report destroy. The mask panel is built before the DAO runs because the DAO callback needs
    /// PopupBasePanelGameObject.
    /// </summary>
    public static void Create()
    {
        PopupBasePanelGameObject = null;

        IsPopupMaskPanelDestroy = false;
        IsUpdatePartsDestroy = false;

        // The close handler writes this value back, so any episode id changed while the popup is
        // open is replaced by the one saved here.
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            ReservedEventEpisodeId = SessionManager.Story.EpisodeId;
        }

        CreatePopupMaskPanelBuilder().Create();
        new StatusPopupDoubtPartDao(DaoCallBack).Execute();
    }

    /// <summary>
    /// Passes the fetched list to the doubt-part helper, then builds the update-parts panel. Type
    /// is still DoubtPart here, so the first body shown is the doubt part.
    /// </summary>
    private static void DaoCallBack(IList<StatusPopupDoubtPartStatusDto> dtoList)
    {
        StatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
    }

    /// <summary>
    /// PopupMaskパネル作成
    /// </summary>
    /// <returns></returns>
    private static IVFPanelBuilder CreatePopupMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask,
        };

        // The mask is added before the base panel, which carries the popup background and close
        // button.
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBasePanelBuilder());

        // Removes the whole popup once the close button sets the flag. Resetting Type afterwards
        // decides which tab the next Create opens on.
        builder.IsDestroy += delegate { return IsPopupMaskPanelDestroy; };
        builder.AfterDestroy += delegate
        {
            Type = StatusPopupType.DoubtPart;
        };

        return builder;
    }

    /// <summary>
    /// PopupBaseパネル作成
    /// </summary>
    private static IVFPanelBuilder CreatePopupBasePanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopup,
        };

        builder.Children.Add(CreatePopupBackgroundBuilder());
        builder.Children.Add(CreateCloseButton());
        // Keeps the created base GameObject so the panels built later can be parented under it.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            PopupBasePanelGameObject = gameObject;
        };
        builder.Animation = new PopupAnimation();

        return builder;
    }

    /// <summary>
    /// ポップアップ用背景
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            Position = new VFPosition(0f, -13.5f, 0f),
            Texture = StatusPopupTexture.BgPopUp,
            NameAndDepth = Depth.PopupBackground,
            HasBoxCollider = false,   // ポップアップ後ろのオブジェクトに影響を与えないように setBc(false); します。
        };
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        // Sliced so the mask sprite stretches to ScreenUtil.MaskWidth by MaskHeight without
        // distorting its borders.
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0f, 0f, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private static VFButtonBuilder CreateCloseButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5f, -370f, 0f),
            SE = ResourceSE.SE_02,
            OnClick = delegate
            {
                // The episode id is restored before the destroy flag is raised.
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    SessionManager.Story.EpisodeId = ReservedEventEpisodeId;
                }
                IsPopupMaskPanelDestroy = true;
            },
        };
    }

    /// <summary>
    /// StatusPopup一部書き換えパネル作成
    /// </summary>
    private static IVFPanelBuilder CreateUpdatePartsPanelBuilder()
    {
        // Rebuilt whole on every tab switch. The tab strip is a child, while the selected part's
        // helper is started as a side effect during assembly.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupUpdateParts
        };

        builder.Children.Add(CreateTabPanelBuilder());      

        // The love-part helper builds its scroll view as a separate panel under
        // PopupBasePanelGameObject with its own destroy flag. That is why the tab clicks also set
        // the helper flags.
        switch (Type)
        {
            case StatusPopupType.DoubtPart:
                StatusPopupDoubtPartBuildHelper.Create();
                break;
            case StatusPopupType.LovePart:
                StatusPopupLovePartBuildHelper.Create();
                break;
            default:
                break;
        }

        builder.IsDestroy += delegate { return IsPopupMaskPanelDestroy || IsUpdatePartsDestroy; };
        // Example: the love tab is clicked, so Type becomes LovePart and the flag becomes true;
        // the panel is destroyed; here the flag is cleared and the panel is rebuilt while Type is
        // still LovePart. Type is set to DoubtPart only after that rebuild, and every later tab
        // click sets Type again first.
        builder.AfterDestroy += delegate
        {
            if (IsUpdatePartsDestroy)
            {
                IsUpdatePartsDestroy = false;
                CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
            }
            IsPopupMaskPanelDestroy = false;
            Type = StatusPopupType.DoubtPart;
        };

        return builder;
    }

    /// <summary>
    /// モテ度ラベル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // MaxLine 1 with ShrinkContent scales a long formatted score down to fit the 148-wide box
        // instead of wrapping it. The Milume label repeats this at x +95, mirroring this one at x
        // -95.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.MotedoScore,
            Message = new VFMessage(StringUtil.FormatNumber(MotedoScore)),
            Position = new VFPosition(-95f, 93f, 0f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// Ｍｉｌｕｍｅ数ラベル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentTotalMilumeLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.TotalMilume,
            Message = new VFMessage(StringUtil.FormatNumber(TotalMilume)),
            Position = new VFPosition(95f, 93f, 0f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// タイトルラベル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentTitleLabelBuilder()
    {
        // Title is copied into the message at this point, so later changes don't reach a label
        // that has already been built.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Message = new VFMessage(Title),
            Position = new VFPosition(33f, 167f, 0f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.black,
            Width = 300,
            Height = 45,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    #region Tab Panel

    /// <summary>
    /// DoubtPartとLovePartの切り替えタブパネル作成
    /// </summary>
    private static IVFPanelBuilder CreateTabPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupTab,
            Position = new VFPosition(0f, 0f, 0f)
        };

        builder.Children.Add(CreateTabAreaBuilder());
        // Uses the same condition as the update-parts panel, so the tabs are removed with it on
        // close or on a tab switch.
        builder.IsDestroy += delegate { return IsPopupMaskPanelDestroy || IsUpdatePartsDestroy; };

        return builder;
    }

    /// <summary>
    /// タブの大背景パネル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabBackground,
            Position = new VFPosition(0f, 310f, 0f)
        };

        // The active tab sits 6 units higher and 39 units closer to the centre. The doubt tab is
        // at x -69 when active and -108 when inactive; the love tab is at 77 when active and 116
        // when inactive.
        switch (Type)
        {
            case StatusPopupType.DoubtPart:
                builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-69f, 329f, 0f)));
                builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(116f, 323f, 0f)));
                break;
            case StatusPopupType.LovePart:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-108f, 323f, 0f)));
                builder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(77f, 329f, 0f)));
                break;
            default: break;
        }

        return builder;
    }

    /// <summary>
    /// DougtPartタブのボタンパネル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            Position = position,
            SE = ResourceSE.SE_01,
            Hover = Color.white
        };

        // Only the inactive tab gets an OnClick, so clicking the tab already shown does nothing.
        if (isTabON)
        {
            builder.Texture = StatusPopupTexture.TabDoubtOn;
            builder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            builder.Texture = StatusPopupTexture.TabDoubtOff;
            builder.NameAndDepth = Depth.TabDoubtOff;
            // Type is set before the flag, because the rebuild started by the flag reads Type. The
            // love scroll view is flagged too, because it lives outside the panel being rebuilt.
            builder.OnClick = delegate
            {
                Type = StatusPopupType.DoubtPart;
                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                IsUpdatePartsDestroy = true;
            };
        }

        return builder;
    }

    /// <summary>
    /// LovePartタブのボタンパネル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            Position = position,
            SE = ResourceSE.SE_01,
            Hover = Color.white
        };

        if (isTabON)
        {
            builder.Texture = StatusPopupTexture.TabLoveOn;
            builder.NameAndDepth = Depth.TabLoveOn;
        }
        else
        {
            builder.Texture = StatusPopupTexture.TabLoveOff;
            builder.NameAndDepth = Depth.TabLoveOff;
            // Mirrors the doubt tab, and flags the doubt-part helper's scroll view.
            builder.OnClick = delegate
            {
                Type = StatusPopupType.LovePart;
                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                IsUpdatePartsDestroy = true;
            };
        }

        return builder;
    }

    #endregion

    #endregion
}
