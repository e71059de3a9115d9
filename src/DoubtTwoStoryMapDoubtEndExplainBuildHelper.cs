/*
 * Shows an explanation popup: a mask larger than the screen, and a textured, animated background
 * that carries its own close button. Pressing close clears a captured flag that the panel's
 * IsDestroy check reads, so the panel is then destroyed. No callback or rebuild follows.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoStoryMapDoubtEndExplainBuildHelper
{
    enum Depth
    {
        Mask,
        Background,
        CloseButton,
    }

    public static void Create()
    {
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        // Shared between close and the IsDestroy lambda through capture.
        bool isExist = true;
        Action close = () => {isExist = false;};
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close));
        builder.IsDestroy += () => { return !isExist; };

        return builder;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    private static VFGameObjectBuilder CreateBackground(Action close)
    {
        // Here the popup animation is set on the background, not on the panel, so it applies to
        // the background and its close button.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = DoubtTwoStoryMapDoubtPartTexture.ExplainEnd,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
		    Children =
            {
                CreateCloseButton(close),
            },
        };
    }

    private static VFButtonBuilder CreateCloseButton(Action action)
    {
        // As a child of the background, its position is relative to the background.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5, -352, 0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action,
        };
    }    
}
