/*
 * Shows a modal popup over a full-display dark mask, holding a web page and a close button. Create
 * turns the back key off and builds the panel. The panel polls a flag that only the close button's
 * action sets, and that action also turns the back key back on. The web view is not built with the
 * rest of the tree: it is created under the popup base once the base's popup animation has
 * finished.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

/// <summary>
/// バーゲンセールページ注意画像WebView作成ヘルパ
/// </summary>
public static class BargainAttentionWebViewBuildHelper
{
	/// <summary>
	/// Values serve as child names and draw depths, so later members draw above earlier ones: mask,
	/// base, web view, close button.
	/// </summary>
	private enum Depth
	{
		Mask,
		Base,
		WebView,
		CloseButton,
	}

	/// <summary>
	/// 注意画像表示の作成
	/// </summary>
	public static void Create()
	{
		VFSceneManager.IsBackKeyEnabled = false;
		CreateAttentionPanel().Create(null);
	}

	/// <summary>
	/// 注意画像表示パネル作成ヘルパ
	/// </summary>
	private static IVFPanelBuilder CreateAttentionPanel()
	{
		bool isDestroy = false;
		// Close sets a flag, which the panel polls through IsDestroy, and turns the back key back on.
		Action close = () =>
		{
			isDestroy = true;
			VFSceneManager.IsBackKeyEnabled = true;
		};
		return new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.AttentionWebView,
			Children =
			{
				CreateMaskBuilder(),
				CreateBaseBuilder(close),
			},
			IsDestroy = () => isDestroy,
		};
	}

	/// <summary>
	/// バーゲンセール注意画像黒背景作成ヘルパ
	/// </summary>
	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
		};
	}

	/// <summary>
	/// バーゲンセール注意画像基盤作成ヘルパ
	/// </summary>
	private static VFGameObjectBuilder CreateBaseBuilder(Action close)
	{
		// Set by the constructor callback when the base object is created, then read in
		// OnAnimationEnd as the parent of the web view.
		GameObject background = null;
		return new VFGameObjectBuilder((gameObject) =>
		{
			background = gameObject;
		})
		{
			NameAndDepth = Depth.Base,
			Sprite = PopUpAtlas.BgPopupLarge,
			LocalPosition = new VFPosition(0f, 11f, 0f),
			Children =
			{
				CreateCloseButtonBuilder(close),
			},
			Animation = new PopupAnimation(),
			OnAnimationEnd = () =>
			{
				CreateAttentionWebViewBuilder().Create(background);
			}
		};
	}

	/// <summary>
	/// バーゲンセール注意画像WebView作成ヘルパ
	/// </summary>
	private static IVFGameObjectBuilder CreateAttentionWebViewBuilder()
	{
		VFWebViewBuilder webView = new VFWebViewBuilder()
		{
			NameAndDepth = Depth.WebView,
			LocalPosition = new VFPosition(0f, 10f, 0f),
			Url = WebCgi.ShopBargainAttention.Url,
			IsTransparent = true,
			UrlScheme = SiteSettings.UrlScheme,
			WebViewHeight = 615,
			WebViewWidth = 400,
		};
		// When the web view asks for a retry, it uses the shared WebViewUtility.Retry handler.
		webView.OnRetry += WebViewUtility.Retry;
		return webView;
	}

	/// <summary>
	///	バーゲンセール注意画像クローズボタン作成ヘルパ
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
	{
		VFButtonBuilder button = new VFButtonBuilder()
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(5f, -352f, 0f),
			SE = ResourceSE.SE_02,
			OnClick = close
		};
		button.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return button;
	}
}
