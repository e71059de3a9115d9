/*
 * Builds and opens the confirmation popup used for the back key: a full-screen mask plus an
 * animated background that holds a charm sprite, a message label, an OK button and an NG button.
 * Create assembles a panel builder through the helper methods below and calls Create on it once.
 * The OK button quits the application. The NG button runs a shared close action that first sets a
 * local flag and then calls the caller's closeEvent. The panel's IsDestroy callback reads that
 * same flag, so it starts reporting true from the NG click onward.
 */
#region Using Directives

using System;

using UnityEngine;

using LANNEZO.Core;

#endregion

public static class BackKeyPopupBuildHelper
{
    #region Enumerations

    /// <summary>
    /// The declaration order sets the numeric values passed as NameAndDepth: Mask is 0, Background
    /// 1, Charm 2, Label 3, OKButton 4 and NGButton 5.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        Label,
        OKButton,
        NGButton,
    }

    #endregion

    #region Delegates

    #endregion

    #region Variables

    #endregion

    #region Methods

    public static void Create(Action closeEvent)
    {
        // Every call builds a fresh panel with its own flag, so two popups opened one after the
        // other do not share close state.
        CreatePanel(closeEvent).Create();
    }

    static IVFGameObjectBuilder CreatePanel(Action closeEvent)
    {
        // Captured by both lambdas below, so the NG click and the panel's IsDestroy check read and
        // write the same variable.
        bool isDestroy = false;
        Action close = ()=>
                       {
                           isDestroy = true;
                       };
        // Delegate combination keeps subscription order, so the flag is set before closeEvent
        // runs. If closeEvent is null, close is left holding only the flag-setting lambda.
        close += closeEvent; 
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.BackKeyPopup;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBackgroundBuilder(close));
        // IsDestroy holds only this handler, so the panel reports true only after close has run.
        builder.IsDestroy += () =>
                             {
                                 return isDestroy;
                             };

        return builder;
    }

    static VFGameObjectBuilder CreateMaskBuilder()
    {
        // The mask is 100 units wider and taller than the configured base size, so it covers the
        // screen with margin. For example, a 640x1136 base gives a 740x1236 mask.
        VFGameObjectBuilder maskBuilder = new VFGameObjectBuilder {
                                                                      NameAndDepth = Depth.Mask,
                                                                      LocalPosition = new VFPosition(0, 0, 0),
                                                                      Sprite = PopUpAtlas.CommonMaskBackground,
                                                                      Height = VFSettingManager.Config.BaseHeight + 100,
                                                                      Width = VFSettingManager.Config.BaseWidth + 100
                                                                  };
        return maskBuilder;
    }

    static VFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        // The 400x272 background sits 50 units above centre. Its children carry their own depths
        // from the enum, and their positions are relative to this background.
        VFGameObjectBuilder builder = new VFGameObjectBuilder {
                                                                  NameAndDepth = Depth.Background,
                                                                  Sprite = PopUpAtlas.BgPopupSmall,
                                                                  LocalPosition = new VFPosition(0, 50, 0),
                                                                  Height = 272,
                                                                  Width = 400,
                                                                  Animation = new PopupAnimation(),
                                                                  Children = {
                                                                                 CreateCharmKnigtLeftBuilder(),
                                                                                 CreateOKButtonBuilder(),
                                                                                 CreateNGButtonBuilder(close),
                                                                                 CreateLabelBuilder()
                                                                             }
                                                              };

        return builder;
    }

    static VFButtonBuilder CreateOKButtonBuilder()
    {
     Action quit = () => 
                   {
                        Application.Quit();
                   };
        // The OK button is at x=-69 and the NG button at x=74, both at y=-50 inside the
        // background, which places them side by side below the label.
        VFButtonBuilder okButton = new VFButtonBuilder {
                                                           NameAndDepth = Depth.OKButton,
                                                           Sprite = PopUpAtlas.ButtonPopupYes,
                                                           LocalPosition = new VFPosition(-69, -50, 0),
                                                           SE = ResourceSE.SE_01,
                                                       };
        okButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Only the quit action is attached here, so the OK button never sets the destroy flag and
        // never calls closeEvent.
        okButton.OnClick += quit;

        return okButton;
    }

    static VFButtonBuilder CreateNGButtonBuilder(Action close)
    {
        VFButtonBuilder ngButton = new VFButtonBuilder {
                                                           NameAndDepth = Depth.NGButton,
                                                           Sprite = PopUpAtlas.ButtonPopupNO,
                                                           LocalPosition = new VFPosition(74, -50, 0),
                                                           SE = ResourceSE.SE_01,
                                                       };
        ngButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // The NG click is the only path that sets isDestroy and notifies the caller.
        ngButton.OnClick += close;

        return ngButton;
    }

    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The constructor action receives the built GameObject and sets its widget pivot to Top.
        // The Position below is therefore measured from the sprite's top edge.
        return new VFGameObjectBuilder(gameObject => {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        }) {
               NameAndDepth = Depth.Charm,
               Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
               Position = new VFPosition(-146.5f, 140, 0),
               Animation = new CharmLeftAnimation()
           };
    }

    static VFLabelBuilder CreateLabelBuilder()
    {
        // The 296x172 label area at y=30 fits inside the 400x272 background above the buttons at
        // y=-50.
        var builder = new VFLabelBuilder {
                                             NameAndDepth = Depth.Label,
                                             LocalPosition = new VFPosition(0, 30, 0),
                                             Message = Message.ApplicationFinish,
                                             Height = 172,
                                             Width = 296,
                                             Font = ResourceFont.MainFont,
                                             FontSize = 20
                                         };
        return builder;
    }
    #endregion
}
