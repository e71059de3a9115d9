/*
 * Builds and shows the popup explaining event ranking: a mask and a slim background holding a
 * scroll view with one tall image, a close button and a charm sprite. Create builds the panel tree
 * and creates it at once. Closing uses a captured flag that starts true, which the close click
 * clears and IsDestroy checks by negation.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class WhatsEventRankingBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		Body,
		Charm,
		CloseButton
	}

	/// <summary>
	/// Visible height of the scroll view.
	/// </summary>
	private const int ScrollViewHeight = 535;

	/// <summary>
	/// Used as both the top and bottom margin of the scroll view.
	/// </summary>
	private const int ImageHeight = 880;

	public static void Create()
	{
		CreatePanel().Create();
	}

	private static IVFGameObjectBuilder CreatePanel()
	{
		// Inverted compared with the sibling helpers: true while open. IsDestroy returns true only
		// after close sets it to false.
		bool isExist = true;
		Action close = delegate
		{
			isExist = false;
		};
		VFPanelBuilder panelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.CommonPopup
		};
		panelBuilder.Children.Add(CreateMask());
		panelBuilder.Children.Add(CreateBackground(close));
		panelBuilder.IsDestroy += () => !isExist;
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateMask()
	{
		// Adds 100 to the configured base width and height, so the mask reaches a little past the
		// base screen size.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100
		};
	}

	private static IVFGameObjectBuilder CreateBackground(Action close)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgCommonPopupBaseSlim,
			LocalPosition = new VFPosition(0f, 11f),
			Animation = new PopupAnimation(),
			Children = 
			{
				CreateScrollViewBuilder(),
				CreateCloseButton(close),
				CreateCharmBuilder()
			}
		};
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		// Dragging uses DragEffect.None, so the scroll view has no drag effect at its ends.
		return new VFScrollViewBuilder
		{
			NameAndDepth = PanelDepth.PopupControl,
			Width = 328,
			LocalPosition = new VFPosition(5f, 1f),
			Height = ScrollViewHeight,
			MarginTop = ImageHeight,
			MarginBottom = ImageHeight,
			DragEffect = UIScrollView.DragEffect.None,
			Children = 
			{
				CreateBodyImage()
			}
		};
	}

	private static IVFGameObjectBuilder CreateBodyImage()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Body,
			Texture = EventRankingTexture.WhatEventRankingPopup,
			LocalPosition = new VFPosition(0f, -172.5f, 0f)
		};
	}

	private static IVFGameObjectBuilder CreateCharmBuilder()
	{
		// Sets the widget pivot to Top when the object is set up, so LocalPosition (143, 245)
		// places the charm's top edge.
		return new VFGameObjectBuilder((Action<GameObject>)delegate(GameObject gameObject)
		{
			UIWidget component = gameObject.GetComponent<UIWidget>();
			component.pivot = UIWidget.Pivot.Top;
		})
		{
			NameAndDepth = Depth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmBishopRight,
			LocalPosition = new VFPosition(143f, 245f, 0f),
			Animation = new CharmRightAnimation()
		};
	}

	private static IVFGameObjectBuilder CreateCloseButton(Action action)
	{
		VFButtonBuilder closeButtonBuilder = new VFButtonBuilder();
		closeButtonBuilder.NameAndDepth = Depth.CloseButton;
		closeButtonBuilder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
		closeButtonBuilder.LocalPosition = new VFPosition(5f, -312f, 0f);
		// Passes the press effect as a method group, while the other helpers wrap it in a
		// delegate.
		closeButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		closeButtonBuilder.SE = ResourceSE.SE_02;
		closeButtonBuilder.OnClick += action;
		return closeButtonBuilder;
	}
}
