/*
 * Shows the auto-forward overlay: a button covering the body area that stops auto-forwarding when
 * tapped, with a speed icon on it that cycles the auto-forward speed. Create sets the static
 * IsAutoForwardNow and clears IsDestroy, and the panel is torn down once a background tap sets
 * IsDestroy. Its AfterDestroy then clears both flags. Tapping the icon changes the speed and
 * destroys only the icon. The icon's AfterDestroy rebuilds it under ParentGameObject, which the
 * background builder captures, so the new sprite matches the new speed.
 */
using ScriptEngine;
using LANNEZO.Core;
using UnityEngine;

public class StorySettingsAutoForwardBuildHelper
{
	public static bool IsAutoForwardNow { get; set; }

	public static bool IsDestroy { get; set; }
	
	private enum Depth
	{
		Background = 0,
		Icon = 1
	}
	
	private static GameObject ParentGameObject;
	
	public static void Create()
	{
		// IsAutoForwardNow stays true until the panel's AfterDestroy runs. Clearing IsDestroy
		// first keeps the new panel from being destroyed at once.
		IsAutoForwardNow = true;
        IsDestroy = false;
        CreateAutoForwardPanel().Create();
	}
	
	private static IVFPanelBuilder CreateAutoForwardPanel()
	{
		return new VFPanelBuilder {
            NameAndDepth = PanelDepth.StorySettingsItem,
            Children = {
                CreateAutoForwardBackgroundBuilder()
            },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () => {
                // Both flags are reset so that a later Create starts from the same state.
                IsAutoForwardNow = false;
                IsDestroy = false;
            }
        };
	}
	
	private static IVFGameObjectBuilder CreateAutoForwardBackgroundBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder {
            NameAndDepth = Depth.Background,
            LocalPosition = ScreenUtil.BodyAreaPosition,
            Height = (int)ScreenUtil.BodyAreaHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            Children = {
                CreateAutoForwardIconBuilder()
            },
            OnClick = () => {
                StoryManager.StoryDelegateDto.StopForward();
                IsDestroy = true;
            }
        };
		// The background object is kept so the icon can be re-created under it after each speed
		// change.
		builder.AddSetting += (gameObject) => ParentGameObject = gameObject;
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateAutoForwardIconBuilder()
	{
		// This local is captured by this builder's closures only, so each rebuilt icon starts with
		// its own false flag.
		bool isIconDestroy = false;
		return new VFButtonBuilder {
            NameAndDepth = Depth.Icon,
            Sprite = SessionManager.Story.AutoForwardSpeed switch {
                TextSpeed.AUTO_NORMAL => StorySettingsAtlas.AutoForwardNormalIcon,
                TextSpeed.AUTO_HIGH => StorySettingsAtlas.AutoForwardFastIcon,
                TextSpeed.AUTO_LOW  => StorySettingsAtlas.AutoForwardSlowIcon,
                _                     => StorySettingsAtlas.AutoForwardSlowIcon
            },
            LocalPosition = new VFPosition(190f, 310f, 0f),
            OnClick = () => {
                // The speed cycles NORMAL → HIGH → LOW → NORMAL, and any other value becomes
                // NORMAL. For example, tapping while LOW sets NORMAL, and the rebuilt icon shows
                // the normal icon.
                SessionManager.Story.AutoForwardSpeed = SessionManager.Story.AutoForwardSpeed switch {
                    TextSpeed.AUTO_NORMAL => TextSpeed.AUTO_HIGH,
                    TextSpeed.AUTO_HIGH   => TextSpeed.AUTO_LOW,
                    TextSpeed.AUTO_LOW    => TextSpeed.AUTO_NORMAL,
                    _ => TextSpeed.AUTO_NORMAL
                };
                isIconDestroy = true;
                // The engine receives the speed already written above, so the engine and the
                // session setting agree.
                StoryManager.StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
            },
            IsDestroy = () => isIconDestroy,
            AfterDestroy = () => {
                isIconDestroy = false;
                // The new builder reads the updated speed when it picks its sprite.
                CreateAutoForwardIconBuilder().Create(ParentGameObject);
            }
        };
	}
}
