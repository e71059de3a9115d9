/*
 * Builds a popup that lists characters as nameplate buttons in a vertical scroll view and reports
 * the chosen one. Create assembles a builder tree and builds it at once: a panel holds a mask
 * sized from ScreenUtil and a background, and the background holds the close button, the scroll
 * view, a base texture and a header. One close action is passed down to every button; it only sets
 * a flag that the panel reads through IsDestroy. A character button calls select with its entry
 * and then close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class MatchingCharaSelectPopupBuildHelper
{
	public static void Create(IList<MatchingCharaDto> charaList, Action<MatchingCharaDto> select)
	{
		CreatePanelBuilder(charaList, select).Create(null);
	}

	static IVFGameObjectBuilder CreatePanelBuilder(IList<MatchingCharaDto> charaList, Action<MatchingCharaDto> select)
	{
        // Captured by the close lambda and by the IsDestroy handler, so closing just flips this
        // flag for the panel to read.
        var isDestroy = false;

		var panel = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.CommonPopup,
			Children =
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(charaList, () => isDestroy = true, select)
			}
		};
		// Reads false until the close button or a character button has run close.
		panel.IsDestroy += () => isDestroy;
		return panel;
	}

	static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
		};
	}

	static IVFGameObjectBuilder CreateBackgroundBuilder(IList<MatchingCharaDto> charaList, Action close, Action<MatchingCharaDto> select)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupLarge,
			LocalPosition = new VFPosition(0, 11, 0),
			Animation = new PopupAnimation(),
			Children =
			{
				CreateCloseButtonBuilder(close),
				CreateScrollViewParentBuilder(charaList, close, select),
				CreatePopupBaseBuilder(),
				CreateHeaderBuilder(),
			}
		};
	}

	static IVFGameObjectBuilder CreatePopupBaseBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.PopupBase,
			Texture = MatchingTexture.GradeListPopup
		};
	}
	
	static IVFGameObjectBuilder CreateScrollViewParentBuilder(IList<MatchingCharaDto> charaList, Action close, Action<MatchingCharaDto> select)
	{
		return new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(0, -43, 0),
			NameAndDepth = Depth.ScrollViewParent,
			Children =
			{
				CreateScrollViewBuilder (charaList, close, select)
			}
		};
	}

	static IVFGameObjectBuilder CreateScrollViewBuilder(IList<MatchingCharaDto> charaList, Action close, Action<MatchingCharaDto> select)
	{
		// With DisableDragIfFits, a list whose rows fit in the 533-unit height does not scroll.
		var scrollView = new VFScrollViewBuilder
		{
			NameAndDepth = PanelDepth.PopupControl,
			Width = 400,
			Height = 533,
			DragEffect = UIScrollView.DragEffect.None,
			DisableDragIfFits = true
		};
		// One row per entry, top-down: with TopPositionY 225 and SpaceY 80, entries 0, 1 and 2 sit
		// at y 225, 145 and 65. An empty list yields an empty scroll view.
		for (var i = 0; i < charaList.Count; i++)
		{
			scrollView.Children.Add(CreateColliderBuilder(charaList[i], TopPositionY - SpaceY * i, close, select));
		}
		return scrollView;
	}

	static IVFGameObjectBuilder CreateColliderBuilder(MatchingCharaDto chara, float positionY, Action close, Action<MatchingCharaDto> select)
	{
		// Rows are 80 high, equal to SpaceY, so consecutive rows touch without overlapping.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Tranparent,
			Height = 80,
			Width = 400,
			LocalPosition = new VFPosition(0, positionY, 0),
			Children =
			{
				CreateCharaButtonBuilder (chara, close, select)
			}
		};
	}

	static IVFGameObjectBuilder CreateHeaderBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Header,
			Texture = MatchingTexture.CharaSelectHeader,
			LocalPosition = new VFPosition(0, 264.5f, 0)
		};
	}

	static IVFGameObjectBuilder CreateCharaButtonBuilder(MatchingCharaDto chara, Action close, Action<MatchingCharaDto> select)
	{
		var button = new VFButtonBuilder
		{
			NameAndDepth = Depth.CharaNameplate,
			Texture = chara.CharaNameplate,
			SE = ResourceSE.SE_01
		};
		button.AddSetting += gameObject =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
			// Lets a drag that starts on a nameplate scroll the list instead of being taken by the
			// button.
			gameObject.AddComponent<UIDragScrollView>();
		};
		button.OnClick += () =>
		{
			// select runs before close, so the caller handles the choice while the flag is still
			// false.
			select(chara);
			close();
		};
		return button;
	}

	static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
	{
		var button = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			LocalPosition = new VFPosition(5, -352, 0)
		};
		button.AddSetting += ButtonUtility.PressedScaleUpEffect;
		button.SE = ResourceSE.SE_02;
		// This button only closes; select is never called from here.
		button.OnClick += close;
		return button;
	}

	/// <summary>
	/// Used as NameAndDepth for the popup's parts. The declared order gives each member an
	/// increasing underlying value.
	/// </summary>
	enum Depth
	{
		Mask,
		Background,
		ScrollViewParent,
		PopupBase,
		Header,
		Tranparent,
		CharaNameplate,
		CloseButton,
	}

    private const float TopPositionY = 225;
	private const float SpaceY = 80;

}
