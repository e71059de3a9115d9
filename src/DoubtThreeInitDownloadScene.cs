/*
 * Runs the initial asset download screen. The DAO supplies the download list, and Init resets the
 * session's download log fields, starts an elapsed-time coroutine and hands the list to
 * DownloadHelper, whose callback fills the real progress counters. The progress panel's per-frame
 * updates move displayed counters toward those values one percent per frame. When the display has
 * shown the last file at 100% for over half a second, the panel marks itself finished, records the
 * elapsed time and, for a non-default download type, sends it through a DAO. Destroying that
 * panel, or a report of zero files, leads to MoveNextScene, which picks the next scene and clears
 * one-use session data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtThreeInitDownloadScene : AbstractVFScene
{
    /// <summary>
    /// Download type codes stored in the session; any value other than the default makes the
    /// completion step send a download-time log.
    /// </summary>
    public const int DownloadTypeDefault = 0;
    public const int DownloadTypeEventDl = 2;
    public const int DownloadTypeDoubt3InitDl = 3;
    public const int DownloadEventIdDefault = 0;

    private enum Depth { Background, ProgressBarOff, ProgressBarOn, ProgressLabel, CountLabel }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM14; } }

    /// <summary>
    /// Filled by the DAO's callback; Init passes it to DownloadHelper as is.
    /// </summary>
    private IList<DownloadResource> DownloadList;
    /// <summary>
    /// Real progress reported by DownloadHelper: the reported file count, the total number of files
    /// and the percent of the current file.
    /// </summary>
    private int ProgressCount;
    private int TotalCount;
    private int ProgressRate;
    /// <summary>
    /// Displayed values that trail the real ones. The count starts at 1, so the label shows file 1
    /// while the first file loads, and a total of zero can never equal it.
    /// </summary>
    private int DisplayProgressCount = 1;
    private int DisplayProgressRate;

    /// <summary>
    /// Accumulates elapsed seconds of the download rather than holding a start time.
    /// </summary>
    private float startTime;
    private bool timerStop;

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();

            daoList.Add(new InitDownloadListDao(downloadList => DownloadList = downloadList));

            return daoList;
        }
    }

    public override IList<IVFPanelBuilder> PanelList { get { return new List<IVFPanelBuilder> { CreateBackgroundPanel(), CreateProgressBarPanel() }; } }

    public override void Init()
    {
        // Clears the download log fields before the download begins; the background builder sets
        // the type and event id from the season.
        SessionManager.Download.DownloadType = DownloadTypeDefault;
        SessionManager.Download.DownloadEventId = DownloadEventIdDefault;
        SessionManager.Download.DownloadTime = 0;

        startTime = 0;
        // The coroutine runs on the scene controller and adds each frame's time until the
        // completion step sets timerStop.
        VFSceneManager.SceneController.StartCoroutine(downloadTimer());

        DownloadHelper.Start(DownloadList, UpdateProgress);
    }

    private IEnumerator downloadTimer()
    {
        while (!timerStop)
        {
            startTime += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Callback from DownloadHelper: it copies the reported values for the display animation and
    /// mirrors the total into the session for the log.
    /// </summary>
    private void UpdateProgress(DownloadProgressDto progressDto)
    {
        ProgressCount = progressDto.ProgressCount;
        TotalCount = progressDto.TotalCount;
        ProgressRate = progressDto.FileProgressRate;
        SessionManager.Download.DownloadFileCount = TotalCount;

        // With nothing to download, the display can never reach its finish state, because the
        // displayed count starts at 1. The type is reset to default and the scene is left straight
        // away.
        if (TotalCount == 0)
        {
            SessionManager.Download.DownloadType = DownloadTypeDefault;
            MoveNextScene();
        }
    }

    /// <summary>
    /// Stores the session's last-update stamp only when it is newer than the saved one, then moves
    /// to the requested scene, or to DoubtThreeMyPage when none is set.
    /// </summary>
    private void MoveNextScene()
    {
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate())
        {
            DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
        }

        var nextSceneName = SessionManager.Download.NextSceneName;
        if (nextSceneName == null)
        {
            Scene.DoubtThreeMyPage.Move();
        }
        else
        {
            Scene.Move(nextSceneName);
        }

        //再利用の無いものは破棄
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.NextSceneName = null;
        
        // The event textures back the rotating background. After the move, each one is deleted and
        // the list is set to null.
        if (SessionManager.Event.TextureList != null)
        {
            foreach (var texture in SessionManager.Event.TextureList)
            {
                texture.Delete();
            }
            SessionManager.Event.TextureList = null;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackgroundBuilder() },
        };
    }

    /// <summary>
    /// Chooses background textures by season. For events, the session's event textures swap every 5
    /// seconds and the event id is recorded for the log; otherwise two fixed backgrounds swap every
    /// 10 seconds.
    /// </summary>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        IList<IVFTexture> textureList;
        UITexture texture = null;

        float waitTime = 10;

        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            SessionManager.Download.DownloadType = DownloadTypeEventDl;
            SessionManager.Download.DownloadEventId = SessionManager.Event.EventId;
            // A missing list counts as empty: the background then starts blank and does not rotate.
            textureList = SessionManager.Event.TextureList ?? new List<IVFTexture>();
            waitTime = 5;
        }
        else
        {
            SessionManager.Download.DownloadType = DownloadTypeDoubt3InitDl;
            SessionManager.Download.DownloadEventId = DownloadEventIdDefault;

            textureList = new List<IVFTexture> { DownloadTexture.DoubtThreeInitBackground1, DownloadTexture.DoubtThreeInitBackground7 };
        }

        var listIndex = 0;
        var timer = 0f;
        System.Action nextTexture = null;
        nextTexture = () =>
        {
            timer = 0;
            // Advances with wrap-around: with two textures the index goes 0, 1, 0. With an empty
            // list it stays 0 and the texture is not touched.
            listIndex = ((listIndex + 1) < (textureList.Count)) ? (listIndex + 1) : 0;
            if (textureList.Count > 0) texture.mainTexture = textureList[listIndex].GetTexture();
        };

        // The creation callback captures the UITexture that nextTexture changes; a tap also calls
        // nextTexture and so restarts the timer.
        return new VFButtonBuilder(gameObject => texture = gameObject.GetComponent<UITexture>())
        {
            NameAndDepth = Depth.Background,
            Texture = textureList.Count > 0 ? textureList[listIndex] : null,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            Normal = Color.white,
            Hover = Color.white,
            Pressed = Color.white,
            Disabled = Color.white,
            Update = () =>
            {
                timer += Time.deltaTime;
                if (timer >= waitTime)
                {
                    nextTexture();
                }
            },
            OnClick = nextTexture,
        };
    }

    private IVFPanelBuilder CreateProgressBarPanel()
    {
        // isFinish is what IsDestroy reports; timer counts the pause after the display shows
        // completion.
        var isFinish = false;
        var timer = 0f;

        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ProgressBar,
            Children =
            {
                CreateProgressOffBuilder(),
                CreateProgressOnBuilder(),
                CreateProgressLabelBuilder(),
                CreateCountLabelBuilder(),
            },
            Update = () =>
            {
                // Moves the display one step per frame. It holds once the last file shows 100%;
                // after a file reaches 100% it moves to the next file at 0%; otherwise it adds 1%.
                // Example: reported file 2 at 40% with the display at file 1 and 100% gives file 2
                // at 0%, then 40 frames later 40%.
                if (DisplayProgressCount == TotalCount && DisplayProgressRate == 100) { return; }
                if (DisplayProgressCount < ProgressCount && DisplayProgressRate == 100)
                {
                    ++DisplayProgressCount;
                    DisplayProgressRate = 0;
                    return;
                }
                // While the displayed count lags, the percent climbs to 100 even if the reported
                // rate is lower, so each earlier file shows a full bar.
                if (DisplayProgressCount < ProgressCount || DisplayProgressRate < ProgressRate)
                {
                    ++DisplayProgressRate;
                    return;
                }
            }
        };

        // A second handler waits 0.5 seconds after the display reaches the last file at 100%. It
        // then stores the whole seconds elapsed, stops the timer and lets the panel be destroyed.
        panelBuilder.Update += () =>
        {
            if (DisplayProgressCount != TotalCount || DisplayProgressRate != 100) { return; }
            timer += Time.deltaTime;
            if (timer > 0.5f)
            {
                isFinish = true;

                SessionManager.Download.DownloadTime = (int)startTime;
                timerStop = true;

                // Any non-default type sends the log; its callback then resets the type, time and
                // file count.
                if (SessionManager.Download.DownloadType != DownloadTypeDefault)
                {
                    // ログデータ登録
                    new DownloadTimeRegistDao(downloadResult =>
                        {
                            SessionManager.Download.DownloadType = DownloadTypeDefault;
                            SessionManager.Download.DownloadTime = 0;
                            SessionManager.Download.DownloadFileCount = 0;
                        }).Execute();
                }
            }
        };

        // Once finished, the panel is destroyed, and destruction is what calls MoveNextScene on
        // the normal path.
        panelBuilder.IsDestroy += () => isFinish;
        panelBuilder.AfterDestroy += () => MoveNextScene();
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProgressBarOff,
            Texture = DownloadTexture.ProgressBarOff,
            LocalPosition = new VFPosition(0, -390, 0)
        };
    }

    private IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        UITexture texture = null;

        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProgressBarOn,
            Texture = DownloadTexture.ProgressBarOn,
            LocalPosition = new VFPosition(0, -390, 0),
            AddSetting = gameObject =>
            {
                // A horizontally filled texture that starts empty; each frame its fill follows the
                // displayed percent, so 40% gives 0.4.
                texture = gameObject.GetComponent<UITexture>();
                texture.type = UIBasicSprite.Type.Filled;
                texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                texture.fillAmount = 0f;
            },
            Update = () => texture.fillAmount = DisplayProgressRate / 100f
        };
    }

    private IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CountLabel,
            Width = 100,
            Height = 24,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Right,
            LocalPosition = new VFPosition(-59, -408, 0),
            UpdateText = () =>
            {
                // No text is returned until a total arrives; the bracketed prefix is NGUI colour
                // and bold markup.
                if (TotalCount == 0) { return null; }
                return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
            },
        };
    }

    /// <summary>
    /// Starts at 0%, then shows the displayed percent of the current file with the same markup as
    /// the count label.
    /// </summary>
    private IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ProgressLabel,
            Width = 50,
            Height = 24,
            Message = new VFMessage("0%"),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Right,
            LocalPosition = new VFPosition(24, -408, 0),
            UpdateText = () => { return new VFMessage("[e3007e][b]" + DisplayProgressRate + "%"); }
        };
    }
}
