/*
 * Shows the event entry popup. Create builds the event's background and entry-button image names
 * from the current event id, deletes finished event files, stores the display time and builds a
 * masked panel. The panel's IsDestroy check reads a flag that only the close button clears. The
 * entry button stays disabled until the session reports the event files deleted. Its click runs
 * the entry request, which makes every texture in the session's list local and then moves to the
 * event my-page scene, going through the download scene when the stored event update time is out
 * of date.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LANNEZO.Core;

public class EventEntryPopup : IMyPagePopup
{

    public string AnnounceDeadline { get; set; }

    public List<IVFTexture> TextureList { get; set; }

    /// <summary>
    /// Static, so the image-loading setup delegates read whatever the latest Create call set; with
    /// event id 12 this becomes "bg_event_12_entry_popup.png".
    /// </summary>
    public static string BackgroundFileName { get; set; }

    public static string EntryButtonFileName { get; set; }

    /// <summary>
    /// Each builder below names itself with one member of this enum through NameAndDepth.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        CampaignBackground,
        Label,
        CheckButton,
        CloseButton,
    }

    public void Create(Action afterClosePopup = null)
    {
        // Both names must be set before the panel is built, because the setup delegates that load
        // the images read them.
        BackgroundFileName = "bg_event_" + SessionManager.Event.EventId + "_entry_popup.png";
        EntryButtonFileName = "button_event_" + SessionManager.Event.EventId + "_entry_start.png";
        EventFileDelete.DeleteFinishedEvent();
        Action createPopup = () =>
        {
            // Stores the current Unix time as a string, recording when the popup was last shown.
            MyPagePrefs.ShowedEventEntryPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
            NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
            CreatePanelBuilder(afterClosePopup).Create(null);
        };
        createPopup();
    }

    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
    {
        // Captured by both the close delegate and the IsDestroy check, so a close-button click is
        // what ends the panel.
        var isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;
        builder.Children.Add(this.CreateMask());
        builder.Children.Add(this.CreateBackground(close, afterClosePopup));
        builder.IsDestroy += () => !isExist;

        return builder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Width = ScreenUtil.MaskWidth,
            Height = ScreenUtil.MaskHeight,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, null),
        };
    }

    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0, 16);
        builder.Sprite = PopUpAtlas.BgPopupLarge;

        builder.Animation = new PopupAnimation();
        builder.Children.Add(this.CreateCampaignBackground());
        builder.Children.Add(this.CreateCloseButton(close, afterClosePopup));
        return builder;
    }

    private VFGameObjectBuilder CreateCampaignBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CampaignBackground;
        builder.Position = new VFPosition(1, 5);
        builder.Width = 480;
        builder.Height = 854;
        // A placeholder texture fills the 480 by 854 area until the coroutine started below draws
        // the server image into the same UITexture.
        builder.Texture = new VFTexture("TransparencyBG.png");
        builder.AddSetting += (gameObject) =>
        {
            var filePath = SrcServer.EventInfo + "/" + BackgroundFileName;
            var circleBar = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(filePath, circleBar));
        };
        builder.Children.Add(this.CreateEntryButton1());
        return builder;
    }

    private VFButtonBuilder CreateEntryButton1()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CheckButton;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.AddSetting += (gameObject) =>
        {
            var filePath = SrcServer.EventInfo + "/" + EntryButtonFileName;
            var circleBar = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(filePath, circleBar));
        };
        builder.Width = 259;
        builder.Height = 61;
        builder.Position = new VFPosition(1, -257);

        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Polled by the button, so entry stays blocked until the session flags the event files as
        // deleted.
        builder.IsEnabled += () =>
        {
            return SessionManager.Event.IsEventFileDeleted;
        };

        builder.OnClick += () =>
        {
            // The event id is saved right after EntryExecute starts the asynchronous entry
            // request, not after it completes.
            this.EntryExecute();
            EventMyPagePrefs.SavedEventId = SessionManager.Event.EventId;
        };

        return builder;
    }

    private void EntryExecute()
    {
        // Counts finished textures, whether already present or downloaded. With three textures of
        // which one is missing, two calls come from the loop and the third from the download
        // callback, and only that third call moves the scene.
        int count = 0;
        Action callback = () =>
        {
            count++;
            // An empty TextureList gets one direct call below, so the scene still moves; a download
            // whose callback never fires blocks it.
            if (count >= SessionManager.Event.TextureList.Count)
            {
                SessionManager.Event.IsEventSceneDisplay = true;
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                SessionManager.Story.SeasonId = SeasonId.Event;

                // A stored update time of 0, or one older than the session's LastUpdate, routes
                // through the download scene with EventMypage queued as the next scene; otherwise
                // the event my-page opens directly.
                long value = DownloadPrefs.GetEventLastUpdate();
                if (value == 0)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                    return;
                }
                if (value < SessionManager.Download.LastUpdate)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                    return;
                }
                Scene.EventMypage.Move();
            }
        };

        // Set unconditionally before the request runs, whatever its outcome.
        SessionManager.Event.EntryExecuteFlag = true;
        var eventEntryDao = new EventEntryDao((result) =>
        {
            foreach (IVFTexture texture in SessionManager.Event.TextureList)
            {
                if (texture.IsExist == false)
                {
                    // The download callback counts the texture regardless of its result, so a
                    // failed download still advances the count.
                    var dao = new VFDownloadDao(texture, (resorce, ret) =>
                    {
                        callback();
                    });
                    dao.Execute();
                    continue;
                }
                callback();
            }
            if (SessionManager.Event.TextureList.Count == 0)
            {
                callback();
            }
        });
        eventEntryDao.Execute();
    }

    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(5, -367);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // afterClosePopup runs while isExist is still true, so it executes before the panel is
            // flagged for destruction.
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }

            //Warning: close()の実行順番をここにする必要がある
            close();
        };
        return builder;
    }

}
