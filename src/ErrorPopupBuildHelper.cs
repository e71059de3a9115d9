/*
 * Builds modal error popups. Each public method chooses one or two message labels and an OK
 * action, then CreatePanel combines them with a mask, a background and a charm sprite and calls
 * Create. The OK button runs the chosen action and then clears a per-panel flag, which makes the
 * panel's IsDestroy callback return true. Depending on the method, the action retries the async
 * operation after 0.1 seconds, reloads or destroys a web view, opens a back-to-top popup, or
 * resets the session and moves to the Start or Init scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;
using LANNEZO.WebView;

public static class ErrorPopupBuildHelper
{
    /// <summary>
    /// The declaration order sets the numeric values: Mask is 0, Background 1, Charm 2, Label 3 and
    /// OKButton 4.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        Label,
        OKButton,
    }


    public static void CreateRetryPopup(VFAsyncTaskOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.ConnectionFailed),
        };
        // Retry is started on the scene controller as a coroutine. After that, the panel's
        // destroyed handler clears the flag in the same click.
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
            VFSceneManager.SceneController.StartCoroutine(Retry(operation)))).Create();
    }

    public static void CreateWebViewRetryPopup(VFWebViewOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.ConnectionFailed),
        };
        // Only Reload(null) is called on the web view operation. The popup closes through the flag
        // as usual.
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() => 
            operation.Reload(null))).Create();
    }

    public static void CreateDiskShortagePopup(VFAsyncTaskOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateDiskSpaceShortageLabel(Message.ShortageDiskSpaceError),
            CreateDiskSpaceShortageAdviseLabel(Message.ShortageDiskSpaceAdvice),
        };
        // OK opens a second popup instead of finishing here. That popup's own OK then resets the
        // session and finishes the operation into Scene.Start.
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() => CreateBackToTopPopup(operation))).Create();
    }

    /// <summary>
    /// With no operation the handler moves straight to Scene.Start. With an operation it calls
    /// FinishAndMove instead.
    /// </summary>
    public static void CreateDataBrokenPopup(VFAsyncTaskOperation operation = null)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.DataBroken),
        };
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
        {
            // The session is reset before the scene change in both branches.
            SessionManager.ResetSession();
            if (operation == null)
            {
                Scene.Start.Move();
            }
            else
            {
                operation.FinishAndMove(Scene.Start);
            }
        })).Create();
    }

    /// <summary>
    /// Same flow as the data-broken popup, with the connect-error message.
    /// </summary>
    public static void CreateUnexpectedErrorPopup(VFAsyncTaskOperation operation = null)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.ConnectErrorAndBackToTop),
        };
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
        {
            SessionManager.ResetSession();
            if (operation == null)
            {
                Scene.Start.Move();
            }
            else
            {
                operation.FinishAndMove(Scene.Start);
            }
        })).Create();
    }

    /// <summary>
    /// Unlike the two methods above, FinishAndMove is called without a null check, so operation
    /// must be non-null.
    /// </summary>
    public static void CreateErrorAndBackToTopPopup(VFAsyncTaskOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.ConnectErrorAndBackToTop),
        };
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
        {
            SessionManager.ResetSession();
            operation.FinishAndMove(Scene.Start);
        })).Create();
    }

    public static void CreateWebViewDisplayFailedPopup(VFWebViewOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.WebViewDisplayFailed),
        };
        // Only Destroy is called on the web view operation, with no scene change.
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() => operation.Destroy())).Create();
    }

    public static void CreateBackToTopPopup(VFAsyncTaskOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.BackToTop),
        };
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
        {
            SessionManager.ResetSession();
            operation.FinishAndMove(Scene.Start);
        })).Create();
    }

    public static void CreateApplicationRestartPopup(VFAsyncTaskOperation operation)
    {
        IList<VFLabelBuilder> labelList = new List<VFLabelBuilder>
        {
            CreateCommonLabel(Message.ApplicationRestart),
        };
        CreatePanel(CreateBackground(), labelList, CreateOKButton(() =>
        {
            SessionManager.ResetSession();
            // Moves to Scene.Init, where the other reset paths move to Scene.Start.
            operation.FinishAndMove(Scene.Init);
        })).Create();
    }

    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder background, IList<VFLabelBuilder> labelList, VFButtonBuilder okButton = null)
    {
        // Each panel gets its own flag, captured by the destroyed action and the IsDestroy
        // callback.
        bool isExist = true;
        Action destroyed = () => { isExist = false; };

        VFPanelBuilder builder = new VFPanelBuilder
                                 {
                                     NameAndDepth = PanelDepth.ErrorPopup,
                                 };
        builder.Children.Add(CreateMask());
        // With a null background only the mask is added, and the labels and OK button are not
        // attached.
        if (background != null)
        {
            builder.Children.Add(background);
            foreach (VFLabelBuilder label in labelList)
            {
                background.Children.Add(label);
            }
            if (okButton != null)
            {
                // CreateOKButton attached onClick first, so the popup's action runs before
                // destroyed clears the flag. Without an OK button nothing ever clears isExist.
                okButton.OnClick += destroyed;
                background.Children.Add(okButton);
            }
            // The charm is added after the labels and button. Its depth comes from Depth.Charm,
            // not from insertion order.
            background.Children.Add(CreateCharmKnigtLeftBuilder());
        }

        // Returns true once the OK click has run destroyed.
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        // The mask is 100 units larger than the base size in each direction, matching the back-key
        // popup's mask.
        return new VFGameObjectBuilder {
                                           NameAndDepth = Depth.Mask,
                                           LocalPosition = new VFPosition(0, 0, 0),
                                           Sprite = PopUpAtlas.CommonMaskBackground,
                                           Height = VFSettingManager.Config.BaseHeight + 100,
                                           Width = VFSettingManager.Config.BaseWidth + 100
                                       };
    }

    private static VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder {
                                           NameAndDepth = Depth.Background,
                                           Sprite = PopUpAtlas.BgPopupSmall,
                                           LocalPosition = new VFPosition(0, 50, 0),
                                           Height = 272,
                                           Width = 400,
                                           Animation = new PopupAnimation(),
                                       };
    }

    private static VFButtonBuilder CreateOKButton(Action onClick)
    {
        // The single OK button is 130x52, centred horizontally at y=-50 inside the background.
        VFButtonBuilder okButton = new VFButtonBuilder {
                                                           NameAndDepth = Depth.OKButton,
                                                           Sprite = PopUpAtlas.ButtonPopupOK,
                                                           LocalPosition = new VFPosition(-0, -50, 0),
                                                           Width = 130,
                                                           Height = 52,
                                                           SE = ResourceSE.SE_01,
                                                       };
        okButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        okButton.OnClick += onClick;

        return okButton;
    }


    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The pivot is set to Top so the charm's Position is measured from its top edge.
        return new VFGameObjectBuilder(gameObject => {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140, 0),
            Animation = new CharmLeftAnimation()
        };
    }

    private static VFLabelBuilder CreateCommonLabel(IVFMessage message)
    {
        return new VFLabelBuilder {
                                      NameAndDepth = Depth.Label,
                                      LocalPosition = new VFPosition(0, 30, 0),
                                      Message = message,
                                      Height = 172,
                                      Width = 296,
                                      Font = ResourceFont.MainFont,
                                      FontSize = 20
                                  };
    }

    private static VFLabelBuilder CreateDiskSpaceShortageLabel(IVFMessage message)
    {
        // The disk-space popup stacks two labels: the error at y=73 in size 18, and the advice at
        // y=15 in size 16, coloured with the site's main colour.
        return new VFLabelBuilder {
                                      NameAndDepth = Depth.Label,
                                      LocalPosition = new VFPosition(0, 73, 0),
                                      Message = message,
                                      Height = 172,
                                      Width = 296,
                                      Font = ResourceFont.MainFont,
                                      FontSize = 18
                                  };
    }

    private static VFLabelBuilder CreateDiskSpaceShortageAdviseLabel(IVFMessage message)
    {
        return new VFLabelBuilder {
                                      NameAndDepth = Depth.Label,
                                      LocalPosition = new VFPosition(0, 15, 0),
                                      Message = message,
                                      Height = 172,
                                      Width = 296,
                                      Font = ResourceFont.MainFont,
                                      FontSize = 16,
                                      FontColor = SiteSettings.SiteColorMain
                                  };
    }

    private static IEnumerator Retry(VFAsyncTaskOperation operation)
    {
        // The wait makes operation.Retry run at least 0.1 seconds after the OK click, in a later
        // frame than the handler that closed the popup.
        yield return new WaitForSeconds(0.1f);
        operation.Retry();
    }
}
