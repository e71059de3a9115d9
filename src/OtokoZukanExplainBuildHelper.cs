/*
 * Builds a pop-up made of a screen-covering mask and an animated explanation background that holds
 * a close button. Closing works through a flag that the close action and the panel's IsDestroy
 * both capture. Clicking the button clears the flag, and the panel then reports that it should be
 * destroyed. Each Create call gets its own flag, so separate pop-ups close independently.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Pop-up explaining the otoko and onna zukan. The explanation image is a downloaded texture; the
/// close button removes the pop-up.
/// </summary>
public static class OtokoZukanExplainBuildHelper
{
	/// <summary>
	/// In declaration order these are 0, 1 and 2, so the close button takes the highest depth
	/// value.
	/// </summary>
	enum Depth
	{
		Mask,
		Background,
		CloseButton,
	}

	/// <summary>
	/// Create this instance.
	/// </summary>
	public static void Create()
	{
		CreatePanel().Create();
	}

	private static IVFGameObjectBuilder CreatePanel()
	{
		var isExist = true;
		// isExist is captured by this lambda and by IsDestroy below, so the button click reaches
		// the panel only through this shared variable.
		Action close = () => { isExist = false; };

		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.CommonPopup,
			IsDestroy = () => !isExist,
			Children =
			{
				CreateMask(),
				CreateBackground(close),
			}
		};
	}

	private static VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			LocalPosition = new VFPosition(0, 0, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}

	private static VFGameObjectBuilder CreateBackground(Action close)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture = OtokoZukanTexture.ZukanExplanationBackground,
			LocalPosition = new VFPosition(0, 11, 0),
			Animation = new PopupAnimation(),
			Children =
			{
				CreateCloseButton(close),
			}
		};
	}

	private static VFButtonBuilder CreateCloseButton(Action close)
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
			LocalPosition = new VFPosition(5, -352, 0),
			SE = ResourceSE.SE_02,
		};
		// The press effect is added to the builder's settings, and the close action is added
		// separately to OnClick.
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += close;
		return builder;
	}
}
