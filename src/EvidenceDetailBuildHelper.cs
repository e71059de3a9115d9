/*
 * Builds the full-screen evidence detail view and tracks its state. EvidenceDetailCreate stores
 * the texture and the search flag in static fields, then builds a panel. The panel's background
 * holds a zoomable image, a close button and a strip carrying a pinch guide. The image builder's
 * closures share a local position and scale: drag and pinch handlers change them, Update clamps
 * them, and UpdatePosition and UpdateScale report them. The close button sets IsDestroy, which the
 * panel polls, and AfterDestroy clears it again.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 証拠品パーツの大きさがVF内のdepthに依存しているため、
/// 証拠品一覧画面での表示に支障が出ないようdepthを別クラスに
/// 移し管理するHelper
/// </summary>
public static class EvidenceDetailBuildHelper
{
	/// <summary>
	/// The panel's IsDestroy delegate polls this flag. The close button sets it, and AfterDestroy
	/// resets it to false.
	/// </summary>
	public static bool IsDestroy;

	/// <summary>画像ファイル</summary>
	private static IVFTexture _image;

	/// <summary>
	/// Read while the close-button strip is being built, to choose its vertical position, so it
	/// must be set before the builders run.
	/// </summary>
	public static bool IsSearch;

	/// <summary>
	/// Each value serves as both the name and the depth of one part. The close button has the
	/// highest value and the background the lowest.
	/// </summary>
	private enum Depth
	{
		Background = 0,
		Image = 1,
		CloseButtonBackground = 2,
        GuidePinch = 3,
		CloseButton = 4,

	}

	/// <summary>
	/// Also used in the image's vertical clamp, so the image's lower edge stops at the top of this
	/// strip.
	/// </summary>
	private const int CloseButtonBackgroundHeight = 75;

	public static EvidenceDetailSceneStatus Status { get; set; }

	public enum EvidenceDetailSceneStatus
	{
		Destroy = 0,
		Apparent = 1,
	}

	/// <summary>
	/// 証拠品詳細画面を生成
	/// </summary>
	/// <param name="image">画像テクスチャ</param>
	public static void EvidenceDetailCreate(IVFTexture image, bool IsSearch)
	{
		Status = EvidenceDetailSceneStatus.Apparent;
		// The parameter shadows the field, so the class name is needed to assign the static field.
		EvidenceDetailBuildHelper.IsSearch = IsSearch;
		_image = image;
		Debug.Log("拡大画像ファイル名:" + _image.FileName);
		// Runs last, because the builders read _image and IsSearch, which are set above.
		CreateEvidenceDetailPanel().Create();
	}

	/// <summary>
	/// パネルビルダー生成
	/// </summary>
	/// <returns>画像パーツの上に表示される画像パーツのビルダー</returns>
	private static IVFPanelBuilder CreateEvidenceDetailPanel()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.EvidenceDetail;
		panel.Children.Add(CreateBackgroundBuilder());

		panel.IsDestroy +=
			() => IsDestroy;

		panel.AfterDestroy +=
			() =>
				{
					// Cleared so that the next detail panel is not destroyed as soon as it is
					// created.
					IsDestroy = false;
				};

		return panel;
	}

	/// <summary>
	/// 証拠品詳細画面の背景ビルダー
	/// </summary>
	/// <returns>背景パーツのビルダー</returns>
	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = EvidenceBoxAtlas.BgEvidenceDetail,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			Position = new VFPosition(0, 0, 0),
			SpriteType = UIBasicSprite.Type.Sliced,
			Children =
			{
				CreateImageBuilder(),
				CreateCloseButtonBuilder(),
				CreateCloseButtonBackgroundBuilder(),
			}
		};
	}

	/// <summary>
	/// 証拠品画像ビルダー
	/// </summary>
	/// <returns>画像パーツのビルダー</returns>
	private static IVFGameObjectBuilder CreateImageBuilder()
	{
		// Captured by the drag, pinch, Update and UpdatePosition closures, which all work on this
		// one value.
		var position = new VFPosition(0, 0, 0);

		//拡大率
		const float ScaleMax = 4f;
		const float ScaleMin = 1f;
		var scale = 1f;
		var tmpDiff = 0f;

		UITexture texture = null;
		var textureWidth = 0f;
		var textureHeight = 0f;
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Image,
			Texture = _image,
			Position = new VFPosition(0, 0, 0),
			AddSetting = gameObject =>
				{
					texture = gameObject.GetComponent<UITexture>();

                    // The width is fixed to BaseWidth and the height follows the aspect ratio. The
                    // captured size is therefore the size at scale 1.
                    texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

                    texture.width = VFSettingManager.Config.BaseWidth;
					
                    textureWidth = texture.width;
					textureHeight = texture.height;
				},
			
		};

		builder.OnDrag += positionList =>
		{
			// A move needs at least two samples; only the last two are compared.
			if (positionList == null || positionList.Count <= 1)
			{
				return;
			}
			var lastIndex = positionList.Count - 1;

			var old = positionList[lastIndex - 1];
			var update = positionList[lastIndex];

			var diffX = update.X - old.X;
			var diffY = update.Y - old.Y;

			position.X += diffX;
			position.Y += diffY;
		};

        builder.OnPinch += diff =>
		{
			tmpDiff += diff;

			// Pinch deltas accumulate, and only whole steps of 5 change the scale. For example,
			// tmpDiff 12 gives scaleDif 10, scale +0.05 and a remainder of 2. A value of -12 gives
			// -10 and a remainder of -2, because C# % keeps the sign. A value of exactly 5 does
			// not pass this test.
			if (Mathf.Abs(tmpDiff) > 5f)
			{
				var scaleDif = tmpDiff - tmpDiff % 5;
				scale += scaleDif * 0.005f;
				tmpDiff %= 5;
			}
			
			// Keeps the zoom between 1x and 4x.
			if (scale > ScaleMax)
			{
				scale = ScaleMax;
			}
			else if (scale < ScaleMin)
			{
				scale = ScaleMin;
			}
		};

		builder.Update += () =>
			{
                var halfWidth = textureWidth * scale / 2;
                var halfHeight = textureHeight * scale / 2;

                // Width starts at BaseWidth, so at scale 1 this test fails and X is held at 0.
                // Once the image is zoomed wider than that, X is clamped so that neither edge
                // moves inside the display, which keeps the screen covered horizontally.
                if (textureWidth * scale > VFSettingManager.Config.BaseWidth)
                {
                    //X軸
                    if (position.X + halfWidth < ScreenUtil.DisplayRight)
                    {
                        position.X = ScreenUtil.DisplayRight - halfWidth;
                    }
                    if (position.X - halfWidth > ScreenUtil.DisplayLeft)
                    {
                        position.X = ScreenUtil.DisplayLeft + halfWidth;
                    }
                }
                else
                {
                    position.X = 0;
                }

                // The same rule applies vertically, with the band between the bottom of the header
                // and the top of the close-button strip above the footer.
                if (textureHeight * scale > VFSettingManager.Config.BaseHeight)
                {
                    //Y軸
                    if (position.Y + halfHeight < ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight)
                    {
                        position.Y = ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight - halfHeight;
                    }

                    if (position.Y - halfHeight > ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight + CloseButtonBackgroundHeight)
                    {
                        position.Y = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight + halfHeight + CloseButtonBackgroundHeight;
                    }
                }
                else
                {
                    position.Y = 0;
                }
			};

		// These delegates return the current captured values each time they are invoked, so they
		// reflect the clamped results.
		builder.UpdatePosition += () => position;
		builder.UpdateScale += () => new Vector3(scale, scale, 1);

		return builder;
	}

	/// <summary>
	/// 証拠品詳細画面の戻るボタンビルダー
	/// </summary>
	/// <returns>戻るボタンパーツのビルダー</returns>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = EvidenceBoxAtlas.CloseButton,
            LocalPosition = new VFPosition(5, -303, 0),
            SE = ResourceSE.SE_02,
        };

        button.AddSetting += gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            };

        button.OnClick += () =>
            {
                // Marks the panel for destruction. The footer state then follows whether the
                // evidence box is in check mode.
                IsDestroy = true;
                Status = EvidenceDetailSceneStatus.Destroy;
                if (EvidenceBoxBuildHelper.IsCheckEvidence)
                {
                    FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceBoxDisplayState);
                }
                else
                {
                    FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceSelectSceneState);
                }
            };

        return button;
	}

	/// <summary>
	/// 戻るボタン背景ビルダー
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBackgroundBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.CloseButtonBackground,
			Sprite = EvidenceBoxAtlas.BgEvidenceDetail,
			Height = CloseButtonBackgroundHeight,
			Width = 480,
			Children =
			{
                CreateGuidePinchBuilder(),
			}
		};

        // The strip sits at y -302 normally and at -387 in search mode. The close button stays at
        // (5, -303) in both cases.
        if (!IsSearch)
        {
            builder.LocalPosition = new VFPosition(0, -302, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -387, 0);
        }
		builder.SpriteType = UIBasicSprite.Type.Sliced;

		return builder;
    }

    /// <summary>
    /// 指ガイドのビルダー
    /// </summary>
    /// <returns>指ガイドパーツのビルダー</returns>
    private static IVFGameObjectBuilder CreateGuidePinchBuilder()
    {
        // Placed 177 units left of the centre of the 480-wide strip.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.GuidePinch,
            Sprite = EvidenceBoxAtlas.GuidePinch,
            LocalPosition = new VFPosition(-177, 0, 0)
        };
    }
}
