/*
 * Builds and shows a popup explaining vote ranking. The panel holds a mask and a popup background,
 * and the background holds a scrolling explanation image, a close button and an animated charm.
 * Create builds the whole tree at once. The close button's action clears the captured isExist
 * flag, and the panel's IsDestroy then reports true, which is the only way this popup is removed.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class WhatsVoteRankingBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        Body,
        Charm,
        CloseButton
    }

    //--------画像の大きさ(設定値)---------
    private const int ScrollViewHeight = 535;
    /// <summary>
    /// ImageHeight is also used as the scroll view's top and bottom margins. Both margins are
    /// larger than the 535-unit view height.
    /// </summary>
    private const int ImageHeight = 832;
    //------------------------------------

    public static void Create()
    {
        CreatePanel().Create(null);
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        var isExist = true;
        // close is captured together with isExist and passed down to the close button. Clicking it
        // makes IsDestroy return true.
        Action close = () => { isExist = false; };
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreateBackground(close)
            },
            IsDestroy = () => { return !isExist; },
        };

        return panel;
    }

    private static IVFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    private static IVFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = VoteRankingTexture.PopupBase,
            LocalPosition = new VFPosition(0f, 11f, 0f), // SmallPopup中心がbaseと0,11
            Animation = new PopupAnimation(),
            Children = { 
                CreateScrollViewBuilder(),
                CreateCloseButton(close),
                CreateCharmBuilder()
            }
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        // The scroll view takes its depth from PanelDepth.PopupControl rather than the local Depth
        // enum, because it acts as its own control layer inside the popup.
        return new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.PopupControl,
            Width = 328, // 348 - 30(バーの幅)
            LocalPosition = new VFPosition(5.0f, 1.0f, 0.0f), // scrollBarとの兼ね合いで中央でないと移動しない
            Height = ScrollViewHeight,
            MarginTop = ImageHeight, // スクロールバーが上下どちらにも出ないように
            MarginBottom = ImageHeight,
            DragEffect = UIScrollView.DragEffect.None,
            Children = 
            {
                CreateBodyImage()
            }
        };
    }

    // 注: VFScrollTableBuilderと違ってこのクラスを使う場合Yに0指定をすると
    //     画像が上部にスクロール出来る側にはみ出すのでシーンごとに調整要
    private static IVFGameObjectBuilder CreateBodyImage()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Body,
            Texture = VoteRankingTexture.WhatsVoteRankingPopup,
            LocalPosition = new VFPosition(0f, -148.5f, 0f)
        };
    }

    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            // As in the other charm builder, the pivot is moved to Top after creation, so the
            // position (143, 245) refers to the charm's top-center point.
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Texture = VoteRankingTexture.Charm,
            LocalPosition = new VFPosition(143f, 245f, 0f),
            Animation = new CharmRightAnimation()
        };
    }

    private static IVFGameObjectBuilder CreateCloseButton(Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5f, -312f, 0f),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
    }
}
