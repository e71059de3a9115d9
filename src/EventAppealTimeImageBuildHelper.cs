using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeImageBuildHelper
{
    private enum Depth
    {
        Character,
        Letter,
        TapObject,
        Button,
    }

    /// <summary>
    /// Assigned by the builder callback when the object is created. Stays null when the character
    /// image is not added to the panel.
    /// </summary>
    public static GameObject Character;
    public static GameObject Letter;
    private static bool IsDestroy { get; set; }

    public static void Create()
    {
        // Resets the state before building, so a true value left from an earlier run cannot
        // destroy the new panel straight away.
        IsDestroy = false;
        Character = null;
        Letter = null;

        var eventAppealTimeImagePanel = CreateEventAppealTimeImagePanel();
        eventAppealTimeImagePanel.Create();

        // テストモード（モンキー、オールモンキー）ならばAuto Tapを行う
        if (SessionManager.UserStatus.EventAppealTimeAllTestMode ||
            SessionManager.UserStatus.EventAppealTimeMonkeyTestMode)
        {
            VFSceneManager.SceneController.StartCoroutine(AnimationEnd());
        }
    }

    /// <summary>
    /// After six seconds, does the same as a tap: flags both the result animation and this panel
    /// for destruction and builds the result panel.
    /// </summary>
    private static System.Collections.IEnumerator AnimationEnd()
    {
        yield return new WaitForSeconds(6);

        EventAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
        IsDestroy = true;
        EventAppealTimeResultBuildHelper.Create();
    }

    private static IVFPanelBuilder CreateEventAppealTimeImagePanel()
    {
        var eventAppealTimeImagePanel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeImage
        };

        // The character image is added only for Special questions or when IsEventNormalExcellent
        // is set. In every other case Character stays null.
        if (SessionManager.EventAppealTime.EventQuestionType ==
            (int)EventAppealTimeHelper.EventQuestionType.Special ||
            SessionManager.EventAppealTime.IsEventNormalExcellent)
        {
            eventAppealTimeImagePanel.Children.Add(CreateCharaImageBuilder());
        }

        eventAppealTimeImagePanel.Children.Add(CreateLetterBuilder());
        eventAppealTimeImagePanel.Children.Add(CreateTapButtonObjectBuilder());
        eventAppealTimeImagePanel.Children.Add(CreateTapToNextAreaBuilder());

        eventAppealTimeImagePanel.IsDestroy += () => { return IsDestroy; };
        eventAppealTimeImagePanel.AfterDestroy += () =>
            {
                IsDestroy = false;
                Character = null;
                Letter = null;
            };

        return eventAppealTimeImagePanel;
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var eventCharaImageBuilder = new VFGameObjectBuilder(gameObject =>
        {
            Character = gameObject;
        })
        {
            NameAndDepth = Depth.Character,
            Texture = new DlTexture(SessionManager.EventAppealTime.EventCharaImageFileName),
            LocalPosition = new VFPosition(0, 0, 0)
        };

        return eventCharaImageBuilder;
    }

    private static IVFGameObjectBuilder CreateLetterBuilder()
    {
        var eventLetterBuilder = new VFGameObjectBuilder(gameObject =>
             {
                 Letter = gameObject;
             })
        {
            NameAndDepth = Depth.Letter,
            Texture = new DlTexture(SessionManager.EventAppealTime.EventCommentFileName),
            LocalPosition = ScreenUtil.OffscreenPosition
        };

        return eventLetterBuilder;
    }

    private static IVFGameObjectBuilder CreateTapButtonObjectBuilder()
    {
        var tapToNextObject = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TapObject,
            Sprite = EventAppealTimeAtlas.EventTapButton,
            Animation = new ButtonEffectAnimation(),
            LocalPosition = new VFPosition(189, -390, 0),
        };

        return tapToNextObject;
    }

    private static IVFGameObjectBuilder CreateTapToNextAreaBuilder()
    {
        // Sized to the full display and centred, so a tap anywhere on screen advances to the
        // result panel.
        var tapToNextArea = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
            OnClick = () =>
                {
                    EventAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
                    IsDestroy = true;

                    EventAppealTimeResultBuildHelper.Create();
                }
        };

        return tapToNextArea;
    }
}
