/*
 * Builds and shows a popup panel with a full-screen mask, an animated background, an optional
 * downloaded image and a close button, and removes the panel once that button is pressed. Create
 * stores the image name in static state before building the tree, because CreatePopupImage reads
 * it while CreateBase assembles the children. The panel's IsDestroy check and the close button's
 * click handler share the static IsPopupDestroy flag: the click sets it to true and the check
 * returns it.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class DoubtStoryLineBuildHelper
{
    enum Depth 
    {
        Mask,
        Base,
        PopupImage,
        CloseButton
    }

    /// <summary>
    /// Shared by every popup built here. Create resets it to false, so a new popup does not start
    /// with an old close request.
    /// </summary>
    private static bool IsPopupDestroy = false;

    private static string ImageFileName = null;

    public DoubtStoryLineBuildHelper()
    {
    }

    public static void Create(string imageFileName)
    {
        IsPopupDestroy = false;
        ImageFileName = imageFileName;
        CreateBase().Create();
    }

    private static IVFGameObjectBuilder CreateBase()
    {
        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreatePopupBase());
        builder.IsDestroy += () => {
            return IsPopupDestroy;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }
     
    private static IVFGameObjectBuilder CreatePopupBase()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Base,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 10, 0),
            Animation = new PopupAnimation() ,
            Children = {
                CreatePopupImage(),
                CreateCloseButton(),
            }
        };
    }

    private static IVFGameObjectBuilder CreatePopupImage()
    {
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupImage,
        };

        // A null or empty name leaves the slot without a texture, but it still gets the 400 by 616
        // size below.
        if (!string.IsNullOrEmpty(ImageFileName))
        {
            builder.Texture = new DlTexture(ImageFileName);
        }
        builder.Width = 400;
        builder.Height = 616;

        return builder;
    }

    private static VFButtonBuilder CreateCloseButton()
    {
        var builder =  new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            SE = ResourceSE.SE_02,
            Position = new VFPosition(5,-350,0),
            Height = 54,
            Width = 120,
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Only raises the flag; the panel's IsDestroy predicate is what reports it.
        builder.OnClick += () =>  {
            IsPopupDestroy = true;
        };

        return builder;
    }
}
