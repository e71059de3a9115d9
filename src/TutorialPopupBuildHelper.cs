/*
 * Builds tutorial popups from shared parts: a mask, an animated background sprite, a message label
 * and an optional OK button. The entry points work out positions, and CreatePanel nests the label
 * and button under the background. The background goes under an extra empty object, and everything
 * is attached to one panel. A static IsExist flag links them: an OK click or Destroy sets it
 * false, the panel's IsDestroy returns its negation, and AfterDestroy sets it true again.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用ポップアップ
/// </summary>
public static class TutorialPopupBuildHelper
{
	#region Class variable

	private enum Depth
	{
		Mask = 0,
		Background,
		Title,
		Label,
		OKButton,
		NGButton,
		OtherButton,
		ButtonLabel,
		CloseButton,
		CautionIcon,
		CharmKnigtLeft
	}

	/// <summary>
	/// Shared by every popup built here, so Destroy or any OK click marks every open popup from
	/// this helper for removal.
	/// </summary>
	private static bool IsExist = true;

	#endregion

	#region Class method

	public static void CreateTutorialOKPopup(
		LANNEZO.Core.VFPosition position,
		int height,
		LANNEZO.Core.IVFMessage message,
		int fontSize = 20,
		System.Action callback = null,
		int adjustHeight = 0,
		LANNEZO.Core.IVFTexture popupMaskTexture = null)
	{
		IsExist = true;

		var okButtonHeight = 124;
		// Height is fontSize plus 7 per text line, plus 124 for the button area. For a two-line
		// message at size 20, that is 2 × 27 + 124 = 178. The background center is then
		// DisplayBottom + 120 + 89.
		var backGroundHeight = CountLineLength(message.Message) * (fontSize + 7) + okButtonHeight;
		var backGroundY = 120;
		var backGroundPositionY = ScreenUtil.DisplayBottom + backGroundY + backGroundHeight / 2;

		var messageY = 30;
		// Both this and the background center add DisplayBottom + 120 + height/2, then this adds
		// 30. The label center is therefore 30 above the background center.
		var messagePositionY = ScreenUtil.DisplayBottom
			+ backGroundY
			+ (backGroundHeight / 2 + messageY);

		// The background center minus height/2 is its bottom edge, and the button sits 35 above
		// it. With 178, that gives DisplayBottom + 209 − 89 + 35 = DisplayBottom + 155.
		var okPositionY = backGroundPositionY -backGroundHeight / 2 + 35;

		// テクスチャを指定されていなければ通常の透明なマスク
		if (popupMaskTexture == null) {

			// The two branches differ only in the mask: an atlas sprite when no texture is given,
			// otherwise a texture mask. adjustHeight moves the background, label and button
			// together.
			CreatePanel(
				CreateMask(PopUpAtlas.BgTutorialMask),
				CreateBackground (new LANNEZO.Core.VFPosition (0, backGroundPositionY + adjustHeight, 0), backGroundHeight, 400),
				null, // title
				CreateLabel (new LANNEZO.Core.VFPosition (0, messagePositionY + adjustHeight, 0), backGroundHeight, message, fontSize),
				CreateOKButton (new LANNEZO.Core.VFPosition (0, okPositionY + adjustHeight, 0), null, callback, 130, 52))
				.Create ();
		} else {
			CreatePanel(
				CreateTextureMask(popupMaskTexture),
				CreateBackground (new LANNEZO.Core.VFPosition (0, backGroundPositionY + adjustHeight, 0), backGroundHeight, 400),
				null, // title
				CreateLabel (new LANNEZO.Core.VFPosition (0, messagePositionY + adjustHeight, 0), backGroundHeight, message, fontSize),
				CreateOKButton (new LANNEZO.Core.VFPosition (0, okPositionY + adjustHeight, 0), null, callback, 130, 52))
				.Create ();
		}
	}

	public static int CountLineLength(string s)
	{
		// Counts newlines plus one, because removing each "\n" shortens the string by one. "a\nb"
		// gives 3 − 2 + 1 = 2, an empty string gives 1, and a null string throws.
		return s.Length - s.Replace("\n", string.Empty).Length + 1;
	}

	/// <summary>
	/// チュートリアルのポップアップ
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="height">Height.</param>
	/// <param name="message">Message.</param>
	/// <param name="callback">Callback.</param>
	public static void CreateTutorialTD07Popup (LANNEZO.Core.VFPosition position, int height, LANNEZO.Core.IVFMessage message, System.Action callback = null)
	{
		// Passes no mask or OK button and does not set IsExist itself. The popup closes only when
		// IsExist is cleared elsewhere, such as by Destroy, and it relies on the AfterDestroy
		// reset to start visible.
		CreatePanel(
			null,
			CreateBackground (position, height, 400),
			null, // title
			CreateLabel (position, height, message, 20),
			null, // okButton
			callback
		)
		.Create ();
	}

	/// <summary>
	/// アクションの打消
	/// </summary>
	public static void Destroy ()
	{
		IsExist = false;
	}

	#endregion

	#region Common parts

	/// <summary>
	/// Title, label, button, callback and icon are all attached to background, so background must
	/// be non-null whenever any of them is given.
	/// </summary>
	private static LANNEZO.Core.IVFGameObjectBuilder CreatePanel (
		LANNEZO.Core.VFGameObjectBuilder mask,
		LANNEZO.Core.VFGameObjectBuilder background,
		LANNEZO.Core.VFLabelBuilder title = null,
		LANNEZO.Core.VFLabelBuilder label = null,
		LANNEZO.Core.VFButtonBuilder okButton = null,
		System.Action callback = null,
		LANNEZO.Core.VFGameObjectBuilder Icon = null)
	{
		// ポップアップパネルの削除設定
		System.Action deleteAnchon = new System.Action (() => {
			IsExist = false;
		});

		LANNEZO.Core.VFPanelBuilder panelBuilder = new LANNEZO.Core.VFPanelBuilder ();
		panelBuilder.NameAndDepth = PanelDepth.TutorialPopup;

		// This child has no name, depth or size set. The background becomes its only child, while
		// the mask is added to the panel directly.
		var charmBuilder = new LANNEZO.Core.VFGameObjectBuilder (); //チャーム描画用
		panelBuilder.Children.Add (charmBuilder);

		// マスク生成
		if (mask != null) {
			panelBuilder.Children.Add (mask);
		}

		// 背景生成
		if (background != null) {
			charmBuilder.Children.Add (background);
		}

		// タイトル文字生成
		if (title != null) {
			background.Children.Add (title);
		}

		// 説明文字生成
		if(label != null) {
			background.Children.Add (label);
		}



		if (okButton != null) {
			// Closing on click is wired only when a button exists. Without one, the popup depends
			// on Destroy.
			okButton.OnClick += deleteAnchon;
			background.Children.Add (okButton);
		}

		// 削除したときに呼ばれるコールバックを設定
		if (callback != null) {
			// Only CreateTutorialTD07Popup passes a callback here. The OK popup passes its
			// callback to the button's OnClick instead.
			background.AfterDestroy += callback;
		}

		//アイコン系があったら呼び出す感じ
		if(Icon != null){
			background.Children.Add (Icon);
		}

		// ポップアップ削除設定
		panelBuilder.IsDestroy += (() => !IsExist);

		panelBuilder.AfterDestroy += (() => {
			IsExist = true;
		});

		return panelBuilder;
	}

	private static LANNEZO.Core.VFGameObjectBuilder CreateMask (LANNEZO.Core.IVFSprite sprite = null)
	{
		LANNEZO.Core.VFGameObjectBuilder gameObjectBuilder = new LANNEZO.Core.VFGameObjectBuilder ();
		gameObjectBuilder.NameAndDepth = Depth.Mask;

		if (sprite != null) {
			gameObjectBuilder.Sprite = sprite;
		}

		gameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition (0, 0, 0);
		// The sprite mask is sliced and sized from ScreenUtil. CreateTextureMask instead uses the
		// configured base width and height.
		gameObjectBuilder.Height = ScreenUtil.MaskHeight;
		gameObjectBuilder.Width = ScreenUtil.MaskWidth;
		gameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;

		return gameObjectBuilder;
	}

	private static LANNEZO.Core.VFGameObjectBuilder CreateTextureMask (LANNEZO.Core.IVFTexture texture = null)
	{
		LANNEZO.Core.VFGameObjectBuilder gameObjectBuilder = new LANNEZO.Core.VFGameObjectBuilder ();
		gameObjectBuilder.NameAndDepth = Depth.Mask;

		if (texture != null) {
			gameObjectBuilder.Texture = texture;
		}

		gameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition (0, 0, 0);
		gameObjectBuilder.Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight;
		gameObjectBuilder.Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth;

		return gameObjectBuilder;
	}

	private static LANNEZO.Core.VFGameObjectBuilder CreateBackground (LANNEZO.Core.VFPosition position, int height, int width)
	{
		return new LANNEZO.Core.VFGameObjectBuilder () {
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgTutorial,
			Position = position,
			Height = height,
			Width = width,
			SpriteType = UIBasicSprite.Type.Sliced,
			Animation = new PopupAnimation ()
		};
	}

	private static LANNEZO.Core.VFLabelBuilder CreateTitleLabel (LANNEZO.Core.VFPosition position, LANNEZO.Core.IVFMessage message,
		Color cl = default(Color), int fontSize = 28)
	{
		return new LANNEZO.Core.VFLabelBuilder () {
			NameAndDepth = Depth.Title,
			Position = position,
			Message = new LANNEZO.Core.VFMessage ("[b]" + message.Message),
			Height = 200,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 3,
			FontColor = cl
		};
	}

	private static LANNEZO.Core.VFLabelBuilder CreateLabel (LANNEZO.Core.VFPosition position, int height, LANNEZO.Core.IVFMessage message, int fontSize = 20)
	{
		// The text gets NGUI's [b] bold prefix, and SpacingY of 7 matches the 7 per line added in
		// the height calculation.
		return new LANNEZO.Core.VFLabelBuilder () {
			NameAndDepth = Depth.Label,
			Position = position,
			Message = new LANNEZO.Core.VFMessage ("[b]" + message.Message),
			Height = height,
			Width = 380,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			SpacingY = 7
		};
	}

	/// <summary>
	/// OKボタン生成
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="message">Message.</param>
	/// <param name="action">Action.</param>
	private static LANNEZO.Core.VFButtonBuilder CreateOKButton (LANNEZO.Core.VFPosition position, LANNEZO.Core.IVFMessage message, System.Action action = null, int width = 150, int height = 50)
	{
		LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder ();
		builder.NameAndDepth = Depth.OKButton;
		builder.Sprite = PopUpAtlas.ButtonPopupOK;
		builder.Position = position;
		builder.AddSetting += gameObject => {
			ButtonUtility.PressedScaleUpEffect (gameObject);
		};

		// A width or height of zero or less leaves the builder's own value unchanged. The OK popup
		// passes 130 by 52.
		if (width > 0) {
			builder.Width = width;
		}

		if (height > 0) {
			builder.Height = height;
		}

		builder.SE = ResourceSE.SE_01;

		// The OK popup passes a null message, so its button gets no label child.
		if (message != null) {
			builder.Children.Add (CreateButtonLabel (message));
		}

		if (action != null) {
			builder.OnClick += action;
		}

		return builder;
	}

	/// <summary>
	/// ボタン用ラベル生成
	/// </summary>
	private static LANNEZO.Core.VFLabelBuilder CreateButtonLabel (LANNEZO.Core.IVFMessage message)
	{
		return new LANNEZO.Core.VFLabelBuilder () {
			NameAndDepth = Depth.ButtonLabel,
			Height = 50,
			Width = 300,
			Message = message,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 2,
			LocalPosition = new LANNEZO.Core.VFPosition (0, 0, 0),
		};
	}


	#endregion
}
