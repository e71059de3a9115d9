/*
 * Builds a transfer-options popup: a mask and a middle-size background holding a charm sprite, a
 * caption, Facebook controls chosen by login state, a mail transfer button and a close button.
 * Each button's click ends by setting the static IsDestroy flag, which the panel reads through the
 * predicate registered in CreatePanel. CreatePanel resets that flag, so every popup built here
 * shares one flag. Create builds the panel hierarchy immediately.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class TrasferSelectionBuildHelper
{
    private static readonly VFPosition PopupPosition = new VFPosition(0, 13, 0);
    private static readonly VFPosition CloseButtonPosition = new VFPosition(0, -272, 0);

    public static void Create()
    {
        // The close button is made before CreatePanel runs but is placed under the background
        // there; the title slot is passed as null.
        var closeButton = CreateCloseButton();
        var panel = CreatePanel(CreateBackgroundBuilder(), null, closeButton);
        panel.Create();
    }

    private static bool IsDestroy;

    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder closeButton = null)
    {
        // The flag is static and stays true after a previous popup closed. Without this reset, the
        // new panel's predicate would return true from the start.
        IsDestroy = false;
        var panel = new VFPanelBuilder();

        // This uses the TransferSetting depth from PanelDepth rather than this class's own Depth
        // enum.
        panel.NameAndDepth = PanelDepth.TransferSetting;
        panel.Children.Add(CreateCommonMask());
        panel.Children.Add(background);
        background.Children.Add(closeButton);

        if (title != null)
        {
            panel.Children.Add(title);
        }
        // The lambda reads the field each time it is called, so later button clicks are seen by
        // this panel.
        panel.IsDestroy += (() => { return IsDestroy; });
        return panel;
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StorySeekGuideAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static VFLabelBuilder CreateCommonLabel(IVFMessage message)
    {
        // A caption box 300 wide and 172 high, placed 245 above its parent.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Text,
            LocalPosition = new VFPosition(0, 245, 0),
            Message = message,
            Height = 172,
            Width = 300,
            Font = ResourceFont.MainFont,
            FontSize = 21
        };
    }

    private static VFButtonBuilder CreateCloseButton(VFPosition position = null, Action action = null)
    {
        var button = new VFButtonBuilder
         {
             NameAndDepth = Depth.CloseButton,
             Sprite = PopUpAtlas.ButtonPopupClose,
             Position = position == null ? CloseButtonPosition : position,
             SE = ResourceSE.SE_02,
             AddSetting = gameObject => { ButtonUtility.PressedScaleUpEffect(gameObject); }
         };

        // The caller's action is subscribed first, so it runs before the flag is set.
        if (action != null) { button.OnClick += action; }

        button.OnClick += () => {
            IsDestroy = true;
        };
        return button;
    }

    /// <summary>
    /// Small popup variant, 400 by 272, that can carry an optional title as a child.
    /// </summary>
    private static VFGameObjectBuilder CreateSmallBackground(VFLabelBuilder title = null)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBackground,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Height = 272,
            Width = 400,
            Animation = new PopupAnimation()
        };

        if (title != null)
        {
            builder.Children.Add(title);
        }

        return builder;
    }

    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBackground,
            Sprite = PopUpAtlas.BgPopupMiddle,
            Position = PopupPosition,
            Animation = new PopupAnimation()
        };

        builder.Children.Add(CreateInitDataPopupBuilder());
        builder.AddSetting = gameObject =>
        {
        };
        return builder;
    }

    private static VFGameObjectBuilder CreateInitDataPopupBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CaptionBackground,
            Position = new VFPosition(0, 27, 0),
            Children = { CreateBodyBuilder() }
        };
        return builder;
    }

    private static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
            {
                // Sets the widget pivot to Top, so Position (146.5, 224) refers to the sprite's
                // top edge.
                UIWidget widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            })
            {
                NameAndDepth = PopupDepth.Charm,
                Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
                Position = new VFPosition(146.5f, 224, 0),
                Animation = new CharmRightAnimation()
            };
    }

    private static IVFGameObjectBuilder CreateBodyBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBackground,
            Position = new VFPosition(0, -100, 0),
        };
        builder.Children.Add(CreateCharmKnigtRightBuilder());
        builder.Children.Add(CreateCommonLabel(Message.TransferSelection));
        var helper = new FacebookTransferHelper();

        // Children added in this callback land before or after the mail button, depending on
        // whether LoginCheck calls back before returning.
        helper.LoginCheck(true, isSuccess =>
        {
            if (isSuccess)
            {
                // When logged in: a logout button with a white label drawn at the same point, plus
                // a smaller black label 42 units lower.
                builder.Children.Add(CreateFbLogoutButtonBuilder());
                builder.Children.Add(CreateLogoutLabel());
                builder.Children.Add(CreateLoginLabel());
            }
            else
            {
                // When logged out: a login button at the spot the logout button would use.
                builder.Children.Add(CreateFbTransferButtonBuilder());
            }
        });

        builder.Children.Add(CreateMailTransferButtonBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreateFbTransferButtonBuilder()
    {
        var button = new VFButtonBuilder {
            NameAndDepth = Depth.FbTransfer,
            Sprite = HelpAndSettingAtlas.FbLoginButton,
            LocalPosition = new VFPosition(2.5f, 159.5f, 0),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {

                var helper = new FacebookTransferHelper();
                // The popup is flagged for removal whether the login succeeds or not.
                helper.ButtonFacebookLogin(isSuccess => {
                    IsDestroy = true;
                });
            }
        };
        return button;
    }

    private static IVFGameObjectBuilder CreateFbLogoutButtonBuilder()
    {
        var button = new VFButtonBuilder {
            NameAndDepth = Depth.FbLogout,
            Sprite = HelpAndSettingAtlas.FbSpaceButton,
            LocalPosition = new VFPosition(2.5f, 159.5f, 0),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                var helper = new FacebookTransferHelper();
                // Logout is requested and the popup is flagged at once, with no callback to wait
                // for.
                helper.FbLogout(true);
                IsDestroy = true;
            }
        };
        return button;
    }

    private static VFLabelBuilder CreateLogoutLabel()
    {
        return new VFLabelBuilder{
            NameAndDepth = Depth.FbLogoutLabel,
            LocalPosition = new VFPosition(2.5f, 159.5f, 00),
            Message = Message.TransferFbLogoutLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 20
        };
    }

    private static VFLabelBuilder CreateLoginLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.FbLoginLabel,
            LocalPosition = new VFPosition(2.5f, 117.5f, 0),
            Message = Message.TransferFbLoginLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.black,
            FontSize = 15,
            Height = 200,
            Width = 305
        };
    }

    private static IVFGameObjectBuilder CreateMailTransferButtonBuilder()
    {
        var button = new VFButtonBuilder {
            NameAndDepth = Depth.MailTransfer,
            Sprite = HelpAndSettingAtlas.MailTransferButton,
            LocalPosition = new VFPosition(2.5f, 57, 0),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => {
                // Opens the mail transfer flow, then flags this popup so it goes away as the next
                // one is built.
                var mailHelper = new TrasferDataBuidHelper();
                mailHelper.Create();
                IsDestroy = true;
            }
        };
        return button;
    }

    private enum Depth
    {
        /// <summary>
        /// Members name and order the popup's parts through NameAndDepth.
        /// </summary>
        Mask,
        PopupBackground,
        Text,
        CloseButton,
        CaptionBackground,
        FbTransfer,
        FbIsLoggedIn,
        FbLogout,
        FbLogoutLabel,
        FbLoginLabel,
        MailTransfer,

    }
}
