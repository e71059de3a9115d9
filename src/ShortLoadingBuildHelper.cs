/*
 * Returns an uncreated loading-indicator panel builder made of a display-sized mask, an icon and a
 * rotating text sprite. The caller calls Create on it.
 */
using UnityEngine;
using LANNEZO.Core;
using System;

public static class ShortLoadingBuildHelper
{
	/// <summary>
	/// The icon and the text share this point, so the text turns in place over the icon.
	/// </summary>
	private static readonly VFPosition IconPosition = new VFPosition(189f, -289f, 0f);

	public static IVFPanelBuilder CreatePanelBuilder()
	{
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.LoadingIndicator,
			Children = {
				CreateMask(),
				CreateIcon(),
				CreateText()
			}
		};
	}

	private static IVFGameObjectBuilder CreateMask()
	{
		// A sliced mask sized to the display, cut to whole units by the int casts; it sets no
		// sprite.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			SpriteType = UIBasicSprite.Type.Sliced,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth
		};
	}


	private static IVFGameObjectBuilder CreateIcon()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Icon,
			Sprite = ShortLoadingAtlas.Icon,
			LocalPosition = IconPosition
		};
	}

	private static IVFGameObjectBuilder CreateText()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Text,
			Sprite = ShortLoadingAtlas.Text,
			LocalPosition = IconPosition,
			UpdateRotation = (() => {
				// Scaling by frame time keeps the turn rate at 30 units per second on the z axis
				// whatever the frame rate; at 60 frames per second, each call gives 0.5.
				return new Vector3(
					0,
					0,
					30f * Time.deltaTime
				);
			})
		};
	}

	/// <summary>
	/// The values 0, 1 and 2 follow the declared order and name the children's depths.
	/// </summary>
	public enum Depth
	{
		Mask,
		Icon,
		Text,
	}
}
