/*
 * Builds and shows a popup with the current file count, an event logo loaded by URL, and one
 * hurdle value per achievement rank, all over a given base texture. Create builds the tree through
 * CreatePanelBuilder and creates it at once. As in the other popups, a captured flag set by the
 * close button is returned from the panel's IsDestroy callback. Labels share one depth value, so
 * they are distinguished only by position.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

public static class EventStoryMapAchivementPopupBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		Logo,
		Label,
		CloseButton
	}

	/// <summary>
	/// popupBase becomes the background texture, count is the number shown, rankHurdle supplies the
	/// per-rank labels, and logo is a file name joined to the event info server path.
	/// </summary>
	public static void Create(IVFTexture popupBase, int count, IDictionary<AchievementRank, int> rankHurdle, string logo)
	{
		CreatePanelBuilder(popupBase, count, rankHurdle, logo).Create();
	}

	private static IVFGameObjectBuilder CreatePanelBuilder(IVFTexture popupBase, int count, IDictionary<AchievementRank, int> rankHurdle, string logo)
	{
		// Set only by the close button's click and read by IsDestroy, which returns true once it
		// is set.
		bool isClosed = false;
		Action close = delegate
		{
			isClosed = true;
		};
		VFPanelBuilder panelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.CommonPopup
		};
		panelBuilder.Children.Add(CreateMask());
		panelBuilder.Children.Add(CreateBackground(popupBase, count, close, rankHurdle, logo));
		panelBuilder.IsDestroy += () => isClosed;
		return panelBuilder;
	}

	private static VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	private static IVFGameObjectBuilder CreateBackground(IVFTexture texture, int count, Action close, IDictionary<AchievementRank, int> rankHurdle, string logo)
	{
		VFGameObjectBuilder bgBuilder = new VFGameObjectBuilder();
		bgBuilder.NameAndDepth = Depth.Background;
		bgBuilder.Texture = texture;
		bgBuilder.Animation = new PopupAnimation();
		bgBuilder.Children.Add(CreateCloseButtonBuilder(close));

		// These three labels form one line: the item name at x 15, the bold count right-aligned
		// ending near x -26, and the bold count format text left-aligned from x 150.
		bgBuilder.Children.Add(CreateGetItemNameLabelBuilder());

		bgBuilder.Children.Add(CreateGetNowItemCountLabelBuilder(count));
		bgBuilder.Children.Add(CreateGetItemCountFormatLabelBuilder());

		bgBuilder.Children.Add(CreateLogoBuilder(logo));
		
		// Each entry adds one label on a two-by-two grid: S at (-150, -178), A at (20, -178), B at
		// (-150, -236), C at (20, -236). S uses the site main color and the rest use #474747. Keys
		// outside S to C add nothing, and a null dictionary throws when the loop starts.
		foreach (KeyValuePair<AchievementRank, int> item in rankHurdle)
		{
			switch (item.Key)
			{
				case AchievementRank.S:
					bgBuilder.Children.Add(CreateHurdleLabelBuilder(item.Value, new VFPosition(-150f, -178f), SiteSettings.SiteColorMain));
					break;
				case AchievementRank.A:
					bgBuilder.Children.Add(CreateHurdleLabelBuilder(item.Value, new VFPosition(20f, -178f), StringUtil.HexToColor("#474747")));
					break;
				case AchievementRank.B:
					bgBuilder.Children.Add(CreateHurdleLabelBuilder(item.Value, new VFPosition(-150f, -236f), StringUtil.HexToColor("#474747")));
					break;
				case AchievementRank.C:
					bgBuilder.Children.Add(CreateHurdleLabelBuilder(item.Value, new VFPosition(20f, -236f), StringUtil.HexToColor("#474747")));
					break;
				default:
					break;
			}
		}

		return bgBuilder;
	}

	private static VFGameObjectBuilder CreateLogoBuilder(string logo)
	{
		//バナー
		VFGameObjectBuilder logoBuilder = new VFGameObjectBuilder();
		logoBuilder.NameAndDepth = Depth.Logo;
		// This local texture is shown until the downloaded logo is drawn over the same UITexture.
		logoBuilder.Texture = new VFTexture("TransparencyBG.png");
		logoBuilder.AddSetting += delegate(GameObject gameObject)
		{
			// For example, logo "a.png" gives EventInfo + "/a.png".
			string eventLogoTexturePath = string.Format("{0}/{1}", SrcServer.EventInfo, logo);
			UITexture eventLogoTexture = gameObject.GetComponent<UITexture>();
			// The image loads in a coroutine started on the scene controller, so building does not
			// wait for it. The object needs a UITexture component for it to draw into.
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(eventLogoTexturePath, eventLogoTexture));
		};
		logoBuilder.LocalPosition = new VFPosition(0f, -10f, 0f);

		return logoBuilder;
	}

	private static VFLabelBuilder CreateGetItemNameLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = Message.OtokoFileLabel,
			Height = 50,
			Width = 225,
			FontSize = 19,
			SpacingX = 1,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(15f, -87f, 0f)
		};
	}

	/// <summary>
	/// Wrapped in bold tags and right-aligned, so the number ends at a fixed point just before the
	/// format label.
	/// </summary>
	private static VFLabelBuilder CreateGetNowItemCountLabelBuilder(int GetItemCount)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = StringUtil.AddBoldTags(new VFMessage(GetItemCount.ToString())),
			Height = 50,
			Width = 100,
			FontSize = 35,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(-26f, -82.7f, 0f)
		};
	}

	private static VFLabelBuilder CreateGetItemCountFormatLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = StringUtil.AddBoldTags(new VFMessage(Message.FileCount.Message)),
			Height = 50,
			Width = 225,
			FontSize = 27,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(150f, -84.5f, 0f)
		};
	}
	
	/// <summary>
	/// Each label is 44 wide and centered at its grid point, and the number is formatted through
	/// GetBoldAndFormatNumberMessage. This label is placed with LocalPosition, while the other
	/// labels use Position.
	/// </summary>
	private static VFLabelBuilder CreateHurdleLabelBuilder(int hurdle, VFPosition position, Color fontColor)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = StringUtil.GetBoldAndFormatNumberMessage(hurdle),
			Height = 22,
			Width = 44,
			FontSize = 22,
			FontColor = fontColor,
			Alignment = NGUIText.Alignment.Center,
			LocalPosition = position
		};
	}

	private static VFButtonBuilder CreateCloseButtonBuilder(Action close)
	{
		VFButtonBuilder closeButtonBuilder = new VFButtonBuilder();
		closeButtonBuilder.NameAndDepth = Depth.CloseButton;
		closeButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
		// Uses the same placement, sound and press effect as the achievement popup's close button.
		closeButtonBuilder.LocalPosition = new VFPosition(5f, -320f, 0f);
		closeButtonBuilder.SE = ResourceSE.SE_02;
		closeButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// The only path that marks the popup closed.
		closeButtonBuilder.OnClick += close;
		return closeButtonBuilder;
	}
}
