/*
 * Shows the save slot popup: Create clears the shared close flag and runs a SaveSlotDao, whose
 * callback stores the returned slot list and builds the panel. The panel holds a screen mask and a
 * background; the background carries a close button, a charm sprite and one row of buttons and a
 * label per known season. The panel polls IsPanelDestroy through its IsDestroy delegate, so either
 * ClosePanel or the close button ends it by setting that flag. SaveSlotDtoSave must be filled
 * before the panel is built, which the callback ensures by storing the list first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class SaveSlotBuildHelper {
    /// <summary>
    /// Member order sets each value, and each value is used as a child's NameAndDepth, so
    /// reordering changes what every widget receives.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        BackgroundCharm,
        StartButton,
        StoryMapButton,
        StoryNameLabel,
        CloseButton,
    }

    public static void Create() {
        // If the flag were left true from an earlier close, the new panel's IsDestroy would report
        // true from the start.
        IsPanelDestroy = false;
        new SaveSlotDao(SaveSlotDaoCallback).Execute();
    }

    public static void ClosePanel() {
        // Nothing is removed here; the panel's IsDestroy delegate reads this flag and reports true
        // from now on.
        IsPanelDestroy = true;
    }


    private static bool IsPanelDestroy;

    /// <summary>
    /// Each read returns a new lambda; it is added to every button's AddSetting for the press scale
    /// effect.
    /// </summary>
    private static Action<GameObject> quitPressedScaleUpAddSetting {
        get {
            return e => ButtonUtility.PressedScaleUpEffect(e);
        }
    }

    /// <summary>
    /// Read by the foreach in CreateBackgroundBuilder, so a null list there would throw.
    /// </summary>
    private static IList<SaveSlotDto> SaveSlotDtoSave = null;

    private static void SaveSlotDaoCallback(IList<SaveSlotDto> dtoList) {
        SaveSlotDtoSave = dtoList;
        // The list is stored before building because the background builder reads it.
        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel() {
        Action panelCloseAction2 = () => IsPanelDestroy = true;

        // IsDestroy is a lambda, so the panel sees later changes to the flag rather than its value
        // at build time.
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.SaveSlot,
            IsDestroy = () => IsPanelDestroy,
            Children = {
				// マスクパネル
				CreateMask(),
                // 背景
				CreateBackgroundBuilder(panelCloseAction2)
            }
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action panelCloseAction) {
        var builder =
            new VFGameObjectBuilder {
                Texture = SaveSlotTexture.Background,
                Position = new VFPosition(0, 17, 0),
                NameAndDepth = Depth.Background,
                Animation = new PopupAnimation()
            };

        // The close button and charm are added before the slot rows.
        builder.Children.Add(CreateCloseButtonBuilder(panelCloseAction));
        builder.Children.Add(CreateBackGroundCharmBuilder());

        // セーブスロット
        foreach (SaveSlotDto dto in SaveSlotDtoSave) {
            // Each season has a fixed row height, for example DoubtPart at y 146 and Sequel at y
            // -128, with start at x 29, map at x 106.5 and label at x -99. Two slots with the same
            // season stack at the same spot, and unlisted seasons add nothing.
            switch (dto.SeasonId) {
            case SeasonId.DoubtPart:
                builder.Children.Add(CreateStartButtonBuilder(new VFPosition(29, 146, 0), dto));
                builder.Children.Add(CreateStoryMapButtonBuilder(new VFPosition(106.5f, 145.5f, 0), dto));
                builder.Children.Add(CreateStoryNameLabelBuilder(new VFPosition(-99, 145.5f, 0), dto));
                break;

            case SeasonId.LovePart:
                // Without a purchase the LovePart row has no start button, but its map button and
                // label are still added.
                if (dto.PurchaseFlag) {
                    builder.Children.Add(CreateStartButtonBuilder(new VFPosition(29, 7, 0), dto));
                }
                builder.Children.Add(CreateStoryMapButtonBuilder(new VFPosition(106.5f, 6.5f, 0), dto));
                builder.Children.Add(CreateStoryNameLabelBuilder(new VFPosition(-99, 11.5f, 0), dto));
                break;

            case SeasonId.Sequel:
                builder.Children.Add(CreateStartButtonBuilder(new VFPosition(29, -128, 0), dto));
                builder.Children.Add(CreateStoryMapButtonBuilder(new VFPosition(106.5f, -128.5f, 0), dto));
                builder.Children.Add(CreateStoryNameLabelBuilder(new VFPosition(-99, -128.5f, 0), dto));
                break;

            default:
                break;
            }
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateBackGroundCharmBuilder() {
        // Pins the charm's top edge to its position by setting the widget pivot to Top.
        Action<GameObject> setting = (gameObject) => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        };

        var builder =
            new VFGameObjectBuilder(setting) {
                Sprite = SaveSlotAtlas.BackgroundCharm,
                Position = new VFPosition(147.5f, 264, 0),
                NameAndDepth = Depth.BackgroundCharm,
                Animation = new CharmRightAnimation()
            };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction) {
        var builder =
            new VFButtonBuilder {
                Sprite = PopUpAtlas.ButtonPopupClose,
                Position = new VFPosition(0, -296, 0),
                NameAndDepth = Depth.CloseButton,
                SE = ResourceSE.SE_02,
            };
        builder.AddSetting += quitPressedScaleUpAddSetting;
        // Clicking the close button runs the action from CreatePanel, which sets IsPanelDestroy.
        builder.OnClick += () => panelCloseAction();

        return builder;
    }

    private static IVFGameObjectBuilder CreateStartButtonBuilder(VFPosition position, SaveSlotDto updateInfo) {

        // Sets the shared flag to true each time a start button is built; the IsEnabled delegate
        // below reads it whenever it is evaluated.
        SessionManager.Download.IsBytesDownload = true;

        var builder =
            new VFButtonBuilder {
                Sprite = SaveSlotAtlas.StartButton,
                Position = position,
                NameAndDepth = Depth.StartButton,
                SE = ResourceSE.SE_01,
            };

        builder.AddSetting += quitPressedScaleUpAddSetting;
        builder.IsEnabled += () => SessionManager.Download.IsBytesDownload;
        // A disabled start button is tinted white.
        builder.Disabled = Color.white;
        builder.OnClick += () => {

            // Session state is written before StartStory so the story starts at this slot's story
            // with the choice number reset to 0.
            SessionManager.Story.SeasonId = updateInfo.SeasonId;
            SessionManager.Story.StoryId = updateInfo.StoryId;
            SessionManager.Story.ChoiceNumber = 0;
            SessionManager.StoryChatTalk.IsSearch = true;
            SessionManager.StorySns.IsSearch = true;

            // Each season also sets one extra value; for Sequel it is the slot's SequelEventId.
            if (updateInfo.SeasonId == SeasonId.DoubtPart) {
                SessionManager.Story.LoveMeterDisplayFlag = false;
            } else if (updateInfo.SeasonId == SeasonId.LovePart) {
                SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
            } else if (updateInfo.SeasonId == SeasonId.Sequel) {
                SessionManager.Story.SequelEventId = updateInfo.SequelEventId;
            }

            StoryManager.StartStory();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryMapButtonBuilder(VFPosition position, SaveSlotDto dto) {
        var builder =
            new VFButtonBuilder {
                Sprite = SaveSlotAtlas.StoryMapButton,
                Position = position,
                NameAndDepth = Depth.StoryMapButton,
                SE = ResourceSE.SE_01,
            };

        builder.AddSetting += quitPressedScaleUpAddSetting;
        builder.OnClick += () => {

            // DoubtPart and LovePart reset EpisodeTypeId to 0, and only LovePart also sets
            // NowPlace to Top; Sequel changes only the season and keeps the earlier values.
            if (dto.SeasonId == SeasonId.DoubtPart) {
                SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                SessionManager.StoryMap.EpisodeTypeId = 0;

            } else if (dto.SeasonId == SeasonId.LovePart) {
                SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                SessionManager.StoryMap.EpisodeTypeId = 0;
                SessionManager.StoryMap.NowPlace = StorymapNowPlace.Top;

            } else if (dto.SeasonId == SeasonId.Sequel) {
                SessionManager.StoryMap.SeasonId = SeasonId.Sequel;
            }

            // Runs after the session values are set.
            Scene.StoryMap.Move();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryNameLabelBuilder(VFPosition position, SaveSlotDto dto) {
        // The story name is left aligned and wraps within a width of 110, up to 3 lines.
        var builder =
            new VFLabelBuilder {
                Position = position,
                NameAndDepth = Depth.StoryNameLabel,
                Message = new VFMessage(dto.StoryName),
                Font = ResourceFont.MainFont,
                FontSize = 15,
                FontColor = Color.black,
                Alignment = NGUIText.Alignment.Left,
                MaxLine = 3,
                Width = 110,
            };

        return builder;
    }

    private static IVFGameObjectBuilder CreateMask() {
        // A sliced sprite, centered and sized from ScreenUtil, that covers the screen behind the
        // popup.
        var builder =
            new VFGameObjectBuilder {
                NameAndDepth = Depth.Mask,
                Sprite = SaveSlotAtlas.MaskBackground,
                SpriteType = UIBasicSprite.Type.Sliced,
                LocalPosition = new VFPosition(VFPositionType.Center, null, 0),
                Height = ScreenUtil.MaskHeight,
                Width = ScreenUtil.MaskWidth,
            };

        return builder;
    }
}
