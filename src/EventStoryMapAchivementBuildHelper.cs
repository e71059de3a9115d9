/*
 * Builds and shows a modal story-map achievement popup: a full-screen mask plus a background
 * chosen by rank letter, which carries a close button and an item-count label. Create builds the
 * tree through CreatePanelBuilder and creates it at once. Closing uses a captured flag: the close
 * button's click sets it, and the panel's IsDestroy callback returns it.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EventStoryMapAchivementBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		Lable,
		CloseButton
	}

	public static void Create(EventStoryMapAchivementDto eventStoryMapAchivement)
	{
		CreatePanelBuilder(eventStoryMapAchivement).Create();
	}

	private static IVFGameObjectBuilder CreatePanelBuilder(EventStoryMapAchivementDto eventStoryMapAchivement)
	{
		// Shared by the close delegate and the IsDestroy lambda, so a click becomes visible to the
		// panel without any other link between them.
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
		panelBuilder.Children.Add(CreateBackground(close, eventStoryMapAchivement));
		// Returns false until the close button has been clicked, then true.
		panelBuilder.IsDestroy += () => isClosed;
		return panelBuilder;
	}

	/// <summary>
	/// Sized from ScreenUtil's mask dimensions and centered, so it covers the screen behind the
	/// popup.
	/// </summary>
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

	private static IVFGameObjectBuilder CreateBackground(Action close, EventStoryMapAchivementDto eventStoryMapAchivement)
	{
		VFGameObjectBuilder bgBuilder = new VFGameObjectBuilder();
		bgBuilder.NameAndDepth = Depth.Background;

		// Ranks S, A, B and C each get their own background. Any other value, including null or
		// lowercase letters, falls through to default and uses the C background.
		switch (eventStoryMapAchivement.Rank)
		{
			case "S":
				bgBuilder.Texture = new DlTexture("bg_storymap_achievement_rank_s.png");
				break;
			case "A":
				bgBuilder.Texture = new DlTexture("bg_storymap_achievement_rank_a.png");
				break;
			case "B":
				bgBuilder.Texture = new DlTexture("bg_storymap_achievement_rank_b.png");
				break;
			case "C":
				bgBuilder.Texture = new DlTexture("bg_storymap_achievement_rank_c.png");
				break;
			default:
				bgBuilder.Texture = new DlTexture("bg_storymap_achievement_rank_c.png");
				break;
		}
		
		// The popup animation sits on the background, so the button and label children are laid
		// out relative to it.
		bgBuilder.Animation = new PopupAnimation();
		bgBuilder.Children.Add(CreateCloseButtonBuilder(close));
		// The count is shown as plain digits, for example 12 becomes "12", with no grouping or
		// bold.
		bgBuilder.Children.Add(CreateGetItemCountLabelBuilder(eventStoryMapAchivement.GetItemCount));
		return bgBuilder;
	}

	private static VFLabelBuilder CreateGetItemCountLabelBuilder(int GetItemCount)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Lable,
			Message = new VFMessage(GetItemCount.ToString()),
			Height = 50,
			Width = 225,
			FontSize = 20,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(100f, 50f, 0f)
		};
	}

	private static VFButtonBuilder CreateCloseButtonBuilder(Action close)
	{
		VFButtonBuilder closeButtonBuilder = new VFButtonBuilder();
		closeButtonBuilder.NameAndDepth = Depth.CloseButton;
		closeButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
		// The close button sits near the bottom of the background, 320 units below its center.
		closeButtonBuilder.LocalPosition = new VFPosition(5f, -320f, 0f);
		closeButtonBuilder.SE = ResourceSE.SE_02;
		closeButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			// Adds the press scale effect when the button object is set up.
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// Only this click sets the closed flag.
		closeButtonBuilder.OnClick += close;
		return closeButtonBuilder;
	}
}
