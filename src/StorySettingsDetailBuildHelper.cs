/*
 * Builds a story-settings popup: a screen mask holding an animated background with On/Off button
 * pairs for vibration, BGM and sound effects, a charm image and a close button. Create resets the
 * static IsDestroy flag and builds the panel. The close button sets that flag, the panel's destroy
 * check reads it, and AfterDestroy clears it again. Each toggle button writes its UserPrefs flag,
 * reports the new value to StoryManager.StoryDelegateDto, and swaps its own sprite by comparing a
 * captured copy of the flag with the live preference.
 */
using UnityEngine;

using LANNEZO.Core;

public class StorySettingsDetailBuildHelper
{
    #region 表示順

    /// <summary>
    /// Members are passed as NameAndDepth for the popup's objects. Under the region's display-order
    /// label, this order rather than the order children are added sets the layering.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        VibrationOnButton,
        VibrationOffButton,
        BgmOnButton,
        BgmOffButton,
        SeOnButton,
        SeOffButton,
        CloseButton,
    }

    #endregion

    #region 変数

    /// <summary>
    /// Static, so one flag is shared by every panel this helper builds. The close button sets it,
    /// and the panel's IsDestroy check polls it.
    /// </summary>
    private static bool IsDestroy { get; set; }

    #endregion

    #region メソッド

    /// <summary>
    /// The flag is cleared before building, so a leftover true cannot make the new panel's destroy
    /// check pass at once.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;

        // 作成
        CreateStorySettingsDetailPanel().Create();
    }

    /// <summary>
    /// The panel's destroy check simply returns the static flag, so the panel is torn down only
    /// after the close button has set it.
    /// </summary>
    private static IVFPanelBuilder CreateStorySettingsDetailPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StorySettingsItem,
        };

        // The mask is the panel's only direct child. The background and every control hang beneath
        // it.
        builder.Children.Add(CreateStorySettingsDetailMaskBuilder());

        builder.IsDestroy += () => IsDestroy;

        // The flag is cleared after teardown so the next Create starts from false even if it were
        // skipped there.
        builder.AfterDestroy += () =>
        {
            IsDestroy = false;
        };

        return builder;
    }

    /// <summary>
    /// Full-screen mask, with its height reduced by DisplayBottom, that carries the background as
    /// its single child.
    /// </summary>
    private static IVFGameObjectBuilder CreateStorySettingsDetailMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom,
            Width = ScreenUtil.MaskWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Children =
            {
                CreateStorySettingsDetailBackgroundBuilder(),
            },
        };
    }

    /// <summary>
    /// Popup body with a PopupAnimation. It is the parent of all six toggle buttons, the charm and
    /// the close button.
    /// </summary>
    private static IVFGameObjectBuilder CreateStorySettingsDetailBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = StorySettingsAtlas.DetailBackground,
            Position = new VFPosition(-0.5f, 30.5f),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateVibrationOnButtonBuilder(),
                CreateVibrationOffButtonBuilder(),
                CreateBgmOnButtonBuilder(),
                CreateBgmOffButtonBuilder(),
                CreateSeOnButtonBuilder(),
                CreateSeOffButtonBuilder(),
                CreateCharmBuilder(),
                CreateCloseButtonBuilder(),
            },
        };
    }

    /// <summary>
    /// The On button is enabled only while vibration is off, so it can only switch the setting on.
    /// Its sprite is ValidOnButton when the setting is on and InvalidOnButton when it is off.
    /// </summary>
    private static IVFGameObjectBuilder CreateVibrationOnButtonBuilder()
    {
        // Snapshot shared by the initial Sprite and the UpdateSprite closure. It records which
        // state the button is currently drawn for.
        var vibrationFlag = UserPrefs.VibrationFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.VibrationOnButton,
            Sprite = vibrationFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, 131),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.VibrationFlag = true;
                // The value is read back from UserPrefs after the write, so the story side
                // receives what was stored.
                StoryManager.StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
            },
            IsEnabled = () => !UserPrefs.VibrationFlag,
            UpdateSprite = () =>
            {
                // Returning null means no sprite change. For example, the popup opens with
                // vibration true; Off is tapped, so the live value becomes false, this check
                // fails, the snapshot becomes false and InvalidOnButton is returned. Later calls
                // return null until the preference changes again.
                if (vibrationFlag == UserPrefs.VibrationFlag)
                {
                    return null;
                }

                vibrationFlag = UserPrefs.VibrationFlag;

                return vibrationFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Mirror of the On button: it is enabled only while vibration is on. Its sprite is inverted,
    /// showing ValidOffButton when the setting is off and InvalidOffButton when it is on.
    /// </summary>
    private static IVFGameObjectBuilder CreateVibrationOffButtonBuilder()
    {
        var vibrationFlag = UserPrefs.VibrationFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.VibrationOffButton,
            Sprite = vibrationFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, 131),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.VibrationFlag = false;
                StoryManager.StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
            },
            IsEnabled = () => UserPrefs.VibrationFlag,
            UpdateSprite = () =>
            {
                if (vibrationFlag == UserPrefs.VibrationFlag)
                {
                    return null;
                }

                vibrationFlag = UserPrefs.VibrationFlag;

                return vibrationFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Same pattern as the vibration On button, applied to BgmFlag and SetBgmSetting, placed at y
    /// 22.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOnButtonBuilder()
    {
        var bgmFlag = UserPrefs.BgmFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.BgmOnButton,
            Sprite = bgmFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, 22),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.BgmFlag = true;
                StoryManager.StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
            },
            IsEnabled = () => !UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                if (bgmFlag == UserPrefs.BgmFlag)
                {
                    return null;
                }

                bgmFlag = UserPrefs.BgmFlag;

                return bgmFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Same pattern as the vibration Off button, applied to BgmFlag and SetBgmSetting, placed at y
    /// 22.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOffButtonBuilder()
    {
        var bgmFlag = UserPrefs.BgmFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.BgmOffButton,
            Sprite = bgmFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, 22),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.BgmFlag = false;
                StoryManager.StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
            },
            IsEnabled = () => UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                if (bgmFlag == UserPrefs.BgmFlag)
                {
                    return null;
                }

                bgmFlag = UserPrefs.BgmFlag;

                return bgmFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Same pattern as the vibration On button, applied to SeFlag and SetSeSetting, placed at y
    /// -91.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOnButtonBuilder()
    {
        var seFlag = UserPrefs.SeFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.SeOnButton,
            Sprite = seFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, -91),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.SeFlag = true;
                StoryManager.StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
            },
            IsEnabled = () => !UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (seFlag == UserPrefs.SeFlag)
                {
                    return null;
                }

                seFlag = UserPrefs.SeFlag;

                return seFlag ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Same pattern as the vibration Off button, applied to SeFlag and SetSeSetting, placed at y
    /// -91.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOffButtonBuilder()
    {
        var seFlag = UserPrefs.SeFlag;

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.SeOffButton,
            Sprite = seFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, -91),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.SeFlag = false;
                StoryManager.StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
            },
            IsEnabled = () => UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (seFlag == UserPrefs.SeFlag)
                {
                    return null;
                }

                seFlag = UserPrefs.SeFlag;

                return seFlag ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white,
        };
    }

    /// <summary>
    /// Decorative charm with CharmRightAnimation. The constructor callback runs on the created
    /// object to change its widget pivot.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
                            {
                                // This expects the object to carry a UIWidget. A missing component
                                // would make the next line throw.
                                var widget = gameObject.GetComponent<UIWidget>();
                                widget.pivot = UIWidget.Pivot.Top;
                            })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
            Position = new VFPosition(147.5f, 238f),
            Animation = new CharmRightAnimation(),
        };
    }

    /// <summary>
    /// The close button sits at y 216 - 468 = -252. Clicking it only raises IsDestroy, and the
    /// panel performs the actual teardown when it next checks.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5.5f, 216 - 468),
            SE = ResourceSE.SE_02,
            OnClick = () => IsDestroy = true,
        };
    }

    #endregion
}
