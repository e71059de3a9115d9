/*
 * Builds the challenge popup frame as two panels. The base panel, at depth 72, holds the
 * background, the scroll-area frame and the close button; a full-screen mask panel at 71 sits
 * behind it. The base object is stored in BaseGameObject, and ChallengeListBuildHelper builds its
 * list into it. Create builds only when no base is recorded, so repeated calls do not stack
 * popups. DestroyBasePopup and the close button both raise IsDestroy, which both panels read.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using Object = System.Object;

/// <summary>
/// ChallengePopupBaseBuildを一括で行う
/// </summary>
public static class ChallengePopupBaseBuildHelper
{
    /// <summary>
    /// Set by the base panel's setup callback; null means no base is recorded, and DestroyBasePopup
    /// clears it.
    /// </summary>
    public static GameObject BaseGameObject;
    public static bool IsDestroy = false;
    
    /// <summary>
    /// Clears the flag first so new panels are not removed by a flag left over from an earlier
    /// close.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;
        if (BaseGameObject == null)
        {
            CreateBasePanelBuilder().Create();
            CreateMaskPanelBuilder().Create();
        }
    }

    public static void DestroyBasePopup()
    {
        BaseGameObject = null;
        IsDestroy = true;
    }
    
    /// <summary>
    /// Base panel with a pop-up animation; its children are the background, close button and scroll
    /// base.
    /// </summary>
    private static IVFPanelBuilder CreateBasePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        
        builder.Name = "ChallengePopupBase";
        builder.Depth = 72;
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateCloseButton());
        builder.Children.Add(CreateScrollBaseBuilder());

        builder.IsDestroy += () => IsDestroy;

        builder.AddSetting += (GameObject gameObject) => BaseGameObject = gameObject;

        builder.Animation = new PopupAnimation();

        return builder;
    }

    private static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();

        builder.Name = "ChallengePopupMask";
        // One below the base panel, so the mask stays behind the popup.
        builder.Depth = 71;
        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChallengeDepth.Background,
            Texture = ChallengeTexture.Background,
            LocalPosition = new VFPosition(0, 26, 0),
            HasBoxCollider = false
        };
    }

    private static IVFGameObjectBuilder CreateCloseButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ChallengeDepth.CloseButton;
        builder.Position = new VFPosition(0, -378, 0);
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.SE = ResourceSE.SE_02;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 54;
        builder.Width = 120;
        
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Closing only raises IsDestroy, the flag both panels read.
        builder.OnClick += () => IsDestroy = true;

        return builder;
    }

    /// <summary>
    /// Mask sized to the screen through ScreenUtil.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChallengeDepth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    /// <summary>
    /// 396×514 frame behind the 380×500 list view, 16 pixels wider and 14 pixels taller.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBaseBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChallengeDepth.ScrollBase,
            Sprite = ChallengeAtlas.ScrollBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 396,
            Height = 514,
            Position = new VFPosition(-1, 9, 0)
        };
    }
}
