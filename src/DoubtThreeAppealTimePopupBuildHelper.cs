/*
 * Builds the modal popups used around appeal time: an explanation, the two stamina-shortage
 * prompts, a stamina-recovered notice and an error that returns to the start scene. Each public
 * method makes element builders with fixed positions from the private factories and passes them to
 * CreatePanel. CreatePanel places the mask and background directly on a panel and nests every
 * other element under the background. It ties the panel's destroy condition to a local flag that
 * positive and close buttons clear. The Depth enum supplies each element's NameAndDepth.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtThreeAppealTimePopupBuildHelper {

	/// <summary>
	/// The background comes from a downloaded texture rather than an atlas sprite, and the popup
	/// has no labels or positive button.
	/// </summary>
	public static void CreateExplanationPopup() {
		var mask = CreateMask();
		var background = CreateBackgroundTexture(new VFPosition(0.0f, 26f));
		var charmObject = CreateCharmObject(AppealTimeAtlas.ObjectPopupCharmBishopRight, new VFPosition(146.5f, 271f));
		// The close action is empty, so closing relies only on the flag that CreatePanel attaches
		// to the close button.
		var closeButton = CreateCloseButton(new VFPosition(5.0f, -290.0f), () => {
		});
		CreatePanel(
			mask: mask,
			background: background,
			charm: charmObject,
			closeButton: closeButton
		).Create();
	}

	/// <summary>
	/// Offers to recover stamina with coins; the body shows the current coin count formatted by
	/// StringUtil.FormatNumber.
	/// </summary>
	public static void CreateStaminaShortagePopup() {
		var mask = CreateMask();
		var background = CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0.0f, 26f));
		var cautionIcon = CreateCautionIcon(new VFPosition(0f, 110f));
		var charmObject = CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 91f + 30f));
		// The bold title is 300 wide and 40 high, with font size 20 and at most two lines.
		var title = CreateTitleLabel(new VFPosition(0f, 51f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20);
		var subtitle = CreateSubtitleLabel(new VFPosition(0.0f, 30f), new VFMessage(Message.StaminaShortageBody.Message), 20, 300, 20);
		var body = CreateBodyLabel(new VFPosition(0.0f, 4.0f), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18);
		// CreatePanel also attaches its close action to this button, so the same click closes the
		// popup.
		var coinButton = CreatePositiveButton(AppealTimeAtlas.StaminaRecoverButton, new VFPosition(0.0f, -49.0f), () => {
			// The exchange status is reset before the recovery request is sent.
			SessionManager.AppealTime.ExchangeStatus = 0;
			// On success it runs the post-recovery process; on failure it shows an OK popup whose
			// callback moves to the start scene.
			var trainingChoiceRaiseStaminaDao = new StaminaRecoverDao(result => {
				if (result) {
					DoubtThreeAppealTimeHelper.AfterStaminaRecoverProcess();
				}
				else {
					PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, callback: () => {
						Scene.Start.Move();
					});
				}
			});
			// Nothing is sent to the server until Execute is called.
			trainingChoiceRaiseStaminaDao.Execute();
		});
		var closeButton = CreateCloseButton(new VFPosition(5.0f, -130f));
		CreatePanel(
			mask: mask,
			background: background,
			cautionIcon: cautionIcon,
			charm: charmObject,
			title: title,
			subtitle: subtitle,
			label: body,
			positiveButton: coinButton,
			closeButton: closeButton
		).Create();
	}
	/// <summary>
	/// Uses the same layout as the stamina-shortage popup, but with a different subtitle at font
	/// size 12, and its button opens the coin shop instead of recovering stamina.
	/// </summary>
	public static void CreateStaminaAndCoinShortagePopup() {
		var mask = CreateMask();
		var background = CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0.0f, 26f));
		var cautionIcon = CreateCautionIcon(new VFPosition(0f, 110f));
		var charmObject = CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 91f + 30f));
		var title = CreateTitleLabel(new VFPosition(0f, 51f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20);
		var subtitle = CreateSubtitleLabel(new VFPosition(0.0f, 30f), new VFMessage(Message.StaminaAndCoinShortageBody.Message), 20, 300, 12);
		var body = CreateBodyLabel(new VFPosition(0.0f, 4.0f), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18);
		var coinButton = CreatePositiveButton(AppealTimeAtlas.GoCoinShopButton, new VFPosition(0.0f, -49.0f), () => {
			ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
			shopBuildHelper.CreateCoinShop(false);
		});
		var closeButton = CreateCloseButton(new VFPosition(5.0f, -130f));
		CreatePanel(
			mask: mask,
			background: background,
			cautionIcon: cautionIcon,
			charm: charmObject,
			title: title,
			subtitle: subtitle,
			label: body,
			positiveButton: coinButton,
			closeButton: closeButton
		).Create();
	}

	/// <summary>
	/// The background sits at y 0 rather than 26, and the body at 2 - 18 = -16; the body formats
	/// both current stamina and coin count.
	/// </summary>
	public static void CreateStaminaRecoveredPopup() {
		var mask = CreateMask();
		var background = CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0.0f, 0f));
		var charmObject = CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 65.0f + 30f));
		var title = CreateTitleLabel(new VFPosition(0.0f, 32.0f), new VFMessage(Message.StaminaRecoveredTitle.Message), false, 40, 250, 22);
		var body = CreateBodyLabel(new VFPosition(0.0f, 2.0f - 18f), new VFMessage(string.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina.ToString(), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18);
		var closeButton = CreateCloseButton(new VFPosition(5f, -156f));
		CreatePanel(
			mask: mask,
			background: background,
			charm: charmObject,
			title: title,
			label: body,
			closeButton: closeButton
		).Create();
	}

	/// <summary>
	/// Everything is shifted upward (background at y 156), and there is no close button, so OK is
	/// the only way out and it moves to the start scene.
	/// </summary>
	public static void CreateErrorPopup() {
		var mask = CreateMask();
		var background = CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0.0f, 156.0f));
		var cautionIcon = CreateCautionIcon(new VFPosition(0, 91.0f + 149f));
		var charmObject = CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 91.0f + 160f));
		var body = CreateBodyLabel(new VFPosition(0, 36.0f + 119f), new VFMessage(Message.AppealInfoLackBody.Message), 55, 300, 18);
		var okButton = CreatePositiveButton(PopUpAtlas.ButtonPopupOK, new VFPosition(0.0f, 80f), () => {
			Scene.Start.Move();
		});
		CreatePanel(
			mask: mask,
			background: background,
			cautionIcon: cautionIcon,
			charm: charmObject,
			label: body,
			positiveButton: okButton
		).Create();
	}

	/// <summary>
	/// Assembles a popup panel from optional parts. Mask and background become direct children of
	/// the panel. The caution icon, charm, labels and buttons are added to background.Children, so
	/// background must be non-null whenever any of them is passed, or the call throws a
	/// NullReferenceException. Every caller here supplies a background.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel(
		VFGameObjectBuilder mask,
		VFGameObjectBuilder background,
		VFGameObjectBuilder cautionIcon = null,
		VFGameObjectBuilder charm = null,
		VFLabelBuilder title = null,
		VFLabelBuilder subtitle = null,
		VFLabelBuilder label = null,
		VFButtonBuilder positiveButton = null,
		Action callback = null,
		VFButtonBuilder closeButton = null) {
		// Each call has its own flag, captured by the closures below; the panel's destroy
		// condition turns true once a positive or close button clears it.
		var isExist = true;

		Action onCloseButtonClick = () => {
			isExist = false;
		};

		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

		if (mask != null) {
			panelBuilder.Children.Add(mask);
		}

		if (background != null) {
			panelBuilder.Children.Add(background);
		}

		if (cautionIcon != null) {
			background.Children.Add(cautionIcon);
		}

		if (charm != null) {
			background.Children.Add(charm);
		}

		if (title != null) {
			background.Children.Add(title);
		}

		if (subtitle != null) {
			background.Children.Add(subtitle);
		}

		if (label != null) {
			background.Children.Add(label);
		}

		if (positiveButton != null) {
			// The close action is added in addition to any action the button already has.
			positiveButton.OnClick += onCloseButtonClick;
			background.Children.Add(positiveButton);
		}

		// Runs only after the panel is destroyed; no caller here passes a callback.
		if (callback != null) {
			panelBuilder.AfterDestroy += callback;
		}

		if (closeButton != null) {
			closeButton.OnClick += onCloseButtonClick;
			background.Children.Add(closeButton);
		}

		// The destroy condition becomes true only after a positive or close button click has run
		// onCloseButtonClick.
		panelBuilder.IsDestroy += () => !isExist;
		return panelBuilder;
	}

	/// <summary>
	/// A centered sliced sprite of ScreenUtil.MaskWidth by MaskHeight, at the lowest depth value.
	/// </summary>
	private static VFGameObjectBuilder CreateMask() {
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position) {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Background,
			Sprite = sprite,
			Position = position,
			Animation = new PopupAnimation()
		};
	}

	/// <summary>
	/// The object is first built with the local TransparencyBG.png texture. Once it exists,
	/// AddSetting starts a coroutine on the scene controller that loads
	/// bg_appealtime_popup_explain.png from SrcServer.Image into its UITexture. The scene
	/// controller is used because StartCoroutine needs a MonoBehaviour to run on.
	/// </summary>
	private static VFGameObjectBuilder CreateBackgroundTexture(VFPosition position) {
		var vfGameObjectBuilder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Texture = new VFTexture("TransparencyBG.png")
		};
		vfGameObjectBuilder.AddSetting += (gameObject) => {
			var url = string.Format("{0}/bg_appealtime_popup_explain.png", SrcServer.Image);
			var uiTexture = gameObject.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(url.DrawWWWImageWithSize(uiTexture));
		};
		vfGameObjectBuilder.Position = position;
		vfGameObjectBuilder.Animation = new PopupAnimation();
		return vfGameObjectBuilder;
	}

	private static VFGameObjectBuilder CreateCautionIcon(VFPosition position) {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.CautionIcon,
			Sprite = PopUpAtlas.IconCaution,
			Position = position
		};
	}

	private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position) {
		// Sets the widget pivot to Top after creation, so the charm's position refers to its top
		// edge.
		var vfGameObjectBuilder = new VFGameObjectBuilder(gameObject => {
			var uiWidget = gameObject.GetComponent<UIWidget>();
			uiWidget.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Sprite = sprite,
			Position = position,
			Animation = new CharmRightAnimation(),
		};
		return vfGameObjectBuilder;
	}

	/// <summary>
	/// When isBold is true, the message is wrapped with AddBoldTags. The label is centered, in the
	/// site color and allows two lines.
	/// </summary>
	private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28) {
		var vfLabelbuilder = new VFLabelBuilder() {
			NameAndDepth = Depth.Title,
			Position = position,
			Message = isBold ? message.AddBoldTags() : message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 2,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor()
		};
		return vfLabelbuilder;
	}

	/// <summary>
	/// Like the title label, but never bold and limited to one line.
	/// </summary>
	private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
		var vfLabelbuilder = new VFLabelBuilder() {
			NameAndDepth = Depth.Subtitle,
			Position = position,
			Message = message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor()
		};
		return vfLabelbuilder;
	}


	/// <summary>
	/// Body text is black and allows two lines.
	/// </summary>
	private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
		VFLabelBuilder vfLabelbuilder = new VFLabelBuilder() {
			NameAndDepth = Depth.Label,
			Position = position,
			Message = message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 2,
			Alignment = NGUIText.Alignment.Center,
			FontColor = Color.black
		};
		return vfLabelbuilder;
	}

	/// <summary>
	/// Positive buttons play SE_01, while close buttons play SE_02 and also get a pressed scale-up
	/// effect.
	/// </summary>
	private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null) {
		var vfButtonBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.PositiveButton,
			Sprite = sprite,
			Position = position,
			SE = ResourceSE.SE_01,
		};
		if (action != null) {
			vfButtonBuilder.OnClick += action;
		}
		return vfButtonBuilder;
	}

	private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null) {
		var vfButtonBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = position,
			SE = ResourceSE.SE_02,
		};
		if (action != null) {
			vfButtonBuilder.OnClick += action;
		}
		vfButtonBuilder.AddSetting += (gameObject) => {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return vfButtonBuilder;
	}

	/// <summary>
	/// Values run from 0 for Mask to 8 for CloseButton in declaration order.
	/// </summary>
	private enum Depth : int {

		Mask,

		Background,

		CautionIcon,

		Charm,

		Title,

		Subtitle,

		Label,

		PositiveButton,

		CloseButton,
	}
}
