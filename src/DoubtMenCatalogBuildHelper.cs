/*
 * Shows a large popup with a catalog image downloaded from the image server for the episode before
 * the current one, plus a close button. Create resets the static IsDestroy flag and builds a panel
 * whose IsDestroy callback reads that flag. The close button sets the flag and restores the footer
 * buttons, and AfterDestroy clears the flag again. Because the flag is static, every panel built
 * here reads and writes the same value.
 */
#region Using Directives

using System;

using UnityEngine;

using LANNEZO.Core;

#endregion

public class DoubtMenCatalogBuildHelper
{
    #region Constants

    /// <summary>
    /// カタログファイル名.
    /// </summary>
    public static readonly string CatalogFileName = "/bg_whoisdoubt_{0}.png";

    #endregion

    #region Enumerations

    private enum Depth
    {
        Mask,
        Base,
        Catalog,
        CloseButton,
    }

    #endregion

    #region Properties

    /// <summary>
    /// Static flag shared by Create, the close button, and the panel's IsDestroy and AfterDestroy
    /// callbacks.
    /// </summary>
    private static bool IsDestroy { get; set; } 

    #endregion

    #region Methods

    public static void Create()
    {
        // Cleared before building so a new panel starts open, even if an earlier close left the
        // flag set to true.
        IsDestroy = false;
        CreateDoubtMenCatalogPanel().Create();
    }

    static IVFPanelBuilder CreateDoubtMenCatalogPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.DoubtMenCatalog;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBaseBuilder());
        builder.IsDestroy += () => IsDestroy;
        // Resetting after destruction leaves the flag false for the next Create.
        builder.AfterDestroy += () => IsDestroy = false;

        return builder;
    }

    static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // A sliced sprite sized from ScreenUtil and centred, so it stretches to cover the screen
        // behind the popup.
        var builder = new VFGameObjectBuilder {
                                                  NameAndDepth = Depth.Mask,
                                                  Sprite = PopUpAtlas.CommonMaskBackground,
                                                  SpriteType = UIBasicSprite.Type.Sliced,
                                                  Height = ScreenUtil.MaskHeight,
                                                  Width = ScreenUtil.MaskWidth,
                                                  LocalPosition = new VFPosition(VFPositionType.Center),
                                              };

        return builder;
    }

    static IVFGameObjectBuilder CreateBaseBuilder()
    {
        // The large popup background uses the default position and animates in. It holds the
        // catalog image and the close button as children.
        var builder = new VFGameObjectBuilder {
                                                  NameAndDepth = Depth.Base,
                                                  Sprite = PopUpAtlas.BgPopupLarge,
                                                  Position = new VFPosition(),
                                                  Animation = new PopupAnimation(),
                                                  Children = {
                                                                 CreateCatalogBuilder(),
                                                                 CreateCloseButtonBuilder(),
                                                             }
                                              };

        return builder;
    }

    static IVFGameObjectBuilder CreateCatalogBuilder()
    {
        // The catalog starts with the transparent placeholder texture. The downloaded image is
        // drawn into the same UITexture later.
        VFGameObjectBuilder builder = new VFGameObjectBuilder {
                                                                  NameAndDepth = Depth.Catalog,
                                                                  Texture = new VFTexture("TransparencyBG.png"),
                                                              };
        builder.AddSetting += (UnityEngine.GameObject gameObject) => 
                              {
                                  // The index passed in is EpisodeId minus one. For example,
                                  // EpisodeId 3 yields "/bg_whoisdoubt_2.png".
                                  string image = string.Format(CatalogFileName, SessionManager.Story.EpisodeId - 1);
                                  string formattedImage = string.Format(image);
                                  // The path is prefixed with SrcServer.Image, so the URL is the
                                  // server root followed by the file path.
                                  string imageUrl = string.Format("{0}" + formattedImage, SrcServer.Image);
                                  
                                  UITexture catalogTexture = gameObject.GetComponent<UITexture>();
                                     // The coroutine runs on the scene controller because this
                                     // static helper has no MonoBehaviour of its own. The URL and
                                     // the target texture component are handed to
                                     // ImageUtil.DrawWWWImageWithSize.
                                     VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(
                                                                                                                  imageUrl,
                                                                                                                  catalogTexture));
                              };
        builder.Position = new VFPosition();

        return builder;
    }

    static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder {
                                                          NameAndDepth = Depth.CloseButton,
                                                          Sprite = PopUpAtlas.ButtonPopupClose,
                                                          Position = new VFPosition(5, -352, 0),
                                                          SE = ResourceSE.SE_02,
                                                      };

        // Setting the shared flag lets the panel's IsDestroy report true, and then the footer
        // buttons are reverted.
        builder.OnClick += () => {
            IsDestroy = true;
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    #endregion
}
