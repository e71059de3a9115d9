/*
 * Builds and shows a popup explaining event appeal time: a tall explanation image inside a
 * vertical scroll view, a close button, and a charm in its own foreground panel. Create assembles
 * the builder tree under a CommonPopup panel and builds it at once. A per-call isExist flag,
 * cleared by the close button, drives the panel's IsDestroy check. The two constants size the
 * scroll view and place the image inside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EventAppealTimeExplainPopupBuildHelper
{
    #region Depth

    /// <summary>
    /// Viewport height of the scroll view; together with ImageHeight it fixes the image offset in
    /// CreateBodyImage.
    /// </summary>
    private const int ScrollViewHeight = 535;
    /// <summary>
    /// Used as both the top and the bottom scroll margin.
    /// </summary>
    private const int ImageHeight = 1260;

    enum Depth
    {
        Mask,
        Background,
        Body,
        Charm,
        CloseButton,
    }

    #endregion

    #region Event

    private static Action<GameObject> _createCallback;

    #endregion

    #region Override

    /// <summary>
    /// Create this instance.
    /// </summary>
    public static void Create()
    {
        CreatePanel().Create();
    }

    #endregion

    #region Create Object

    private static IVFGameObjectBuilder CreatePanel()
    {
        // Each Create call captures a fresh isExist, so closing one instance leaves another open
        // instance's IsDestroy false.
        var isExist = true;

        Action pDestroyAction = () => { isExist = false; };

        var pPanelBuilder = new VFPanelBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = PanelDepth.CommonPopup;
            pBuilder.Children.Add(CreateMask());
            pBuilder.Children.Add(CreateBackground(pDestroyAction));
            pBuilder.IsDestroy += () => !isExist;
        });

        return pPanelBuilder;
    }

    private static IVFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Mask;
            pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
            pBuilder.Height = VFSettingManager.Config.BaseHeight + 100;
            pBuilder.Width = VFSettingManager.Config.BaseWidth + 100;
        });
    }

    private static IVFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Background;
            pBuilder.Sprite = PopUpAtlas.BgCommonPopupBaseSlim;
            pBuilder.LocalPosition = new VFPosition(0, 11, 0);
            pBuilder.Animation = new PopupAnimation();
            // Children.Add relies on the builder already providing a Children list; the scroll
            // view is added first, then the close button, then the charm panel.
            pBuilder.Children.Add(CreateScrollViewBuilder());
            pBuilder.Children.Add(CreateCloseButton(close));
            pBuilder.Children.Add(CreateCharmPanelBuilder());
        });
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        return new VFScrollViewBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = PanelDepth.PopupControl;
            pBuilder.Width = 328;
            pBuilder.LocalPosition = new VFPosition(5, 1, 0);
            pBuilder.Height = ScrollViewHeight;
            pBuilder.MarginTop = ImageHeight;
            pBuilder.MarginBottom = ImageHeight;
            // None turns off NGUI's drag momentum and spring-back, so the content stops where the
            // drag ends.
            pBuilder.DragEffect = UIScrollView.DragEffect.None;
            pBuilder.Children.Add(CreateBodyImage());
        });
    }

    private static IVFGameObjectBuilder CreateBodyImage()
    {
        return new VFGameObjectBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Body;
            pBuilder.Texture = new DlTexture("bg_event_appealtime_whats_event_appeal.png");
            // -362.5 equals ImageHeight/2 minus ScrollViewHeight/2 (630 - 267.5), so if both are
            // centre-pivoted, a 1260-tall image has its top at 267.5, the top edge of the 535-tall
            // view; changing either constant means updating this value.
            pBuilder.LocalPosition = new VFPosition(0, -362.5f,0);
        });
    }

    private static IVFGameObjectBuilder CreateCharmPanelBuilder()
    {
        // The charm sits in its own panel at PopupForeground depth, separate from the scroll
        // view's PopupControl panel.
        return new VFPanelBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = PanelDepth.PopupForeground;
            pBuilder.Children = new List<IVFGameObjectBuilder>
            {
                CreateCharmBuilder()
            };
        });
    }

    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        return new VFGameObjectBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Charm;
            pBuilder.Sprite = PopUpAtlas.ObjectPopupCharmBishopRight;
            pBuilder.LocalPosition = new VFPosition(143, 245, 0);
            pBuilder.Animation = new CharmRightAnimation();
            // This is the only builder in this file that turns off the box collider.
            pBuilder.HasBoxCollider = false;
            pBuilder.AddSetting += gameObject =>
            {
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            };
        });
    }

    private static IVFGameObjectBuilder CreateCloseButton(Action action)
    {
        return new VFButtonBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.CloseButton;
            pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
            pBuilder.LocalPosition = new VFPosition(5, -312, 0);
            pBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
            pBuilder.SE = ResourceSE.SE_02;
            pBuilder.OnClick += action;
        });
    }

    #endregion
}
