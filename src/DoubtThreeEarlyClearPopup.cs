/*
 * Shows the early-clear popup and records when it was shown. Create first saves the current Unix
 * time to the my page prefs, then builds a panel with a full-screen mask and an animated
 * background. The background holds the deadline label, the close button, the icon and the hurdle
 * label. The close button only clears a flag that both lambdas share. The panel's IsDestroy check
 * reads that flag, and once the panel is destroyed AfterDestroy runs the caller's callback. The
 * three properties must be set before Create, because the builders copy their values when they are
 * built.
 */
using System;
using U = LANNEZO;

public class DoubtThreeEarlyClearPopup : IMyPagePopup
{
	public string EarlyClearDeadline
	{
		get;
		set;
	}

	public int EarlyClearHurdleMilume
	{
		get;
		set;
	}

	public U.Core.IVFTexture EarlyClearDoubtIcon
	{
		get;
		set;
	}

    public void Create(Action afterClosePopup)
    {
        // The time is stored as a decimal string because the prefs property is a string, for
        // example 1700000000 becomes "1700000000".
        DoubtThreeMyPagePrefs.ShowedEarlyClearPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

        CreatePanel(afterClosePopup).Create();
    }

    private U.Core.IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // Both lambdas capture this one local. A click sets it to false, and the next IsDestroy
        // check then returns true.
        var isExist = true;
        Action close = () => { isExist = false; };

        var panelBuilder = new U.Core.VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateBackground(close));
        panelBuilder.IsDestroy += () => { return !isExist; };
        // The caller's callback runs only after destruction. When the my page scene uses this
        // popup, that callback is ShowPopupInOrder, which opens the next queued popup.
        panelBuilder.AfterDestroy += () => { afterClosePopup(); };

        return panelBuilder;
    }

    private U.Core.VFGameObjectBuilder CreateMask()
    {
        return new U.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new U.Core.VFPosition(U.Core.VFPositionType.Center, null, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    private U.Core.VFGameObjectBuilder CreateBackground(Action close)
    {
        return new U.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = DoubtThreeMyPageTexture.EarlyClearPopup,
            Position = new U.Core.VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
            Children =
            {
				CreateDeadlineLabel(),
				CreateCloseButton(close),
				CreateDoubtIconBuilder(),
				CreateHurdleMilumeLabel(),
            },
        };
    }

    /// <summary>
    /// Both labels use Label, so they share one depth value.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Icon,
        Label,
        CloseButton,
    }

    private U.Core.VFLabelBuilder CreateDeadlineLabel()
    {
        return new U.Core.VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new U.Core.VFPosition(75, 134, 0),
            Message = new U.Core.VFMessage("[e3007e][b]" + EarlyClearDeadline),
            Height = 100,
            Width = 210,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
        };
    }

	private U.Core.IVFGameObjectBuilder CreateDoubtIconBuilder()
	{
		return new U.Core.VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Icon,
			Texture = EarlyClearDoubtIcon,
			Position = new U.Core.VFPosition(-151, 271, 0),
		};
	}

	private U.Core.VFLabelBuilder CreateHurdleMilumeLabel()
	{
		// The int is converted with ToString, which adds no separators, so 1500 is shown as 1500.
		return new U.Core.VFLabelBuilder()
		{
			NameAndDepth = Depth.Label,
			Position = new U.Core.VFPosition(5, -5, 0),
			Message = new U.Core.VFMessage("[e3007e][b]" + EarlyClearHurdleMilume.ToString()),
			Height = 100,
			Width = 150,
			Font = ResourceFont.MainFont,
			FontSize = 30,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
		};
	}

    private U.Core.VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var builder = new U.Core.VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new U.Core.VFPosition(5, -352, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
        // A click only marks the panel for removal. The actual destroy happens when IsDestroy is
        // next checked.
        builder.OnClick += closeEvent;

        return builder;
    }
}
