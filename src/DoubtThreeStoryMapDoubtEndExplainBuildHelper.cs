/*
 * Shows a static explanation popup. A full-screen mask sits behind an explanation texture, and
 * that texture carries a close button as its child. Clicking the button sets a captured flag that
 * makes the panel's IsDestroy condition true. This popup has no callback, refresh or rebuild, and
 * its PopupAnimation is set on the background instead of the panel.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtThreeStoryMapDoubtEndExplainBuildHelper
{
    public static void Create()
    {
        CreatePanel().Create();
    }

    static IVFGameObjectBuilder CreatePanel()
    {
        // Read by IsDestroy; the panel persists until the close action clears this.
        bool isExist = true;
        Action close = () => { isExist = false; };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close));
        builder.IsDestroy += () => !isExist;

        return builder;
    }

    static VFGameObjectBuilder CreateMask()
    {
        // Sized to the configured base screen plus 100 units on each axis.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100,
        };
    }

    static VFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = DoubtThreeStoryMapDoubtPartTexture.ExplainEnd,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCloseButton(close)
            }
        };
    }

    static VFButtonBuilder CreateCloseButton(Action action)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5, -352, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += action;
        return builder;
    }

    /// <summary>
    /// Declaration order gives the values used through NameAndDepth for layering.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        CloseButton,
    }
}
