/*
 * Builds the popup shown after an event ends. It is a single panel at PopupControl depth holding
 * an animated background. On that background sit a banner downloaded from the event info server, a
 * message that includes the event end date, and a button that returns to my page. PanelList
 * creates a fresh builder tree each time it is read. Before changing scene, the button clears the
 * event-scene display flag and resets the story SNS and evidence bar prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベント終了時の通知シーン.
/// </summary>
public class EventFinishScene : AbstractVFScene
{
    public override IList<IVFPanelBuilder> PanelList
    {
        // A new list and new builders are created on every read, so nothing is shared between
        // builds.
        get { return new List<IVFPanelBuilder> { CreatePanelBuilder() }; }
    }

    /// <summary>
    /// 画面をレイヤーごとに管理するバッファの作成.
    /// </summary>
    /// <returns>The panel builder.</returns>
    private IVFPanelBuilder CreatePanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupControl,
            Children =
            {
                CreateBackgroundBuilder()
            }
        };
    }

    /// <summary>
    /// 背景の作成.
    /// </summary>
    /// <returns>The background builder.</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // The background carries the popup animation, and its three children are positioned
        // relative to it at y 26.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new VFTexture("bg_event_end_popup.png", ResourceDirectory.EventMypageTexture),
            Animation = new PopupAnimation(),
            LocalPosition = new VFPosition(0, 26, 0),
            Children =
            {
                CreateEventBannarBuilder(),
                CreateEventFinishLabelBuilder(),
                CreateButtonBuilder()
            }
        };
    }

    /// <summary>
    /// バナー画像の表示.
    /// </summary>
    /// <returns>The event banner builder.</returns>
    private IVFGameObjectBuilder CreateEventBannarBuilder()
    {
        return new VFGameObjectBuilder
        {
            Texture = new VFTexture("TransparencyBG.png"),
            AddSetting = (GameObject gameObject) =>
            {
                // The banner URL is built from SrcServer.EventInfo and CloseEventId; for id 12,
                // the file is bg_event_end_status_popup_logo_12.png.
                var path = string.Format("{0}/bg_event_end_status_popup_logo_{1}.png", SrcServer.EventInfo, SessionManager.Event.CloseEventId);
                var banner = gameObject.GetComponent<UITexture>();
                // The transparent placeholder texture stays visible until this coroutine, run on
                // the scene controller, draws the downloaded image into the banner's UITexture.
                VFSceneManager.SceneController.StartCoroutine(
                    ImageUtil.DrawWWWImageWithSize(path, banner)
                );
            },
            NameAndDepth = Depth.Banner,
            LocalPosition = new VFPosition(0, 223, 0)
        };
    }

    /// <summary>
    /// イベント終了の説明文表示メッセージ.
    /// </summary>
    /// <returns>The event finish label builder.</returns>
    private IVFGameObjectBuilder CreateEventFinishLabelBuilder()
    {
        // string.Format fills placeholder {0} of the finish message with EventEndDate, inside a
        // 350 by 100 label.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Width = 350,
            Height = 100,
            FontSize = 18,
            LocalPosition = new VFPosition(0, 40, 0),
            Message = new VFMessage(string.Format(Message.EventFinish.Message, SessionManager.Event.EventEndDate))
        };
    }

    /// <summary>
    /// ボタンの作成.
    /// </summary>
    /// <returns>The button builder.</returns>
    private IVFGameObjectBuilder CreateButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Texture = new VFTexture("button_popup_mypage_large.png", ResourceDirectory.EventMypageTexture),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            LocalPosition = new VFPosition(0, -250, 0),
            OnClick = () =>
            {
                // The flag and both prefs are reset before the scene move is requested, so the
                // my-page scene starts with them cleared.
                SessionManager.Event.IsEventSceneDisplay = false;
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                SceneMoveUtil.MyPageSceneMoveFromEvent();
            }
        };
    }

    /// <summary>
    /// 表示されるオブジェクトのレイヤー情報.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each member is passed as NameAndDepth, which gives the object both its name and its
        /// layer, in the order listed here.
        /// </summary>
        Background,
        Banner,
        Label,
        Button
    }
}
