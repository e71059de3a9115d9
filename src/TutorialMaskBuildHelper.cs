/*
 * Builds a mask panel with one child object per TutorialMaskDto. Each child takes its position,
 * width and height from its dto and gets a texture only when the dto has one. Create, Destroy and
 * the panel's AfterDestroy share a static IsDestroy flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルのマスク
/// </summary>
public static class TutorialMaskBuildHelper
{

	#region Class variable

	private enum Depth
	{
		Mask = 0,
	}

	private static bool IsDestroy = false;

	#endregion

	#region Class method

	public static void Create (IList<TutorialMaskDto> maskDtoList)
	{
		IsDestroy = false;

		CreatePanel (maskDtoList).Create ();
	}

	public static void Destroy ()
	{
		IsDestroy = true;
	}

	private static LANNEZO.Core.IVFPanelBuilder CreatePanel (IList<TutorialMaskDto> maskDtoList)
	{
		LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder ();
		builder.NameAndDepth = PanelDepth.TutorialMask;

		// Children are added inside the AddSetting callback, so the list is enumerated when that
		// callback runs, not when CreatePanel returns. An empty list leaves the panel with no mask
		// objects.
		builder.AddSetting += (gameObject) => {

			foreach (var maskDto in maskDtoList) {
				builder.Children.Add (CreateMaskBuilder (maskDto));
			}
		};

		builder.IsDestroy += () => IsDestroy;

		builder.AfterDestroy += (() => {
			IsDestroy = false;
		});

		return builder;
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreateMaskBuilder (TutorialMaskDto maskDto)
	{
		LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.Mask;
		builder.Position = maskDto.MaskPosition;
		builder.Width = maskDto.MaskWidth;
		builder.Height = maskDto.MaskHeight;

		// テクスチャを指定されている場合はセット
		if (maskDto.MaskTexture != null) {
			builder.Texture = maskDto.MaskTexture;
		}

		return builder;
	}

	#endregion

}
