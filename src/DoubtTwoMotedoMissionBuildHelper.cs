/*
 * Builds a mission-clear popup and then the clear animation that follows it. The popup has a mask
 * and a small animated background carrying a charm, a title and an OK button. Pressing OK
 * optionally flags the appeal-time result for destruction, starts ClearAnimation and then closes
 * the popup. ClearAnimation shows an animation panel that stays until the static
 * AnimationDestroyFlag turns true. That happens in the prefab's animation-end handler, which also
 * calls StoryManager.ContinueStory.
 */
using System.Collections;
using UnityEngine;
using System;
using LANNEZO.Core;

public static class DoubtTwoMotedoMissionBuildHelper
{
	/// <summary>
	/// Values are passed as NameAndDepth to the builders below.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Charm,
		Title,
		OKButton,
		AnimationPrefab,
		AnimationMask,
	}

	/// <summary>
	/// Shared by the animation panel's IsDestroy and the prefab's end handler. It is reset each
	/// time that panel is built.
	/// </summary>
	public static bool AnimationDestroyFlag = false;

	public static void CreateDoubtTwoMotedoMissionClearPopup(bool isFromAppealTime = false)
	{
		// CreateCommonBackground takes height then width, so this popup is 272 high and 400 wide.
		// The OK button is 240 by 58.
		var panel = CreatePanel(CreateCommonMask(),
			CreateCommonBackground(272, 400),
			CreateTitleLabel(new VFPosition(0, 90), Message.MotedoMissionClear, SiteSettings.SiteColor.HexToColor(), 22),
			CreateCommonOKButton(
				new VFPosition(6, 7),
				() => { if(isFromAppealTime){ AppealTimeResultBuildHelper.IsDestroy = true; } ClearAnimation(); },
				MotedoMissionAtlas.PopupButton, 240, 58));
		panel.Create();
	}

	/// <summary>
	/// The animation panel is built before SceneDestroyFlag is set.
	/// </summary>
	public static void ClearAnimation()
	{
		CreateClearAnimationMaskPanelBuilder().Create();
		DoubtTwoMotedoMissionScene.SceneDestroyFlag = true;
	}

	/// <summary>
	/// title, okButton and callback are all attached to background, so passing any of them requires
	/// a non-null background.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder okButton = null, Action callback = null)
	{
		bool isExist = true;
		Action close = () => isExist = false;

		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.CommonPopup,
		};

		if(mask != null)
		{
			builder.Children.Add(mask);
		}

		if(background != null)
		{
			builder.Children.Add(background);
		}

		if(title != null)
		{
			background.Children.Add(title);
		}

		if(okButton != null)
		{
			// close is appended after the action already on the button, so a click runs that
			// action first and then lowers isExist.
			okButton.OnClick += close;
			background.Children.Add(okButton);
		}

		if(callback != null)
		{
			background.AfterDestroy += callback;
		}

		builder.IsDestroy = () => !isExist;
		return builder;
	}

	private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = StorySeekGuideAtlas.Mask,
			LocalPosition = new VFPosition(0, 0, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced,
		};
	}

	private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupSmall,
			LocalPosition = new VFPosition(0, 50),
			Height = height,
			Width = width,
			Animation = new PopupAnimation(),
			Children = {
				CreateCharmBuilder(),
			},
		};
	}

	/// <summary>
	/// The default Color() is (0, 0, 0, 0); text is bolded and wraps in a 400 by 200 box of at most
	/// 3 lines.
	/// </summary>
	private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = new Color(), int fontSize = 28)
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.Title,
			Position = position,
			Message = StringUtil.AddBoldTags(message),
			Height = 200,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			Style = FontStyle.Normal,
			MaxLine = 3,
			FontColor = cl,
		};
	}

	/// <summary>
	/// A width or height of 0 or less leaves the builder's own size in place, and a null sprite
	/// falls back to PopUpAtlas.Back.
	/// </summary>
	private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.OKButton,
			Sprite = sprite ?? PopUpAtlas.Back,
			Position = position,
		};
		if(width > 0)
		{
			builder.Width = width;
		}
		if(height > 0)
		{
			builder.Height = height;
		}
		builder.SE = ResourceSE.SE_01;
		if(action != null)
		{
			builder.OnClick += action;
		}
		return builder;
	}

	private static IVFGameObjectBuilder CreateCharmBuilder()
	{
		// A Top pivot makes Position (-146.5, 140) refer to the charm's top edge.
		return new VFGameObjectBuilder(gameObject => {
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
			Position = new VFPosition(-146.5f, 140f, 0),
			Animation = new CharmLeftAnimation(),
		};
	}

	private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder()
	{
		// Without this reset, a true left by an earlier animation would make the new panel's
		// IsDestroy report true at once.
		AnimationDestroyFlag = false;

		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
			Position = new VFPosition(0, 0, 0),
		};

		builder.Children.Add(CreateClearPrefabBuilder());
		builder.Children.Add(CreateAnimationMaskPanel());

		builder.IsDestroy += () => AnimationDestroyFlag;

		return builder;
	}

	private static IVFGameObjectBuilder CreateClearPrefabBuilder()
	{
		var builder = new VFPrefabBuilder(gameObject =>
		{
			var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
			// Hooked before playback starts. The handler sets AnimationDestroyFlag so the panel is
			// removed, and then resumes the story.
			animationController.OnAnimationEnd += () => {
				SessionManager.Story.IsShowIndicator = false;
				SessionManager.Story.IsShowIndicator = true;
				DoubtTwoMotedoMissionScene.IsStartAnimationEnd = false;
				AnimationDestroyFlag = true;
				StoryManager.ContinueStory();
			};
			var anim = gameObject.GetComponentInChildren<Animation>();
			VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(anim));
		}) {
			Prefab = new DoubtTwoMotedoMissionClearPrefab(),
			NameAndDepth = Depth.AnimationPrefab,
			UpdateScale = () => Vector3.one,
		};
		return builder;
	}

	private static IVFPanelBuilder CreateAnimationMaskPanel()
	{
		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.EffectMask,
			Position = new VFPosition(0, 0, 0),
			Children = {
				CreateAnimationMaskBuilder(),
			},
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateAnimationMaskBuilder()
	{
		// Has no sprite and is sized to the display, on the EffectMask panel.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.AnimationMask,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
		};
	}

	private static IEnumerator AnimationCoroutine(Animation animation)
	{
		// After a 0.1 s delay, plays the clip assigned to animation.clip by name; animation.clip
		// must be non-null.
		yield return new WaitForSeconds(0.1f);
		animation.Play(animation.clip.name);
	}
}
