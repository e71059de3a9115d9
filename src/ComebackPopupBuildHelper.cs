/*
 * Builds the comeback popup: a full-screen mask and a downloaded background image that carries an
 * OK button and a popup animation. Create stores the background file name and the close callback
 * in static fields and clears the destroy flag before building, because the builder lambdas read
 * those fields. Pressing OK calls the callback when one was given, then sets IsPopupDestroy, which
 * the panel's IsDestroy reports; AfterDestroy clears it again.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class ComebackPopupBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        OKButton
    }

    /// <summary>
    /// These are static, so only one popup's values are held at a time; a later Create overwrites
    /// them.
    /// </summary>
    private static string BgImageFileName;
    private static Action AfterClosePopup;
    private static bool IsPopupDestroy { get; set; }

    public static void Create(string bgImageFileName, Action afterClosePopup)
    {
        IsPopupDestroy = false;
        BgImageFileName = bgImageFileName;
        AfterClosePopup = afterClosePopup;

        CreateBase().Create();
    }

    static IVFGameObjectBuilder CreateBase()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ComebackPopup,
            Children =
            {
                CreateMask(),
                CreateBackground()
            },
            IsDestroy = () => IsPopupDestroy,
            AfterDestroy = () => IsPopupDestroy = false
        };
        return builder;
    }

    static IVFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth
        };
    }

    static VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0, 16, 0),
            Texture = new DlTexture(BgImageFileName),
            Children =
            {
                CreateOKButton()
            },
            Animation = new PopupAnimation()
        };
    }

    static VFButtonBuilder CreateOKButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = PopUpAtlas.ButtonPopupOK,
            LocalPosition = new VFPosition(0, -300, 0),
            SE = ResourceSE.SE_01,
            Width = 130,
            Height = 52,
            OnClick = () =>
              {
                  if (AfterClosePopup != null)
                  {
                      // The callback runs before the destroy flag is set; a null callback just
                      // skips to closing.
                      AfterClosePopup();
                  }
                  IsPopupDestroy = true;
              }
        };
    }
}
