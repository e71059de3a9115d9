/*
 * Builds a full-screen panel that shows appeal-time images: a character texture (only in some
 * cases), a comment texture placed offscreen, a tap marker and a tap area covering the whole
 * display. Create resets the shared static state and then builds the panel. Builder callbacks
 * store the created character and letter objects in Character and Letter so other code can reach
 * them. Tapping the area sets the static IsDestroy flag and opens the result screen. The panel's
 * destroy condition reads that flag, and AfterDestroy clears it and both object references.
 */
using UnityEngine;
using LANNEZO.Core;

public class DoubtThreeAppealTimeImageBuildHelper {

	public static GameObject Character;

	public static GameObject Letter;

	private static bool IsDestroy { get; set; }

	public static void Create() {
		// State is static and shared across panels, so it is reset first; the new panel's destroy
		// condition then starts false, and references to objects from an earlier panel are not
		// kept.
		IsDestroy = false;
		Character = null;
		Letter = null;

		var panelBuilder = CreateAppealTimeImagePanel();
		panelBuilder.Create();
	}

	private static IVFPanelBuilder CreateAppealTimeImagePanel() {
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.AppealTimeImage;

		// The character image is added only when QuestionType is 2 or the result is a normal
		// excellent; otherwise the panel holds just the letter, the tap marker and the tap area.
		if (SessionManager.DoubtThreeAppealTime.QuestionType == 2 || SessionManager.DoubtThreeAppealTime.IsNormalExcellent) {
			panelBuilder.Children.Add(CreateCharaImageBuilder());
		}
		panelBuilder.Children.Add(CreateLetterBuilder());
		panelBuilder.Children.Add(CreateTapButtonObjectBuilder());
		panelBuilder.Children.Add(CreateTapToNextAreaBuilder());
		// The destroy condition reads the static flag, which only the tap area's click sets to
		// true.
		panelBuilder.IsDestroy += () => IsDestroy;
		// Clears the shared state after destruction so Character and Letter no longer refer to
		// destroyed objects.
		panelBuilder.AfterDestroy += () => {
			IsDestroy = false;
			Character = null;
			Letter = null;
		};
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateCharaImageBuilder() {
		return new VFGameObjectBuilder(gameObject => {
			Character = gameObject;
		}) {
			NameAndDepth = Depth.Character,
			Texture = new DlTexture(SessionManager.DoubtThreeAppealTime.CharaImageFileName),
			LocalPosition = new VFPosition(0.0f, 0.0f),
		};
	}

	/// <summary>
	/// The comment texture starts at ScreenUtil.OffscreenPosition; the callback exposes the created
	/// object through Letter.
	/// </summary>
	private static IVFGameObjectBuilder CreateLetterBuilder() {
		return new VFGameObjectBuilder(gameObject => {
			Letter = gameObject;
		}) {
			NameAndDepth = Depth.Letter,
			Texture = new DlTexture(SessionManager.DoubtThreeAppealTime.CommentFileName),
			LocalPosition = ScreenUtil.OffscreenPosition
		};
	}

	private static IVFGameObjectBuilder CreateTapButtonObjectBuilder() {
		// The marker sits at x 189, y -434 + 44 = -390, and plays ButtonEffectAnimation.
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.TapObject,
			Sprite = AppealTimeAtlas.TapButton,
			Animation = new ButtonEffectAnimation(),
			LocalPosition = new VFPosition(189.0f, -434.0f + 44.0f)
		};
	}

	private static IVFGameObjectBuilder CreateTapToNextAreaBuilder() {
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = Depth.Button;
		// The size is cast to int, so a display size such as 1136.5 becomes 1136.
		buttonBuilder.Height = (int)ScreenUtil.DisplayHeight;
		buttonBuilder.Width = (int)ScreenUtil.DisplayWidth;
		buttonBuilder.LocalPosition = new VFPosition(VFPositionType.Center);
		// Flags the result animation for destruction and marks this panel for destruction before
		// the result screen is built.
		buttonBuilder.OnClick += () => {
			DoubtThreeAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
			IsDestroy = true;
			DoubtThreeAppealTimeResultBuildHelper.Create();
		};
		return buttonBuilder;
	}

	/// <summary>
	/// Values run from 0 to 3 in declaration order and are used as each child's NameAndDepth.
	/// </summary>
	private enum Depth : int {

		Character,

		Letter,

		TapObject,

		Button,
	}
}
