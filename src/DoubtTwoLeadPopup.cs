/*
 * Builds a modal popup with a full-screen mask and an animated background that holds a remotely
 * loaded image, a start button and a close button. A local flag, captured by both the close action
 * and the panel's IsDestroy, is what tears the panel down. The close button runs the optional
 * callback and then flips that flag. The start button instead writes story-map fields into
 * SessionManager and moves to the story map scene.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class DoubtTwoLeadPopup : IMyPagePopup
{
	/// <summary>
	/// Each member is passed as NameAndDepth to one child builder, taking its declaration-order
	/// value, from Mask = 0 to CloseButton = 5.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		LeadPopupBackground,
		Label,
		CheckButton,
		CloseButton,
	}

	/// <summary>
	/// afterClosePopup may be null; only the close button invokes it, never the start button.
	/// </summary>
	public void Create(Action afterClosePopup = null)
	{
		var panelBuilder = CreatePanelBuilder(afterClosePopup);
		panelBuilder.Create();
	}

	private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
	{
		// isExist is captured by both close and IsDestroy, so the two share one flag, and each
		// Create call gets a fresh one.
		var isExist = true;
		Action close = () => isExist = false;

		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.MyPagePopup,
			Children = {
				CreateMask(),
				CreateBackground(close, afterClosePopup),
			},
			IsDestroy = () => !isExist,
		};

		return builder;
	}

	private VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			LocalPosition = new VFPosition(0, 16, 0),
			Sprite = PopUpAtlas.BgPopupLarge,
			Animation = new PopupAnimation(),
			Children = {
				CreateCampaignBackground(),
				CreateCloseButton(close, afterClosePopup),
			},
		};
	}

	private VFGameObjectBuilder CreateCampaignBackground()
	{
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.LeadPopupBackground,
			LocalPosition = new VFPosition(0, 0, 0),
			Texture = new VFTexture("TransparencyBG.png"),
		};

		// The builder starts with a local texture; once the GameObject exists, its UITexture and
		// the remote URL are handed to ImageUtil.DrawWWWImageWithSize, run as a coroutine on the
		// scene controller.
		builder.AddSetting += delegate(GameObject gameObject) {
			var url = SrcServer.Image + "/bg_doubt_2_lead_popup_base.png";
			var uiTexture = gameObject.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, uiTexture));
		};

		// The start button is a child of this image, so its (0, -270) position is measured from
		// the image's origin.
		builder.Children.Add(CreateDoubtTwoStartButton());

		return builder;
	}

	private VFButtonBuilder CreateDoubtTwoStartButton()
	{
		var buttonBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.CheckButton,
			Texture = new VFTexture("whiteBG.png"),
		};
		buttonBuilder.AddSetting += delegate(GameObject gameObject) {
			var url = SrcServer.Image + "/button_doubt_2_lead_popup_start.png";
			var uiTexture = gameObject.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, uiTexture));
		};

		buttonBuilder.LocalPosition = new VFPosition(0, -270f, 0);
		buttonBuilder.SE = ResourceSE.SE_01;
		// AddSetting is a multicast delegate, so both the image loader above and the scale effect
		// run on the created button.
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// All four StoryMap fields are written before Scene.StoryMap.Move(); this handler neither
		// calls close nor runs afterClosePopup.
		buttonBuilder.OnClick += delegate {
			SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
			SessionManager.StoryMap.IsClearAnimationPlayed = false;
			SessionManager.StoryMap.EpisodeId = 10;
			SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = true;
			Scene.StoryMap.Move();
		};
		return buttonBuilder;
	}

	private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
	{
		var buttonBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			LocalPosition = new VFPosition(5f, -367f, 0),
		};
		buttonBuilder.SE = ResourceSE.SE_02;
		buttonBuilder.AddSetting += delegate(GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		// The callback runs before close(), so while it executes the panel's IsDestroy still
		// reports false.
		buttonBuilder.OnClick += delegate {
			if(afterClosePopup != null)
			{
				afterClosePopup();
			}
			close();
		};
		return buttonBuilder;
	}
}
