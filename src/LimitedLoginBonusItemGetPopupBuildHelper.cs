/*
 * Builds a login-bonus item-get popup. It has a full-screen mask and a DlTexture background with a
 * popup rotate animation, and the background carries an icon, a one-line gradient label and an OK
 * button. Create first stores the file names and text in fields, and the child builders read those
 * fields while CreatePanel runs. Pressing OK sets AnimeStatus to CloseAnime. The panel's Update
 * callback then raises IsPanelDestroy, which the IsDestroy delegate reports, and AfterDestroy
 * calls the caller's close action.
 */
using UnityEngine;
using LANNEZO.Core;

public class LimitedLoginBonusItemGetPopupBuildHelper
{
    private string GotBonusBackgroundFileName;

    private string GotCoinIconFileName;

    private Status AnimeStatus;

    private bool IsPanelDestroy;

    private string CommentBody;

    /// <summary>
    /// The fields must be assigned before CreatePanel, because CreateItemGetPopupBuilder and its
    /// children read them while the builders are being constructed.
    /// </summary>
    public void Create(string popupFileName, string iconFileName, string commentBody, System.Action itemGetPopupCloseAction)
    {
        GotBonusBackgroundFileName = popupFileName;
        GotCoinIconFileName = iconFileName;
        CommentBody = commentBody;

        var panel = CreatePanel(itemGetPopupCloseAction);
        panel.Create();
    }

    private IVFPanelBuilder CreatePanel(System.Action itemGetPopupCloseAction)
    {
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.LoginBonusPopup,
            IsDestroy = () =>
            {
                return IsPanelDestroy;
            },
            AfterDestroy = () =>
            {
                // The action is invoked without a null check, so passing null makes this throw
                // once the panel is destroyed.
                itemGetPopupCloseAction();
            }
        };

        //インスタンス化
        panel.Children.Add(CreateMaskBuilder());

        panel.Children.Add(CreateItemGetPopupBuilder());

        // The alpha is always 1 here, and it is applied to the UIPanel when its GameObject is set
        // up.
        var alpha = 1f;
        UIPanel uiPanel = null;
        panel.AddSetting += go =>
        {
            uiPanel = go.GetComponent<UIPanel>();
            uiPanel.alpha = alpha;
        };
        // Update reacts only to CloseAnime, so the OpenAnime and Idle values change nothing in
        // this class.
        AnimeStatus = Status.OpenAnime;

        // Once OK has set CloseAnime, this raises IsPanelDestroy. Nothing here lowers it again, so
        // the panel's IsDestroy keeps returning true from then on.
        panel.Update += () => 
        {
            if (AnimeStatus == Status.CloseAnime)
            {
                IsPanelDestroy = true;
            }
        };

        return panel;
    }

    enum Status
    {
        Idle,
        OpenAnime,
        CloseAnime,
    }

    /// <summary>
    /// These values serve as NameAndDepth for the children, ordered Mask, Background, Label,
    /// OKButton. The icon reuses Background rather than taking its own slot.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Label,
        OKButton,
    }

    private IVFGameObjectBuilder CreateItemGetPopupBuilder()
    {
        var bonusBackgroundFileName = GotBonusBackgroundFileName;
        return new VFGameObjectBuilder
        {
            Texture = new DlTexture(bonusBackgroundFileName),
            LocalPosition = new VFPosition(0f, 0f, 0f),
            NameAndDepth = Depth.Background,
            Animation = new PopupRotateAnimation(),
            Children =
            {
                CreateGetCoinNumberBuilder(),
                CreateGetItemNameLabel(),
                CreateOKButtonBuilder(),
            }
        };
    }

    /// <summary>
    /// The icon sits 18 units above the background's centre and shares its depth.
    /// </summary>
    private IVFGameObjectBuilder CreateGetCoinNumberBuilder()
    {
        return new VFGameObjectBuilder
        {
            Texture = new DlTexture(GotCoinIconFileName),
            LocalPosition = new VFPosition(0f, 18f, 0f),
            NameAndDepth = Depth.Background
        };
    }

    /// <summary>
    /// A click only flips AnimeStatus. The actual close happens on the panel's next Update call.
    /// </summary>
    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        var okButtonBuilder = new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupOK,
            LocalPosition = new VFPosition(0f, -308f, 0f),
            NameAndDepth = Depth.OKButton
        };
        okButtonBuilder.AddSetting += go => 
        {
            ButtonUtility.PressedScaleUpEffect(go);
        };
        okButtonBuilder.OnClick += () =>
        {
            AnimeStatus = Status.CloseAnime;
        };

        return okButtonBuilder;
    }

    private VFLabelBuilder CreateGetItemNameLabel()
    {
        // The "[b]" prefix is NGUI bold markup. MaxLine 1 keeps the comment to a single line
        // inside the 400x60 box.
        var messageLabelBuilder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0f, 104f, 0f),
            Message = new VFMessage("[b]" + CommentBody),
            Height = 60,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 26,
            MaxLine=1,
            Effect = UILabel.Effect.Shadow,
            EffectColor = StringUtil.HexToColor("#B3B3B3"),
            FontColor = Color.white,
        };

        // The gradient and the shadow offset are set directly on the UILabel after creation, on
        // top of the builder's single FontColor and EffectColor.
        messageLabelBuilder.AddSetting += go => 
        {
            var label = go.GetComponent<UILabel>();
            label.applyGradient = true;
            label.gradientTop = StringUtil.HexToColor("#FF54B3");
            label.gradientBottom = StringUtil.HexToColor("#E3007E");
            label.effectDistance = new Vector2(2f, 3.2f);
        };

        return messageLabelBuilder;
    }

    /// <summary>
    /// The mask has no sprite or texture and is sized to the configured base width and height.
    /// </summary>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Height = VFSettingManager.Config.BaseHeight,
            Width = VFSettingManager.Config.BaseWidth,
        };
    }
}
