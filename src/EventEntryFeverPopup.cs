/*
 * Builds a modal popup that shows three event text values over a remotely loaded image, with a
 * screen mask behind it and a close button. Create blocks the back key, asks CreatePanel for the
 * panel builder tree and builds it at once. The term text, limit date and rate are read into the
 * label messages while the builders are made, so all four properties must be set before Create.
 * The image file name is read later, when the image object is set up. The close button flips a
 * flag captured in CreatePanel, and the panel's IsDestroy check reads that flag. After the panel
 * is destroyed, the caller's afterClosePopup callback runs.
 */
using LANNEZO.Core;

public class EventEntryFeverPopup : IMyPagePopup
{
    public string EntryFeverMotedoGetRate { get; set; }
    public string EntryFeverTermLimitDate { get; set; }
    public string EntryFeverTermText { get; set; }
    public string EntryFeverPopupImage { get; set; }

    public EventEntryFeverPopup()
    {
    }

    public void Create(System.Action afterClosePopup)
    {
        // Keeps the back key off for as long as the popup is shown; no code in this class turns it
        // back on.
        VFSceneManager.IsBackKeyEnabled = false;
        IVFGameObjectBuilder builder = CreatePanel(afterClosePopup);
        // Creates the whole tree in one call, so the builders below run now and read the public
        // properties at this point.
        builder.Create(null);
    }

    #region Builder

    /// <summary>
    /// Each value is passed as a child's NameAndDepth. All three labels share Label, and the frame
    /// sprite and the downloaded image both use Background.
    /// </summary>
    enum Depth
    {
        Mask, Background, Label, CloseButton,
    }

    IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup)
    {
        // Captured by both lambdas below. Clicking close sets it to false, IsDestroy then returns
        // true, and AfterDestroy runs the caller's callback.
        bool isExist = true;
        System.Action close = () => isExist = false;

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
        // The mask is added before the background, so the background and its children sit in front
        // of it.
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateBackground(close));
        panelBuilder.IsDestroy = () => !isExist;
        panelBuilder.AfterDestroy += afterClosePopup;
        return panelBuilder;
    }

    VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        return builder;
    }

    /// <summary>
    /// Starts with a transparent placeholder texture at zero size. The real image is fetched by a
    /// coroutine once the game object exists.
    /// </summary>
    VFGameObjectBuilder CreateBackgroundImage()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = new VFTexture("TransparencyBG.png");
        builder.Width = 0;
        builder.Height = 0;
        builder.AddSetting = (gameObject) =>
        {
            // The file name is joined to the event-info base with a slash, so a value of
            // "fever.png" is fetched from SrcServer.EventInfo followed by "/fever.png".
            string imageUrl = SrcServer.EventInfo + "/" + EntryFeverPopupImage;
            UITexture texture = gameObject.GetComponent<UITexture>();
            // Runs on the scene controller rather than on the popup object, with the UITexture
            // passed in as the target to draw into.
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(imageUrl, texture));
        };
        // Uses the same 16-unit upward offset as the background frame.
        builder.Position = new VFPosition(0f, 16f, 0f);
        builder.Animation = new PopupAnimation();
        // The labels are children of the image, so their positions below are offsets inside the
        // image.
        builder.Children.Add(CreateFeverLimitLabel());
        builder.Children.Add(CreateFeverTermLabel());
        builder.Children.Add(CreateFeverRateLabel());
        return builder;
    }

    /// <summary>
    /// closeEvent is the close lambda from CreatePanel, so a click here is what ends the popup.
    /// </summary>
    VFButtonBuilder CreateCloseButton(System.Action closeEvent)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -352, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += closeEvent;
        return builder;
    }

    VFLabelBuilder CreateFeverTermLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(-119, 226, 0);
        // "[b]" is NGUI's bold markup tag, and it is put in front of the raw term text.
        builder.Message = new VFMessage("[b]" + EntryFeverTermText);
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 30;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor("#FB6EBD");
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        builder.AddSetting = (gameObject) =>
        {
            // 影のずらし幅を設定
            UILabel label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new UnityEngine.Vector2(1.5f, 1.5f);
        };
        return builder;
    }

    VFLabelBuilder CreateFeverLimitLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(122, 39, 0);
        // Shows the limit-date string as given, bold, in a single line.
        builder.Message = new VFMessage("[b]" + EntryFeverTermLimitDate);
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        builder.AddSetting = (gameObject) =>
        {
            // 影のずらし幅を設定
            UILabel label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new UnityEngine.Vector2(1.5f, 1.5f);
        };
        return builder;
    }

    VFLabelBuilder CreateFeverRateLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(-30, 8, 0);
        // A rate of "2" is shown as "2x". Right alignment keeps the "x" at the label's right edge
        // whatever the number's width.
        builder.Message = new VFMessage("[b]" + EntryFeverMotedoGetRate + "x");
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 40;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#FFBEDE");
        builder.AddSetting = (gameObject) =>
        {
            // 影のずらし幅を設定
            UILabel label = gameObject.GetComponent<UILabel>();
            // Uses a larger, uneven shadow offset than the other two labels, which both use 1.5 by
            // 1.5.
            label.effectDistance = new UnityEngine.Vector2(2f, 3.2f);
        };
        return builder;
    }

    /// <summary>
    /// The frame sprite that carries the image and the close button. It has its own PopupAnimation,
    /// separate from the image's.
    /// </summary>
    VFGameObjectBuilder CreateBackground(System.Action close)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0f, 16f, 0f);
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateBackgroundImage());
        builder.Children.Add(CreateCloseButton(close));
        return builder;
    }

    #endregion Builder
}
