/*
 * Builds modal popups (yes/no, OK, close and alert) and displays each one at once. Each public
 * method makes its buttons, charm and content builders, then hands them to CreatePanel.
 * CreatePanel nests everything under a mask and a background and wires each button so that a click
 * marks the panel as destroyed. The public method then calls Create on the returned panel builder.
 * The overloads that take a message wrap it in a label and forward to the overload that takes a
 * list, so each layout is defined in one place.
 */
using LANNEZO.Core;
using System.Collections.Generic;
using System;

public static class PopupBuildHelper
{
	/// <summary>
	/// The label sits 40 units up. The list overload adds no label of its own, so this list is the
	/// popup's only content besides the buttons and the charm.
	/// </summary>
	public static void CreateCommonYesNoPopup(IVFMessage message, IVFSprite spriteYes, IVFSprite spriteNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, 40, 0), message, null, 18));
		CreateCommonYesNoPopup (builderList, spriteYes, spriteNo, callbackYes, callbackNo, mask);
	}

	/// <summary>
	/// Both buttons show sprites only, with no text labels, at 130×52, at x -69 and x 74. The
	/// caller's list is attached unchanged under the background.
	/// </summary>
	public static void CreateCommonYesNoPopup(IList<IVFGameObjectBuilder> builderList, IVFSprite spriteYes, IVFSprite spriteNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		var okButton = CreateCommonOKButton(new VFPosition (-69, 10, 0), null, callbackYes, spriteYes, 130, 52);
		var ngButton = CreateCommonNGButton(new VFPosition (74, 10, 0), null, callbackNo, spriteNo, 130, 52);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 140f, 0));
		
		var builder = CreatePanel (CreateCommonMask (mask), CreateCommonBackground (272, 400)
			,null,null
			,okButton,ngButton, null, null, null, null, knightBuilder
			,builderList);

		// Nothing is shown until Create runs, and the panel builder is not returned to the caller.
		builder.Create ();
	}

	/// <summary>
	/// Unlike the sprite overloads, these buttons put text labels over the default OK/NO sprites at
	/// 150×50. The message label goes into CreatePanel's label slot at y 50 instead of into the
	/// content list.
	/// </summary>
	public static void CreateCommonYesNoPopup(IVFMessage message, IVFMessage buttonYes, IVFMessage buttonNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		var label = CreateCommonLabel (new VFPosition(0, 50, 0), message);
		var okButton = CreateCommonOKButton(new VFPosition (-69, -9, 0), buttonYes, callbackYes, null, 150, 50);
		var ngButton = CreateCommonNGButton(new VFPosition (74, -9, 0), buttonNo, callbackNo, null, 150, 50);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 140f, 0));

		var builder = CreatePanel (CreateCommonMask (mask), CreateCommonBackground (272, 400)
			,null,label
			,okButton,ngButton, null, null, null, null, knightBuilder
			,null);		
		
		builder.Create ();
	}

	/// <summary>
	/// spriteOK may be null; CreateCommonOKButton then falls back to the default OK sprite.
	/// </summary>
	public static void CreateCommonOKPopup(IVFMessage message, IVFSprite spriteOK = null,  Action callback = null, IVFSprite mask = null)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, 50, 0), message, null, 18));
		CreateCommonOKPopup (builderList, spriteOK, callback, mask);
	}

	public static void CreateCommonOKPopup(IList<IVFGameObjectBuilder> builderList, IVFSprite spriteOK = null, Action callback = null, IVFSprite mask = null)
	{
		// Only a single centred OK button is made. The NG and other button slots are null, so this
		// is the only control that sets the panel's destroy flag.
		var okButton = CreateCommonOKButton(new VFPosition (0, -9, 0), null, callback, spriteOK, 130, 52);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 140f, 0));

		var builder = CreatePanel(CreateCommonMask (mask), CreateCommonBackground (272, 400)
				,null, null
				,okButton, null, null, null, null, null, knightBuilder
				,builderList);
		
		builder.Create ();
	}

	/// <summary>
	/// Uses the middle background, which sits at y 26 and gets no explicit size. To fit that frame,
	/// the button moves down to y -172 and the charm moves up to y 238.
	/// </summary>
	public static void CreateCommonMiddleOKPopup(IList<IVFGameObjectBuilder> builderList, IVFSprite spriteOK, Action callback = null, IVFSprite mask = null)
	{
		var okButton = CreateCommonOKButton(new VFPosition (0, -172, 0), null, callback, spriteOK, 130, 52);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 238f, 0));

		var builder = CreatePanel (CreateCommonMask (mask), CreateMiddleBackground (),null,null
				,okButton, null, null, null, null, null, knightBuilder
				,builderList);
		
		builder.Create ();
	}

	public static void CreateCommonClosePopup(IVFMessage message, Action callback = null, IVFSprite mask = null)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, 50, 0), message, null, 18));
		CreateCommonClosePopup (builderList, callback, mask);
	}

	/// <summary>
	/// The callback is not put on the close button. CreatePanel hooks it to the panel's
	/// AfterDestroy instead of any OnClick.
	/// </summary>
	public static void CreateCommonClosePopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		var closeButton = CreateCloseButton(new VFPosition(0, -154, 0), PopUpAtlas.ButtonPopupClose);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 140f, 0));
		
		var builder = CreatePanel (CreateCommonMask (mask), CreateCommonBackground (272, 400)
			,null,null
			,null,null, null, callback, closeButton, null, knightBuilder
			,builderList);
		
		builder.Create ();
	}

	/// <summary>
	/// This is the middle-frame version of the close popup: the close button sits at y -278 and the
	/// charm at y 238, matching the middle OK popup.
	/// </summary>
	public static void CreateCommonMiddleClosePopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		var closeButton = CreateCloseButton(new VFPosition(0, -278, 0), PopUpAtlas.ButtonPopupClose);
		var knightBuilder = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 238f, 0));
		
		var builder = CreatePanel (CreateCommonMask (mask), CreateMiddleBackground (),null,null
			,null,null, null, callback, closeButton, null, knightBuilder
			,builderList);
		
		builder.Create ();
	}

	/// <summary>
	/// The alert text sits lower (y -25) than the labels in other popups, leaving room for the
	/// caution icon at y 118.
	/// </summary>
	public static void CreateCommonAlertPopup(IVFMessage message, Action callback = null, IVFSprite mask = null)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, -25, 0), message, null, 18));
		CreateCommonAlertPopup (builderList, callback, mask);
	}

	public static void CreateCommonAlertPopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		// The confirm button uses the close-button sprite but keeps the OK button's depth and
		// sound, and it runs the caller's callback on click.
		var okButton = CreateCommonOKButton(new VFPosition (0, -100, 0), null, callback, PopUpAtlas.ButtonPopupClose, 130, 52);
		var cautionButton = CreateCautionIcon (new VFPosition (0, 118, 0));
		var charmKnightLeft = CreateCharmKnigtLeftBuilder (new VFPosition (-146.5f, 140f, 0));

		// The small background gets no explicit height or width, unlike CreateCommonBackground.
		var builder = CreatePanel (CreateCommonMask (mask), CreateSmallBackground ()
			,null,null
			,okButton, null, null, null, null, cautionButton, charmKnightLeft
			,builderList);
		
		builder.Create ();
	}

	/// <summary>
	/// The mask and background become direct children of the panel, and every other element is
	/// nested under the background. If background is null, none of the labels, buttons, icon,
	/// charm, content list or callback are attached, and only the mask is added.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background
		, VFLabelBuilder title = null,  VFLabelBuilder label = null
		, VFButtonBuilder okButton = null, VFButtonBuilder ngButton = null, VFButtonBuilder otherButton = null
		, Action callback = null, VFButtonBuilder closeButton = null, VFGameObjectBuilder cautionIcon = null, VFGameObjectBuilder charmKnigtLeft = null
		, IList<IVFGameObjectBuilder> builderList = null)
	{
		// Both destroyCallback and the IsDestroy predicate capture this flag. It starts true and
		// can only be set to false, so once any wired button is clicked the panel reports itself
		// destroyed from then on.
		bool isExist = true;

		Action destroyCallback = () =>
		{
			isExist = false;
		};

		VFPanelBuilder builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.CommonPopup;

		if(mask != null)
		{
			builder.Children.Add(mask);
		}

		if(background != null)
		{
			builder.Children.Add(background);

            if (title != null)
            {
                background.Children.Add(title);
            }

            if (label != null)
			{
				background.Children.Add(label);
			}
            if(okButton != null)
			{
				// destroyCallback is added after any action CreateCommonOKButton already attached,
				// so the caller's handler is registered first on the button.
				okButton.OnClick += destroyCallback;
				background.Children.Add(okButton);
			}
			if(ngButton != null)
			{
				ngButton.OnClick += destroyCallback;
				background.Children.Add(ngButton);
			}
			if(otherButton != null)
			{
				otherButton.OnClick += destroyCallback;
				background.Children.Add(otherButton);
			}
			// The close popups pass their callback through this slot, tying it to AfterDestroy
			// instead of to a button. It is skipped when background is null.
			if(callback != null)
			{
				builder.AfterDestroy += callback;
			}
			if(closeButton != null)
			{
				closeButton.OnClick += destroyCallback;
				background.Children.Add(closeButton);
			}
			if (cautionIcon != null)
			{
				background.Children.Add (cautionIcon);
			}
			if (charmKnigtLeft != null)
			{
				background.Children.Add (charmKnigtLeft);
			}
			// AddRange keeps the list's order and places those builders after the labels, buttons,
			// icon and charm.
			if(builderList != null)
			{
				background.Children.AddRange(builderList);
			}
		}

		// Returns true only after a wired button has run destroyCallback.
		builder.IsDestroy += () => 
		{
			return !isExist;
		};

		return builder;
	}

	/// <summary>
	/// The mask is sized 100 units larger than the configured base resolution on each axis; for
	/// example, a base width of 640 gives 740. With a null sprite, Sprite is left unset.
	/// </summary>
	private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
	{
		VFGameObjectBuilder mask = new VFGameObjectBuilder();
		mask.NameAndDepth = PopupDepth.Mask;
		if(sprite != null)
		{
			mask.Sprite = sprite;
		}
		mask.LocalPosition = new VFPosition (0,0,0);
		mask.Height = VFSettingManager.Config.BaseHeight + 100;
		mask.Width = VFSettingManager.Config.BaseWidth + 100;

		return mask;
	}
	
	/// <summary>
	/// The parameters are height first, then width. Callers pass (272, 400), which gives a frame
	/// 400 wide and 272 tall, placed 50 units above centre.
	/// </summary>
	private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupSmall,
			LocalPosition = new VFPosition (0, 50, 0),
			Height = height,
			Width = width,
			Animation = new PopupAnimation()
		};
	}

	/// <summary>
	/// Reads message.Message directly, so the message must be non-null. The text gets a "[b]"
	/// prefix, and titles are limited to three lines in a 400×200 box.
	/// </summary>
	private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, UnityEngine.Color cl = default(UnityEngine.Color), int fontSize = 28)
	{
		return new VFLabelBuilder()
		{
			NameAndDepth = PopupDepth.Title,
			LocalPosition = position, 
			Message = new VFMessage("[b]" + message.Message),
			Height = 200,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 3,
			FontColor = cl
		};
	}

	/// <summary>
	/// A null message throws here because its text is read directly. A null colour falls back to
	/// the site colour parsed from its hex string; any explicit colour is used as given. Labels can
	/// run up to eight lines in a 296×172 box.
	/// </summary>
	private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, UnityEngine.Color? cl = null, int fontSize = 18)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = position;
		builder.Message = new VFMessage("[b]" + message.Message);
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = fontSize;
		builder.MaxLine = 8;
		builder.FontColor = cl == null? 
			StringUtil.HexToColor (SiteSettings.SiteColor) : cl.Value;
		
		return builder;
	}

	/// <summary>
	/// Width and height are set only when positive, so passing 0 keeps the builder's own default
	/// size. A null sprite falls back to the OK sprite, and a non-null message adds a centred text
	/// label as a child.
	/// </summary>
	private static VFButtonBuilder CreateCommonOKButton(VFPosition position, IVFMessage message
		, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.OKButton;
		builder.Sprite = sprite ?? PopUpAtlas.ButtonPopupOK;
		builder.Position = position;
		// Registers the pressed scale-up effect on the created game object.
		builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		if(width > 0) builder.Width = width;
		if(height > 0) builder.Height = height;
		builder.SE = ResourceSE.SE_01;

		if(message != null)
		{
			var labelBuilder = CreateButtonLabel (message);
			builder.Children.Add(labelBuilder);
		}

		if(action != null)
		{
			builder.OnClick += action;
		}
		return builder;
	}

	/// <summary>
	/// Matches the OK button except for the NG depth, the NO sprite fallback and the second sound
	/// effect.
	/// </summary>
	private static VFButtonBuilder CreateCommonNGButton(VFPosition position, IVFMessage message
		, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.NGButton;
		builder.Sprite = sprite ?? PopUpAtlas.ButtonPopupNO;
		builder.Position = position;
		builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		if(width > 0) builder.Width = width;
		if(height > 0) builder.Height = height;
		builder.SE = ResourceSE.SE_02;

		if(message != null)
		{
			var labelBuilder = CreateButtonLabel (message);
			builder.Children.Add(labelBuilder);
		}
		
		if(action != null)
		{
			builder.OnClick += action;
		}
		return builder;
	}

	/// <summary>
	/// Sets LocalPosition where the OK and NG buttons set Position, and falls back to the back
	/// sprite.
	/// </summary>
	private static VFButtonBuilder CreateCommonOtherButton(VFPosition position, IVFMessage message
		, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.OtherButton;
		builder.Sprite = sprite ?? PopUpAtlas.Back;
		builder.LocalPosition = position;
		builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		if(width > 0) builder.Width = width;
		if(height > 0) builder.Height = height;
		builder.SE = ResourceSE.SE_02;

		if(message != null)
		{
			var labelBuilder = CreateButtonLabel (message);
			builder.Children.Add(labelBuilder);
		}

		if(action != null)
		{
			builder.OnClick += action;
		}
		return builder;
	}

	/// <summary>
	/// Button text is limited to two lines in a centred 300×50 box. The message is used as passed,
	/// without the "[b]" prefix that the other labels add.
	/// </summary>
	private static VFLabelBuilder CreateButtonLabel(IVFMessage message)
	{
		return new VFLabelBuilder()
		{ 
			NameAndDepth = PopupDepth.ButtonLabel, 
			Height = 50, 
			Width = 300, 
			Message = message, 
			Font = ResourceFont.MainFont, 
			FontSize = 20, 
			MaxLine = 2, 
			LocalPosition = new VFPosition(0, 0, 0)
		};
	}

	/// <summary>
	/// This button gets no action of its own; its click handler comes only from CreatePanel's
	/// destroy callback.
	/// </summary>
	private static VFButtonBuilder CreateCloseButton(VFPosition position, IVFSprite sprite = null)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.CloseButton;
		builder.Sprite = sprite ?? PopUpAtlas.Back;
		builder.LocalPosition = position;
		builder.SE = ResourceSE.SE_02;
		builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		return builder;
	}

	private static VFGameObjectBuilder CreateCautionIcon(VFPosition position)
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = PopupDepth.CautionIcon,
			Sprite = PopUpAtlas.IconCaution,
			Position = position
		};
	}
	
	/// <summary>
	/// The constructor lambda sets the widget pivot to Top, so Position places the charm by its top
	/// edge. This version is fixed at x 146.5, mirroring the left charm.
	/// </summary>
	private static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
	{
		return new VFGameObjectBuilder(gameObject => 
		{
			var label = gameObject.GetComponent<UIWidget>();
			label.pivot = UIWidget.Pivot.Top;
		})
		{
			NameAndDepth = PopupDepth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
			Position = new VFPosition (146.5f, 140f, 0),
			Animation = new CharmRightAnimation()
		};
	}
	
	/// <summary>
	/// Uses the same top-pivot setup as the right charm, but the caller supplies the position: y
	/// 140 on common and alert popups and y 238 on middle ones, at x -146.5 in each case.
	/// </summary>
	private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder(VFPosition position)
	{
		return new VFGameObjectBuilder(gameObject => 
		{
			var label = gameObject.GetComponent<UIWidget>();
			label.pivot = UIWidget.Pivot.Top;
		})
		{
			NameAndDepth = PopupDepth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
			Position = position,
			Animation = new CharmLeftAnimation()
		};
	}

	/// <summary>
	/// Uses the same sprite and offset as CreateCommonBackground, but sets no size.
	/// </summary>
	private static VFGameObjectBuilder CreateSmallBackground()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupSmall,
			LocalPosition = new VFPosition (0, 50, 0),
			Animation = new PopupAnimation()
		};
	}

	private static VFGameObjectBuilder CreateMiddleBackground()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupMiddle,
			LocalPosition = new VFPosition (0, 26, 0),
			Animation = new PopupAnimation()
		};
	}

	/// <summary>
	/// Follows the other backgrounds' pattern with the large sprite, placed 13 units above centre.
	/// </summary>
	private static VFGameObjectBuilder CreateLargeBackground()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupLarge,
			LocalPosition = new VFPosition (0, 13, 0),
			Animation = new PopupAnimation()
		};
	}
}
