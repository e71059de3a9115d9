/*
 * Builds the story settings menu: a footer bar with five buttons that slides up and down, plus a
 * mask over the body area. The static Status drives the bar in UpdatePosition on every update.
 * Show sets SlideIn, and the bar rises at SlideSpeed until DisplayPositionY, then becomes
 * Apparent. SlideOut lowers it until WaitingPositionY, then returns to Waiting and restores the
 * footer buttons. Feature buttons open their overlay and jump straight to Waiting without
 * animating. Show relies on WaitingPositionY, which Create computes, so Create must run first.
 */
using System;
using ScriptEngine;
using LANNEZO.Core;
using UnityEngine;

public class StorySettingsBuildHelper
{
	public static bool IsMaskEnabled { get; set; }

	public static StorySettingsStatus Status { get; set; }

    /// <summary>
    /// The five buttons are spaced 96 apart at x = -192, -96, 0, 96, 192.
    /// </summary>
    private const float OutsidePositionX = 192f;
	
	private const float InsidePositionX = 96f;
	
	private const float CenterPositionX = 0f;

    private const float PositionDefaultZero = 0f;
	
	/// <summary>
	/// This is in units per second and is scaled by deltaTime. At about 60 fps (deltaTime ≈ 0.0167)
	/// the bar moves about 8.3 units per update.
	/// </summary>
	private const float SlideSpeed = 500f;
	
	private static VFPosition Position;

	private static float DisplayPositionY;

	private static float WaitingPositionY;
	
	public enum StorySettingsStatus
	{
		Waiting,
		SlideIn,
		Apparent,
		SlideOut
	}
	
	private enum Depth
	{
		Mask = 0,
		Background = 1,
		SettingsButton = 2,
		FastForwardButton = 3,
		AutoForwardButton = 4,
		HistoryButton = 5,
		CloseButton = 6
	}
	
	private enum JsonKey
	{
		choice
	}
	
	public static void Create()
	{
		CreateBackgroundPanel().Create();
		Status = StorySettingsStatus.Waiting;
	}
	
	public static void Show() 
	{
		// Resetting Y first means a slide always starts from the hidden position, even when Show
		// is called during a slide-out.
		Position.Y = WaitingPositionY;
		Status = StorySettingsStatus.SlideIn;
	}
	
	public static void Hide()
	{
		Status = StorySettingsStatus.SlideOut;
	}
	
	private static IVFPanelBuilder CreateBackgroundPanel()
	{
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.StorySettingsMenu,
			Children = {
				CreateStorySettingsBackgroundBuilder(),
				CreateMaskBuilder()
			}
		};
	}
	
	private static IVFGameObjectBuilder CreateStorySettingsBackgroundBuilder()
	{
		// SlideIn raises Y toward DisplayPositionY, so the waiting position has to lie below it.
		// Otherwise the first update simply snaps the bar to the display position.
		DisplayPositionY = ScreenUtil.BodyAreaBottom + (ScreenUtil.FooterHeight / 2) - 5f;
		WaitingPositionY = ScreenUtil.DisplayBottom  - (ScreenUtil.FooterHeight / 2);
		Position = new VFPosition(CenterPositionX, WaitingPositionY, 0f);
		
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Sprite = StorySettingsAtlas.MenuBackground,
			Height = (int)ScreenUtil.FooterHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			LocalPosition = Position,
            SpriteType = UIBasicSprite.Type.Tiled,
			Children = {
				CreateStorySettingsDetailButtonBuilder(),
    			CreateFastForwardButtonBuilder(),
    			CreateAutoForwardButtonBuilder(),
    			CreateHistoryButtonBuilder(),
    			CreateCloseButtonBuilder() 
			},
			UpdatePosition = () => {
				switch (Status) {
					case StorySettingsStatus.SlideIn:
						// The last step can overshoot. For example, 3 units short with an 8-unit
						// step leaves the bar 5 units past the target for one update before the
						// else branch clamps it and sets Apparent.
						if (Position.Y < DisplayPositionY) {
							Position.Y += UnityEngine.Time.deltaTime * SlideSpeed;
						} else {
							Position.Y = DisplayPositionY;
							Status = StorySettingsStatus.Apparent;
						}
						break;
					case StorySettingsStatus.SlideOut:
						// Slide-out is not clamped here. Any overshoot below WaitingPositionY is
						// corrected by the Waiting case on the next update.
						if (WaitingPositionY < Position.Y) {
							Position.Y -= UnityEngine.Time.deltaTime * SlideSpeed;
						} else {
							Status = StorySettingsStatus.Waiting;
							FooterBuildHelper.RevertFooterButtonsState();
						}
						break;
					case StorySettingsStatus.Waiting:
						// While waiting, every update pins the bar out of view and keeps the mask
						// from taking input.
						Position.Y = WaitingPositionY;
						IsMaskEnabled = false;
						break;
					default:
						break;
				}
				return Position;
			}
		};
	}
	
	private static IVFGameObjectBuilder CreateStorySettingsDetailButtonBuilder()
	{
		return new VFButtonBuilder { 
			NameAndDepth = Depth.SettingsButton,
			Sprite = StorySettingsAtlas.SettingsButton,
			LocalPosition = new VFPosition(-OutsidePositionX, PositionDefaultZero, PositionDefaultZero),
			SE = ResourceSE.SE_01,
			OnClick = () => {
				StorySettingsDetailBuildHelper.Create();
				// The menu disappears without animating because the newly opened overlay takes
				// over the screen.
				Status = StorySettingsStatus.Waiting;
            	FooterBuildHelper.RevertFooterButtonsState();
			}
		};
	}
	
	private static IVFGameObjectBuilder CreateFastForwardButtonBuilder()
	{
		return new VFButtonBuilder {
			NameAndDepth = Depth.FastForwardButton,
			Sprite = StorySettingsAtlas.FastForwardButton,
			LocalPosition = new VFPosition(-InsidePositionX, PositionDefaultZero, PositionDefaultZero),
			SE = ResourceSE.SE_01,
			OnClick = () => {
				StorySettingsFastForwardBuildHelper.Create();
				StoryManager.StoryDelegateDto.FastForward();
				Status = StorySettingsStatus.Waiting;
            	FooterBuildHelper.RevertFooterButtonsState();
			}
		};
	}
	
	private static IVFGameObjectBuilder CreateAutoForwardButtonBuilder()
	{
		return new VFButtonBuilder { 
			NameAndDepth = Depth.AutoForwardButton,
			Sprite = StorySettingsAtlas.AutoForwardButton,
			LocalPosition = new VFPosition(CenterPositionX, PositionDefaultZero, PositionDefaultZero),
		    SE = ResourceSE.SE_01,
			OnClick = () => {
				// Any speed that is not one of the three auto speeds falls back to AUTO_LOW. The
				// overlay's icon and the engine then both use a valid auto speed.
				if (SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_LOW 
				    && SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_NORMAL 
				    && SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_HIGH) {
					SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_LOW;
				}
				StorySettingsAutoForwardBuildHelper.Create();
				StoryManager.StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
				Status = StorySettingsStatus.Waiting;
            	FooterBuildHelper.RevertFooterButtonsState();
    		}
		};
	}
	
	private static IVFGameObjectBuilder CreateHistoryButtonBuilder()
	{
		return new VFButtonBuilder { 
			NameAndDepth = Depth.HistoryButton,
			Sprite = StorySettingsAtlas.HistoryButton,
			LocalPosition = new VFPosition(InsidePositionX, PositionDefaultZero, PositionDefaultZero),
			SE = ResourceSE.SE_01,
			OnClick = () => {
				// The history is shown later, when the engine calls AfterReceiveHistoryInfo with
				// its JSON.
				StoryManager.StoryDelegateDto.RequestToShowHistory(AfterReceiveHistoryInfo);
				Status = StorySettingsStatus.Waiting;
            	FooterBuildHelper.RevertFooterButtonsState();
			}
		};
	}
	
	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		return new VFButtonBuilder { 
			NameAndDepth = Depth.CloseButton,
			Sprite = StorySettingsAtlas.MenuCloseButton,
			LocalPosition = new VFPosition(OutsidePositionX, PositionDefaultZero, PositionDefaultZero),
			SE = ResourceSE.SE_02,
			OnClick = () => Status = StorySettingsStatus.SlideOut
		};
	}
	
	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		// The mask starts disabled, and the Waiting state disables it again on every update.
		IsMaskEnabled = false;
		VFButtonBuilder builder = new VFButtonBuilder {
            NameAndDepth = Depth.Mask,
            LocalPosition = ScreenUtil.BodyAreaPosition,
            Height = (int)ScreenUtil.BodyAreaHeight,
            Width = (int)ScreenUtil.DisplayWidth,
			IsEnabled = () => IsMaskEnabled,
			OnClick = () => Status = StorySettingsStatus.SlideOut,
            FlickType = VFFlickType.TopBottom,
            FlickThreshold = 20f
        };
		// Only a downward flick closes the menu, and an upward flick is ignored.
		builder.OnFlick += (direction) => {
            if (direction == VFFlickDirection.Bottom) {
                Status = StorySettingsStatus.SlideOut;
            }
        };
		return builder;
	}

	private static void AfterReceiveHistoryInfo(string json)
	{
		// Null or empty JSON is treated as a connection failure. An alert is shown, and dismissing
		// it returns to the start scene.
		if (!string.IsNullOrEmpty(json)) {
            VFJsonArray topLevelList = new VFJsonArray(json);
			if (topLevelList == null || topLevelList.Count == 0) {
				return;
			}

			VFJsonArray reversedJsonList = new VFJsonArray();
			int lastDataIndex = topLevelList.Count;
			// The loop walks backward from the newest entry and stops at the first one that has a
			// choice key, which is left out. With 5 entries and a choice at index 2, the list gets
			// indices 4 and 3, newest first.
			for (int index = lastDataIndex; 0 < index; index--) {
                VFJsonDictionary dictionary = topLevelList.GetJsonDic(index - 1);
				if (dictionary.ContainsKey(JsonKey.choice)) {
					break;
				}
				reversedJsonList.Add(dictionary);
			}
			StorySettingsHistoryBuildHelper.Create(reversedJsonList);
		} else {
			PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => {
                Scene.Start.Move();
			}, PopUpAtlas.CommonMaskBackground);
		}
	}
}
