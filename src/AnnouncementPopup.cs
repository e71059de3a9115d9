/*
 * Shows an announcement popup. Create first stores the current Unix time as a string in a per-id
 * preference for ids 1 to 3. It then turns off the back key and builds a panel with a mask, a
 * background and a close button. When the background's popup animation ends, a web view loading
 * AnnouncementUrl is created with the background object. The close button clears a flag captured
 * by the panel's IsDestroy check, and the caller's callback runs after the panel is destroyed. Set
 * AnnouncementId and AnnouncementUrl before calling Create.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public class AnnouncementPopup : IMyPagePopup
{
	#region Variable -------------------------------------------------------------------------
	public int AnnouncementId { get; set; }
	public string AnnouncementUrl { get; set; }
	/// <summary>
	/// Values passed as NameAndDepth for the mask, the background and the close button.
	/// </summary>
	private enum Depth { Mask, Background, CloseButton };
	#endregion

	#region Action -------------------------------------------------------------------------
	public void Create(Action afterClosePopup)
	{
		// Any id other than 1, 2 or 3 records no time, but the popup is still built and shown.
		switch (AnnouncementId)
		{
			case 1:
				MyPagePrefs.ShowedAnnouncementPopup1DateAndTime = TimeUtil.GetUnixTime().ToString();
				break;
			case 2:
				MyPagePrefs.ShowedAnnouncementPopup2DateAndTime = TimeUtil.GetUnixTime().ToString();
				break;
			case 3:
				MyPagePrefs.ShowedAnnouncementPopup3DateAndTime = TimeUtil.GetUnixTime().ToString();
				break;
		}

		// The back key is disabled while the popup is up. The close button enables it again.
		VFSceneManager.IsBackKeyEnabled = false;

		CreatePanel(afterClosePopup).Create();
	}

	private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
	{
		// Shared by the close lambda and the IsDestroy lambda, so each panel has its own flag.
		var isExist = true;
		// Clears the flag and turns the back key back on. The panel is removed when IsDestroy
		// next polls it, and then afterClosePopup runs.
		Action close = () =>
		{
			isExist = false;
			VFSceneManager.IsBackKeyEnabled = true;
		};

		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.MyPagePopup;
		builder.Children.Add(CreateMask());
		builder.Children.Add(CreateBackground(close));
		builder.IsDestroy += () =>
		{
			return (!isExist);
		};

		// The callback is called directly, so the caller must pass a non-null action.
		builder.AfterDestroy += () =>
		{
			afterClosePopup();
		};
		return builder;
	}

	private VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center, null, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}

	private VFGameObjectBuilder CreateBackground(Action close)
	{
		// The constructor callback fills this when the background GameObject is made, and the
		// animation-end handler reads it later.
		GameObject background = null;
		return new VFGameObjectBuilder((gameObject) =>
		{ background = gameObject; })
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupLarge,
			Position = new VFPosition(0, 11, 0),
			Animation = new PopupAnimation(),
			OnAnimationEnd = () =>
			{
				// The web view is built only after the open animation finishes, so it appears on a
				// background that has settled.
				CreateAnnouncementWebViewBuilder().Create(background);
			},
			Children =
			{
				CreateCloseButton(close),
			},
		};
	}

	private IVFGameObjectBuilder CreateAnnouncementWebViewBuilder()
	{
		// The web view is 400 by 615, sits 10 units up and is transparent, so the background
		// sprite shows through it.
		var builder = new VFWebViewBuilder()
		{
			Name = "WebView",
			LocalPosition = new VFPosition(0, 10, 0),
			Url = AnnouncementUrl,
			IsTransparent = true,
			UrlScheme = SiteSettings.UrlScheme,
			WebViewHeight = 615f,
			WebViewWidth = 400f,
		};
		// Web view retries are handed to WebViewUtility.Retry.
		builder.OnRetry += WebViewUtility.Retry;
		return builder;
	}

	/// <summary>
	/// The button is a child of the background, so its position (5, -352) is relative to the
	/// background; a click runs the given close action.
	/// </summary>
	private VFButtonBuilder CreateCloseButton(Action closeEvent)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CloseButton;
		builder.Sprite = PopUpAtlas.ButtonPopupClose;
		builder.Position = new VFPosition(5, -352, 0);
		builder.SE = ResourceSE.SE_02;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += closeEvent;
		return builder;
	}
	#endregion
}
