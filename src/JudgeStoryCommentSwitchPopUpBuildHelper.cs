/*
 * Builds a settings popup that toggles SessionManager.JudgeStory.IsJudgeStoryCommentDisplay. The
 * On button sets the flag to true and the Off button sets it to false. Both buttons' sprites and
 * the preview thumbnail re-read the flag through their update callbacks, so the popup tracks the
 * current setting. The close button sets a static flag that the panel's IsDestroy predicate
 * returns. Create resets that flag first, so reopening the popup works after a close.
 */
using UnityEngine;
using LANNEZO.Core;

public static class JudgeStoryCommentSwitchPopUpBuildHelper
{
	/// <summary>
	/// Shared by every popup built here, so opening another popup resets the flag for any popup
	/// still on screen.
	/// </summary>
	private static bool IsDestroy = false;

	public static void Create()
	{
		// Without this reset, a flag left true by an earlier close would make the new panel report
		// destroy at once.
		IsDestroy = false;
		CreateCommentPopUpPanel().Create(null);
	}

	private static IVFGameObjectBuilder CreateCommentPopUpPanel()
	{
		var panelBuilder = new VFPanelBuilder();

		panelBuilder.Position = new VFPosition(VFPositionType.Center);
		panelBuilder.NameAndDepth = PanelDepth.PopupMask;
		panelBuilder.Children.Add(CreateMask());
		panelBuilder.Children.Add(CreateJudgePopUpBackground());
		panelBuilder.IsDestroy += () => IsDestroy;

		return panelBuilder;
	}

	private enum Depth
	{
		Mask,
		Background,
		Charm,
		Button,
		Thumbnail,
	}

	private static IVFGameObjectBuilder CreateJudgePopUpBackground()
	{
		return new VFGameObjectBuilder
		{
			Texture = new DlTexture("bg_judge_story_comment_setting_popup.png"),
			Animation = new PopupAnimation(),
			NameAndDepth = Depth.Background,
			Position = new VFPosition(0f, 50f),
			Children =
				{
					CreateJudgeSettingCloseButton(),
					CreateJudgePopUpOnbutton(),
					CreateJudgePopUpNobutton(),
					CreateJudgeThumbnailTexture(),
					CreateCharm(),
				},
		};
	}

	/// <summary>
	/// Built as a button with no OnClick handler, sized to cover the screen.
	/// </summary>
	private static IVFGameObjectBuilder CreateMask()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			Position = new VFPosition(VFPositionType.Center),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}

	private static IVFGameObjectBuilder CreateCharm()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Charm,
			Position = new VFPosition(140f, 260f),
			Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
			Animation = new CharmRightAnimation(),
		};
	}


	private static IVFGameObjectBuilder CreateJudgePopUpOnbutton()
	{
		var button = new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			Position = new VFPosition(-55f, -80f),
		};

		// The initial sprite matches the current flag, and UpdateSprite keeps it in sync
		// afterwards.
		if(SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
		{
			button.Sprite = StorySettingsAtlas.ValidOnButton;
		}
		else
		{
			button.Sprite = StorySettingsAtlas.InvalidOnButton;
		}

		button.UpdateSprite += () =>
		{
			if (SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
			{
				return StorySettingsAtlas.ValidOnButton;
			}
			return StorySettingsAtlas.InvalidOnButton;
		};

		button.OnClick += () =>
		{
				SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = true;
		};

		return button;
	}

	private static IVFGameObjectBuilder CreateJudgePopUpNobutton()
	{
		var button = new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			Position = new VFPosition(55f, -80f),
		};

		// Mirrors the On button: while display is on, Off shows its invalid sprite, and the
		// reverse.
		if(SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
		{
			button.Sprite = StorySettingsAtlas.InvalidOffButton;
		}
		else
		{
			button.Sprite = StorySettingsAtlas.ValidOffButton;
		}

		button.UpdateSprite += () =>
		{
			if (SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
			{
				return StorySettingsAtlas.InvalidOffButton;
			}
			return StorySettingsAtlas.ValidOffButton;
		};

		button.OnClick += () =>
		{
				SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = false;
		};

		return button;
	}

	private static IVFGameObjectBuilder CreateJudgeThumbnailTexture()
	{
		var texture = new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(0f, 60f),
			NameAndDepth = Depth.Thumbnail,
		};

		// Always starts with the "on" image; UpdateTexture switches it to the "off" image when the
		// flag is false.
		texture.Texture = new DlTexture("object_judge_story_comment_setting_view_on.png");

		texture.UpdateTexture += () =>
		{
			if (SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
			{
				return new DlTexture("object_judge_story_comment_setting_view_on.png");
			}
			return new DlTexture("object_judge_story_comment_setting_view_off.png");
		};

		return texture;
	}

	private static IVFGameObjectBuilder CreateJudgeSettingCloseButton()
	{
		var closeButton = new VFButtonBuilder()
		{
			LocalPosition = new VFPosition(0f, -280f),
			NameAndDepth = Depth.Button,
			Sprite = PopUpAtlas.ButtonPopupClose,
		};

		closeButton.OnClick += () =>
		{
			// The panel's IsDestroy predicate returns this flag, so the popup closes.
			IsDestroy = true;
		};

		return closeButton;
	}
}
