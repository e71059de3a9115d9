/*
 * Builds modal popups that show one downloaded image with a save button and a close button, for
 * either a still or a file. Both public entry points go through CreatePanelBuilder, which nests a
 * full-screen mask and a background holding the image, save and close buttons, then call Create
 * and release unused assets. Closing works through a local flag that the close button sets and the
 * panel's IsDestroy callback reads.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class FileAndStillPopupBuildHelper
{
	/// <summary>
	/// 静止画ポップアップを作成します。
	/// </summary>
	/// <param name="popupBase">ポップアップ背景です。</param>
	/// <param name="imageName">表示する静止画ファイル名です。</param>
	public static void CreateStillPopup(string imageName, IVFTexture popupBase)
	{
		// Still popups use a 333-wide image area and the illustration save sprite; CreateFilePopup
		// differs only in using 370 and the file save sprite.
		CreatePanelBuilder(imageName, OtokoFileAtlas.ButtonEventOtokofileSaveIllust, 333, popupBase).Create ();
		// Unloads assets that are no longer referenced and then forces a managed collection; both
		// run after Create returns, each time a popup opens.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	/// <summary>
	/// ファイルポップアップを作成します。
	/// </summary>
	/// <param name="popupBase">ポップアップ背景です。</param>
	/// <param name="imageName">表示するファイル名です。</param>
	public static void CreateFilePopup(string imageName, IVFTexture popupBase)
	{
		CreatePanelBuilder(imageName, OtokoFileAtlas.ButtonEventOtokofileSaveFile, 370, popupBase).Create ();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private static IVFGameObjectBuilder CreatePanelBuilder(string imageName, IVFSprite saveButton, int width, IVFTexture popupBase)
	{
		// Captured by both lambdas below, so the close button and the panel's IsDestroy callback
		// share one variable: it starts false, becomes true once close runs, and nothing sets it
		// back.
		bool isDestroy = false;
		Action close = () =>
		{
			isDestroy = true;
		};
		var panelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.OtokoFileSavePopup,
			Children =
			{
				CreateMaskBuilder(),
				CreatePopupBackgroundBuilder(close, imageName, saveButton, width, popupBase),
			},
		};
		// The panel sees closing only through this query, which returns the current flag; each
		// popup gets its own flag because every CreatePanelBuilder call makes a new local.
		panelBuilder.IsDestroy += () => isDestroy;
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		// Sized to ScreenUtil's mask dimensions and sliced, so the sprite stretches to that size.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}

	private static VFGameObjectBuilder CreatePopupBackgroundBuilder(Action close, string imageName, IVFSprite saveButton, int width, IVFTexture popupBase)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.PopupBg,
			Texture = popupBase,
			LocalPosition = new VFPosition(0f, 25f, 0f),
			Animation = new PopupAnimation {},
			
			Children = 
			{
				CreateImageBuilder(imageName, width),
				CreateSaveButtonBuilder(imageName, saveButton),
				CreateCloseButtonBuilder(close),
			}
		};
	}

	/// <summary>
	/// メイン画像をWWWで読み出す部分
	/// </summary>
	/// <returns>The image builder.</returns>
	/// <param name="imageName">Image name.</param>
	/// <param name="width">Width.</param>
	private static VFGameObjectBuilder CreateImageBuilder(string imageName, int width)
	{
		// whiteBG.png is what the image shows until the download draws into the same UITexture;
		// height is fixed at 555 while width comes from the caller, 333 or 370.
		var imageBuilder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.MainImage,
			Position = new VFPosition(0,40,0),
			Texture = new VFTexture("whiteBG.png"),
			Height = 555,
			Width = width,
		};
		// Runs once the game object exists, since it needs its UITexture; for imageName "a.png"
		// the URI is the OtokoFile server path followed by "/a.png", and the coroutine runs on the
		// scene controller because a static class cannot start one itself.
		imageBuilder.AddSetting += (gameObject) =>
		{
			string uri = SrcServer.OtokoFile.Path + "/" + imageName;

			UITexture texture = gameObject.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(uri, texture));
		};
		return imageBuilder;
	}

	/// <summary>
	/// 保存ボタン
	/// </summary>
	/// <returns>保存ボタンの作成</returns>
	private static IVFGameObjectBuilder CreateSaveButtonBuilder(string imageName, IVFSprite saveButton)
	{
		var buttonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.SaveButton,
			Sprite = saveButton,
			Position = new VFPosition(0f, -287f, 0f),
			SE = ResourceSE.SE_01,
		};
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Saves using the same imageName with the OtokoFile server as source, so the saved image
		// matches the one shown.
		buttonBuilder.OnClick += () =>
		{
			StillSaveHelper.Save(new ResourceStill(imageName, SrcServer.OtokoFile));
		};
		return buttonBuilder;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	/// <returns>閉じるボタンの作成</returns>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
	{
		var buttonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(5f, -374f, 0f),
			SE = ResourceSE.SE_02,
		};
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Only sets the shared flag; the panel is not touched here.
		buttonBuilder.OnClick += () =>
		{
			close();
		};
		return buttonBuilder;
	}

	/// <summary>
	/// Members are numbered implicitly 0 to 4 in declaration order, Mask to SaveButton, so
	/// reordering or inserting members changes the value each builder's NameAndDepth gets.
	/// </summary>
	private enum Depth : int
	{
		Mask,
		CloseButton,
		PopupBg,
		MainImage,
		SaveButton,
	}

}
