/*
 * Shows a replay confirmation popup: a full-screen mask behind a background that carries a charm
 * and OK and reselect buttons. A local isExist flag, captured by the close action, drives the
 * panel's IsDestroy check. The OK button runs the caller's callback and then close, while reselect
 * runs only close. The background texture changes for the sequel season.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EventStorySelectionReplayAttentionBuildHelper
{
	enum Depth
	{
		Mask,
		Background,
		Charm,
		EpisodeName,
		NGButton,
		OKButton,
		Label,
	}

	public static void Create(Action callback)
	{
        CreateReplayStartPanel(callback).Create();
	}

    private static IVFGameObjectBuilder CreateReplayStartPanel(Action callback)
	{
		// Shared by the close action and the IsDestroy check, so calling close makes IsDestroy
		// report true.
		bool isExist = true;
		Action close = () => {
			isExist = false;
		};
		VFPanelBuilder builder = new VFPanelBuilder ();
		builder.NameAndDepth = PanelDepth.CommonPopup;
		builder.Children.Add (CreateMask ());
		builder.Children.Add (CreateReplayStartBackground (callback, close));
		builder.IsDestroy += () => {
			return !isExist;
		};
		return builder;
	}

	/// <summary>
	/// The mask is 100 units wider and taller than the base resolution, so it still covers the
	/// screen edges.
	/// </summary>
	private static VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			LocalPosition = new VFPosition(0,0),
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100,
		};
	}

	private static VFGameObjectBuilder CreateReplayStartBackground(Action callback, Action close)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.Background;
		builder.Texture = EventStorySelectionAttentionAtlas.ReplayConFirmPopupBackground;

		// Sequel seasons swap in their own background, and every other season keeps the default.
		if (SessionManager.Story.SeasonId == SeasonId.Sequel) {
			builder.Texture = EventStorySelectionAttentionAtlas.ReplayConFirmPopupBackgroundSequel;
		}

		builder.LocalPosition = new VFPosition(0, 26);
		builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateCharm ());
		// Combining the delegates runs the caller's callback first, then close.
		builder.Children.Add (CreateOKButton (callback + close));
		builder.Children.Add(CreateReselectButton(close));
		return builder;
	}

    private static VFLabelBuilder CreateMessage(IVFMessage message, VFPosition position, int fontSize, int height = 100)
	{
		return new VFLabelBuilder() {
			NameAndDepth = Depth.Label,
			LocalPosition = position,
			Message = message,
			Width = 400,
			Height = height,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			Alignment = NGUIText.Alignment.Center,
			SpacingY = fontSize / 5,
		};
	}

	private static VFGameObjectBuilder CreateCharm()
	{
		return new VFGameObjectBuilder(gameObject =>
		                               {
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			// A top pivot makes the charm's position and animation work from its top edge.
			widget.pivot = UIWidget.Pivot.Top;
		}){
			NameAndDepth = Depth.Charm,
			Sprite = EventStorySelectionAttentionAtlas.Charm,
			Position = new VFPosition(146.5f, 238f, 0f),
			Animation = new CharmRightAnimation(),

		};
	}
	
	private static VFButtonBuilder CreateOKButton(Action action)
	{
		VFButtonBuilder builder = new VFButtonBuilder ();
		builder.NameAndDepth = Depth.OKButton;
		builder.Sprite = EventStorySelectionAttentionAtlas.ButtonOK;
		builder.Position = new VFPosition (-69, -151);
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += action;
		return builder;
	}
	
	private static VFButtonBuilder CreateReselectButton(Action action)
	{
		VFButtonBuilder builder = new VFButtonBuilder ();
		builder.NameAndDepth = Depth.NGButton;
		builder.Sprite = EventStorySelectionAttentionAtlas.ButtonNG;
		builder.Position = new VFPosition(74, -151);
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += action;
		return builder;
	}
}
