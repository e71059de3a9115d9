/*
 * Fetches end-of-event status entries through a DAO callback and, when at least one entry arrives,
 * builds a popup panel. The panel holds a mask and a background, and the background holds the
 * title, an optional event logo, a vertical scroll view of per-entry rows, a close button and a
 * charm. Row heights come from the shared static CurrentPositionFrame, which starts at 150 and
 * drops by 60 after each row is added; the panel's AfterDestroy puts it back to 150. Closing works
 * through a captured flag that the close button's action sets and the panel's IsDestroy delegate
 * returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class SequelEventEndStatusPopupBuildHelper {

    /// <summary>
    /// Assigned in the DAO callback before the panel is built; the scroll-view builder iterates it
    /// and reads its Count, so it must be non-null by then.
    /// </summary>
    public static IList<SequelEventEndStatusPopupDto> EndStatusList;
    /// <summary>
    /// Y position of the next status row; for example, three rows sit at 150, 90 and 30, leaving
    /// the value at -30 until the panel's AfterDestroy resets it.
    /// </summary>
    static float CurrentPositionFrame = 150;
    /// <summary>
    /// When null the event logo child is skipped; otherwise it is appended to the event-info server
    /// path to download the logo.
    /// </summary>
    public static string EventEndStatusLogoFileName { get; set; }

    /// <summary>
    /// Each child builder picks one of these members as its name and depth.
    /// </summary>
    private enum Depth {
        Mask,
        TabBackground,
        PopupBackground,
        Base,
        TitleIcon,
        EventBanner,
        StatusPopupScrollView,
        CharaNameIcon,
        ClearIcon,
        Charm,
        CloseButton,
    }

    public static void Create() {

        new SequelEventEndStatusPopupDao((statusList) => {
            // A null or empty list builds nothing, so EndStatusList keeps whatever it held before
            // and no popup appears.
            if (statusList != null && statusList.Count != 0) {
                EndStatusList = statusList;
                // EndStatusList is assigned first because building the panel reads it while
                // creating the scroll rows.
                CreatePanelBuilder().Create();
            }

        }).Execute();
    }
    
    /// <summary>
    /// ポップアップ Panel 作成
    /// </summary>
    private static IVFPanelBuilder CreatePanelBuilder() {

        // Captured by both lambdas below: the close action sets it and IsDestroy returns it, which
        // ties the close button to panel teardown.
        bool isExist = false;

        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = {
                CreateMask(),
                CreatePopupBackgroundBuilder(() => {
                    isExist = true;
                }),
            },
            IsDestroy = () => isExist,
            AfterDestroy = () => {
                // Undoes the lowering done by MoveNextPosition during the build, so a later popup
                // places its first row at 150 again.
                CurrentPositionFrame = 150;
            }
        };
    }

    /// <summary>
    /// マスク追加
    /// </summary>
    private static VFGameObjectBuilder CreateMask() {
        return new VFGameObjectBuilder() {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    /// <summary>
    /// ポップアップ背景作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close) {
        var builder = new VFGameObjectBuilder {
            Sprite = PopUpAtlas.BgCommonPopupBaseSlim,
            NameAndDepth = Depth.PopupBackground,
            Children = {
                CreateTitleBuilder(),
            },
        };

        if (EventEndStatusLogoFileName != null) {
            builder.Children.Add(CreateEventLogoBuilder());
        }
        builder.Children.Add(CreateScrollBackground());
        builder.Children.Add(CreateCloseButton(close));
        builder.Children.Add(CreateRightCharmBuilder());
        builder.Animation = new PopupAnimation();
        return builder;
    }

    private static IVFGameObjectBuilder CreateTitleBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.TitleIcon,
            Sprite = EventStorymapAtlas.BgEventEndStatusPopupTitle,
            LocalPosition = new VFPosition(-19, 244, 0),
            HasBoxCollider = false
        };
    }

    private static IVFGameObjectBuilder CreateEventLogoBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.EventBanner,
            Texture = new VFTexture("TransparencyBG.png"),
            AddSetting = (gameObject) => {
                // The path is the event-info server folder, a slash, then the file name; the
                // download runs as a coroutine on the scene controller, so the widget starts with
                // the transparent placeholder texture.
                string path = string.Format("{0}/{1}", SrcServer.EventInfo, EventEndStatusLogoFileName);
                var texture = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(path, texture));
            },
            LocalPosition = new VFPosition(0, 170, 0),
            Width = 282,
            Height = 76,
            HasBoxCollider = false
    };
    }

    private static IVFGameObjectBuilder CreateScrollBackground() {
        var builder = new VFScrollViewBuilder {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Height = 380,
            Width = 380,
            DragEffect = UIScrollView.DragEffect.None,
            Movement = UIScrollView.Movement.Vertical,
            LocalPosition = new VFPosition(0, -70, 0),
            AddSetting = (gameObject) => {
                // With fewer than six rows the UIScrollView component is disabled, so a short list
                // cannot be scrolled; six or more leaves scrolling on.
                if (EndStatusList.Count < 6) {
                    gameObject.GetComponent<UIScrollView>().enabled = false;
                }
            }
        };

        // Each row reads CurrentPositionFrame when it is built, then MoveNextPosition lowers it by
        // 60, so rows stack downward in list order.
        foreach (var list in EndStatusList) {
            builder.Children.Add(CreateEndStatusBuilder(list));
            MoveNextPosition();
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateEndStatusBuilder(SequelEventEndStatusPopupDto list) {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Base,
            LocalPosition = new VFPosition(-20, CurrentPositionFrame, 0),
            Children = {
                CreateCharaNameIConBuilder(list.CharacterNameFileName)
            },
            AddSetting = (gameObject) => {
                // UIDragScrollView lets drags that start on the row move the enclosing scroll
                // view; the name and clear icons add the same component.
                gameObject.AddComponent<UIDragScrollView>();
            },
        };

        // Entries without an icon file name get only the character name image.
        if (list.IconFileName != null) {
            builder.Children.Add(CreateClearLampBuilder(list.IconFileName));
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaNameIConBuilder(string CharacterNameFileName) {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.CharaNameIcon,
            Texture = new DlTexture(CharacterNameFileName),
            LocalPosition = new VFPosition(20, 4, 0),
            HasBoxCollider = true,
            AddSetting = (gameObject) => {
                gameObject.AddComponent<UIDragScrollView>();
            },
        };
    }

    private static IVFGameObjectBuilder CreateClearLampBuilder(string iconFileName) {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.ClearIcon,
            Texture = new DlTexture(iconFileName),
            LocalPosition = new VFPosition(112, -15, 0),
            HasBoxCollider = true,
            AddSetting = (gameObject) => {
                gameObject.AddComponent<UIDragScrollView>();
            },
        };
    }

	private static IVFGameObjectBuilder CreateRightCharmBuilder() {
		// The constructor callback runs on the created object and sets the widget pivot to Top.
		return new VFGameObjectBuilder(gameObject => {
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Sprite = SaveSlotAtlas.BackgroundCharm,
			Position = new VFPosition(140, 245, 0),
			Animation = new CharmRightAnimation()
		};
	}

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(Action close) {
        return new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5, -330, 0),
            SE = ResourceSE.SE_02,
            OnClick = close,
            AddSetting = (gameObject) => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
        };
    }

    /// <summary>
    /// Spacing is a fixed 60 units with no lower bound, so a long list keeps going into negative
    /// positions.
    /// </summary>
    private static void MoveNextPosition() {
        CurrentPositionFrame = CurrentPositionFrame - 60;
    }
}
