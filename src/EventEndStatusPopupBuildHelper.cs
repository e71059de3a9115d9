/*
 * Shows a popup listing per-character end status for an event: Create asks the Dao for the rows
 * and builds the popup only when at least one row comes back. The rows are kept in the static
 * EndStatusList and laid out top to bottom in a scroll view. Each row is placed at the static
 * CurrentPositionFrame, which starts at 150, drops by 73 after every row and is set back to 150
 * after the popup is destroyed. Closing works through a flag that the close button's action sets
 * and the panel's IsDestroy check reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EventEndStatusPopupBuildHelper
{
    private enum Depth : int
    {
        Mask,
        TabBackground,
        PopupBackground,
        Base,
        TitleIcon,
        EventBanner,
        StatusPopupScrollView,
        CharaNameIcon,
        LeftEndLamp,
        RightEndLamp,
        Charm,
        CloseButton
    }
    /// <summary>
    /// When null, the popup is built without the event logo; otherwise it names the file fetched
    /// under SrcServer.EventInfo.
    /// </summary>
    public static string EventEndStatusLogoFileName { get; set; }

    #region 高さを調節するのに使うやつ
    /// <summary>
    /// Assigned by Create before the panel is built and read by CreateScrollBackground, so the
    /// builders must run only after it is set.
    /// </summary>
    public static IList<EventEndStatusPopupDto> EndStatusList = null;
    /// <summary>
    /// Y position for the next row. For example, three rows sit at 150, 77 and 4, which leaves this
    /// at -69 until AfterDestroy resets it.
    /// </summary>
    private static float CurrentPositionFrame = 150;
    #endregion

    public static void Create()
    {
        new EventEndStatusPopupDao(StatusList =>
        {
            // A null or empty list shows nothing and leaves EndStatusList as it was.
            if (StatusList != null && StatusList.Count != 0)
            {
                EndStatusList = StatusList;
                CreatePanelBuilder().Create();
            }
        }).Execute();
    }
    private static IVFPanelBuilder CreatePanelBuilder()
    {
        // The close button only flips this captured flag; the panel is destroyed once IsDestroy
        // returns it as true.
        var isExist = false;
        Action close = () => isExist = true;

        var Result = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
        };
        Result.Children.Add(CreateMask());
        Result.Children.Add(CreatePopupBackgroundBuilder(close));

        Result.IsDestroy += () => isExist;
        Result.AfterDestroy += () =>
        {
            // Restores the start position so the next popup lays its rows out from the top again.
            CurrentPositionFrame = 150;
        };
        return Result;
    }
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close)
    {
        var Result = new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.BgCommonPopupBaseSlim,
            NameAndDepth = Depth.PopupBackground,
        };

        Result.Children.Add(CreateTitleBuilder());
        // The logo is skipped entirely when no file name is set; the other children are always
        // added, in this order.
        if (EventEndStatusLogoFileName != null)
        {
            Result.Children.Add(CreateEventLogoBuilder());
        }
        Result.Children.Add(CreateScrollBackground());
        Result.Children.Add(CreateCloseButton(close));
        Result.Children.Add(CreateRightCharmBuilder());

        Result.Animation = new PopupAnimation();

        return Result;
    }
    private static IVFGameObjectBuilder CreateTitleBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TitleIcon,
            Sprite = EventStorymapAtlas.BgEventEndStatusPopupTitle,
            LocalPosition = new VFPosition(-19f, 244f),
            HasBoxCollider = false,
        };
    }
    private static IVFGameObjectBuilder CreateEventLogoBuilder()
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.EventBanner,
            Texture = new VFTexture("TransparencyBG.png"),
        };

        // The widget first shows TransparencyBG.png; a coroutine then loads the image from the
        // joined URL into its UITexture, started on the scene controller because a static class
        // cannot start coroutines itself.
        Result.AddSetting += gameObject =>
        {
            var url = string.Format("{0}/{1}", SrcServer.EventInfo, EventEndStatusLogoFileName);
            var texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
        };

        Result.LocalPosition = new VFPosition(0, 170);
        Result.Width = 282;
        Result.Height = 76;
        Result.HasBoxCollider = false;

        return Result;
    }
    private static IVFGameObjectBuilder CreateScrollBackground()
    {
        var ScrollViewBuilder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Height = 380,
            Width = 380,
            DragEffect = UIScrollView.DragEffect.None,
            Movement = UIScrollView.Movement.Vertical,
            LocalPosition = new VFPosition(0f, -70f),
            AddSetting = gameObject =>
            {
                // Scrolling is turned off when there are fewer than six rows: with five rows the
                // list stays fixed, and with six or more it scrolls vertically.
                if (EndStatusList.Count < 6)
                {
                    gameObject.GetComponent<UIScrollView>().enabled = false;
                }
            }
        };

        foreach (var list in EndStatusList)
        {
            // The row builder reads CurrentPositionFrame before MoveNextPosition lowers it, so the
            // first row gets 150 and each later row sits 73 lower.
            ScrollViewBuilder.Children.Add(CreateEndStatusBuilder(list));
            MoveNextPosition();
        }
        return ScrollViewBuilder;
    }
    private static IVFGameObjectBuilder CreateEndStatusBuilder(EventEndStatusPopupDto list)
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            LocalPosition = new VFPosition(-20f, CurrentPositionFrame, 0f)
        };

        Result.Children.Add(CreateCharaNameIConBuilder(list.CharacterNameFileName));
        // Lamps are added only for non-null file names, while the name icon is always added.
        if (list.RightEndFileName != null)
        {
            Result.Children.Add(CreateRightEndLampBuilder(list.RightEndFileName));
        }
        if (list.LeftEndFileName != null)
        {
            Result.Children.Add(CreateLeftEndLampBuilder(list.LeftEndFileName));
        }

        Result.AddSetting = gameObject =>
        {
            // Adding UIDragScrollView to the row and to each collider-bearing child lets drags
            // that start on them move the scroll view.
            gameObject.AddComponent<UIDragScrollView>();
        };

        return Result;
    }
    private static IVFGameObjectBuilder CreateCharaNameIConBuilder(String CharacterNameFileName)
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaNameIcon,
            Texture = new DlTexture(CharacterNameFileName),
            LocalPosition = new VFPosition(20f, 4f, 0f),
            HasBoxCollider = true,
        };

        Result.AddSetting = gameObject =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return Result;
    }
    private static IVFGameObjectBuilder CreateRightEndLampBuilder(String RightEndFileName)
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RightEndLamp,
            Texture = new DlTexture(RightEndFileName),
            LocalPosition = new VFPosition(108f, -15f, 0f),
            HasBoxCollider = true,
        };

        Result.AddSetting = gameObject =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return Result;
    }
    private static IVFGameObjectBuilder CreateLeftEndLampBuilder(String LeftEndFileName)
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.LeftEndLamp,
            Texture = new DlTexture(LeftEndFileName),
            LocalPosition = new VFPosition(12f, -15f, 0f),
            HasBoxCollider = true,
        };

        Result.AddSetting = gameObject =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return Result;
    }
    private static IVFGameObjectBuilder CreateRightCharmBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var Widget = gameObject.GetComponent<UIWidget>();
            // The pivot is set to Top in the constructor callback, so the charm's position refers
            // to its top edge.
            Widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = SaveSlotAtlas.BackgroundCharm,
            Position = new VFPosition(140f, 245f),
            Animation = new CharmRightAnimation(),
        };
    }
    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        var Result = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5f, -330f),
            SE = ResourceSE.SE_02,
            OnClick = close,
        };

        Result.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        return Result;
    }
    private static void MoveNextPosition()
    {
        #region HightGradation
        CurrentPositionFrame -= 73;
        #endregion
    }
}
/// <summary>
/// One row of the popup: the name icon file is always used, and either lamp file may be null to
/// leave that lamp out.
/// </summary>
public class EventEndStatusPopupDto
{
    public String CharacterNameFileName { get; set; }
    public String RightEndFileName { get; set; }
    public String LeftEndFileName { get; set; }
}
