/*
 * Shows the initial or event download screen. InitDownloadListDao supplies the resource list, and
 * Init starts DownloadHelper plus a coroutine that measures elapsed time. Progress reports are
 * stored in fields that per-frame panel updates animate into a bar, percentage and file counter.
 * The background builder also sets the session's download type and event ID and cycles through
 * season-specific images. When the display has shown the last file at 100 percent for half a
 * second, the elapsed seconds are saved, reported through DownloadTimeRegistDao unless the type is
 * default, and the scene moves on after recording the newest timestamp.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// ダウンロード画面
/// </summary>
public class InitDownloadScene : AbstractVFScene
{
    /// <summary>ダウンロードタイプ(デフォルト)</summary>
    public const int DownloadTypeDefault = 0;

    /// <summary>ダウンロードタイプ(初回ダウンロード)</summary>
    public const int DownloadTypeInitDl = 1;

    /// <summary>ダウンロードタイプ(イベントダウンロード)</summary>
    public const int DownloadTypeEventDl = 2;

    /// <summary>イベントID(デフォルト)</summary>
    public const int DownloadEventIdDefault = 0;

    /// <summary>ダウンロード リスト</summary>
    IList<DownloadResource> DownloadList;

    /// <summary>ダウンロード済み 数</summary>
    int ProgressCount;

    /// <summary>ダウンロード 総数</summary>
    int TotalCount;

    /// <summary>ダウンロード済み 割合</summary>
    int ProgressRate;

    /// <summary>表示用 ダウンロード済み 割合</summary>
    int DisplayProgressRate;

    /// <summary>表示用 ダウンロード済み 数</summary>
    int DisplayProgressCount = 1;

    /// <summary>
    /// 階層定義
    /// </summary>
    enum Depth
    {
        /// <summary>背景</summary>
        Background,

        /// <summary>背景の進捗バー</summary>
        ProgressBarOff,

        /// <summary>前面の進捗バー</summary>
        ProgressBarOn,

        /// <summary>解凍の文言</summary>
        ProgressLabel,

        /// <summary>数の表示</summary>
        CountLabel
    }

    // ================
    // IVFScene
    // ================

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM14; }
    }

    /// <summary>
    /// 使用する保持情報の生成
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();
            // The DAO callback stores the list that Init later hands to DownloadHelper.
            daoList.Add(new InitDownloadListDao((IList<DownloadResource> downloadList) => {
                this.DownloadList = downloadList;
            }));
            return daoList;
        }
    }

    /// <summary>
    /// 使用するパネルの生成
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>{
                this.CreateBackgroundPanel(),
                this.CreateProgressBarPanel()
            };
        }
    }

    /// <summary>
    /// シーン初期化処理
    /// </summary>
    public override void Init()
    {
        // Resets the session's download bookkeeping and the elapsed-time counter before starting
        // the timer coroutine and the download.
        SessionManager.Download.DownloadType = InitDownloadScene.DownloadTypeDefault;
        SessionManager.Download.DownloadEventId = InitDownloadScene.DownloadEventIdDefault;
        SessionManager.Download.DownloadTime = 0;
        startTime = 0.0f;
        // The coroutine runs on the shared scene controller and ends once timerStop is set by the
        // completion handler.
        VFSceneManager.SceneController.StartCoroutine(downloadTimer());

        DownloadHelper.Start(this.DownloadList, UpdateProgress, null);
    }

    bool timerStop = false;
    float startTime = 0.0f;
    /// <summary>
    /// Adds each frame's deltaTime to startTime, so startTime holds the seconds elapsed since Init
    /// until timerStop is set.
    /// </summary>
    System.Collections.IEnumerator downloadTimer() 
    {
        while (!this.timerStop) {
            startTime += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// ダウンロードの進捗を更新する
    /// </summary>
    void UpdateProgress(DownloadProgressDto progressDto)
    {
        // Besides storing the values for the panel animation, this mirrors the total file count
        // and current rate into SessionManager.Download.
        this.ProgressCount = progressDto.ProgressCount;
        this.TotalCount = progressDto.TotalCount;
        this.ProgressRate = progressDto.FileProgressRate;

        SessionManager.Download.DownloadFileCount = TotalCount;
        SessionManager.Download.FileProgressRate = ProgressRate;
          
        // With no files, the display can never reach its finish state because DisplayProgressCount
        // starts at 1. So the type is reset to default and the scene leaves directly, without
        // registering a download time.
        if (this.TotalCount == 0){
            SessionManager.Download.DownloadType = InitDownloadScene.DownloadTypeDefault;
            MoveNextScene();
            return;
        }
    }

    /// <summary>
    /// 次のシーンに遷移
    /// </summary>
    void MoveNextScene()
    {
        // These timestamps are kept per kind (event versus everything else), not per episode, and
        // are only raised when LastUpdate is newer.
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // イベントの最終更新時刻を更新
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventLastUpdate())
            {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Download.LastUpdate);
            }
        }
        else
        {
            // 最終更新時刻を更新
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate())
            {
                DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
            }
        }


            
        // NextSceneName is read here before it is cleared; without one, the player goes to My
        // Page.
        if (SessionManager.Download.NextSceneName != null)
        {
            // 遷移先が設定されていたら遷移
            Scene.Move(SessionManager.Download.NextSceneName);
        }
        else
        {
            // マイページに移行
            SceneMoveUtil.MyPageSceneMove();
        }
        // Cleared after the move, so the next download starts without a stale destination or
        // timestamp.
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.NextSceneName = null;
    }

    // パネル生成メソッド

    /// <summary>
    /// 背景パネル生成
    /// </summary>
    /// <returns>背景パネル ビルダ</returns>
    IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder() {
            NameAndDepth = PanelDepth.Background,
            Children = {
                this.CreateBackgroundBuilder()
            }
        };
    }

    /// <summary>
    /// 背景を作成
    /// </summary>
    /// <returns>背景 ビルダ</returns>
    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Besides choosing images, this sets the download type and event ID that the completion
        // handler later checks before registering the download time.
        List<IVFTexture> textureList;
        UITexture texture = null;
        float waitTime = 10.0f;

        // ダウンロードタイプの設定
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // Event downloads rotate the event's own images every 5 seconds; a missing event list
            // becomes an empty one.
            SessionManager.Download.DownloadType = InitDownloadScene.DownloadTypeEventDl;
            SessionManager.Download.DownloadEventId = SessionManager.Event.EventId;
            textureList = SessionManager.Event.TextureList ?? new List<IVFTexture>();
            waitTime = 5.0f;
        }
        else
        {
            SessionManager.Download.DownloadType = InitDownloadScene.DownloadTypeInitDl;
            SessionManager.Download.DownloadEventId = InitDownloadScene.DownloadEventIdDefault;
            // DoubtTwo takes its images from the session; other seasons use a fixed six-image
            // list.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                textureList = SessionManager.Download.TextureList;
            }
            else
            {
                textureList = new List<IVFTexture>{
                    DownloadTexture.DoubtThreeInitBackground2, 
                    DownloadTexture.InitBackground01,      
                    DownloadTexture.InitBackground02,      
                    DownloadTexture.DoubtThreeInitBackground5,
                    DownloadTexture.DoubtThreeInitBackground6, 
                    DownloadTexture.DoubtThreeInitBackground7
                };
            }
        }

        int listIndex = 0;
        float timer = 0.0f;
        // Resets the timer and advances the index with wrap-around. For events the index still
        // moves when the image is skipped, either because the event list is null or the chosen
        // image does not exist; the current image then stays shown.
        Action nextTexture = () => {
            timer = 0.0f;
            listIndex++;
            if(listIndex >= textureList.Count)
            {
                listIndex = 0;
            }
            if(SessionManager.Story.SeasonId == SeasonId.Event)
            {
                if(SessionManager.Event.TextureList == null || textureList[listIndex].IsExist == false)
                {
                    return;
                }
            }
            texture.mainTexture = textureList[listIndex].GetTexture();
        };

        VFButtonBuilder builder = new VFButtonBuilder((GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
        });
        builder.NameAndDepth = Depth.Background;
        // An empty list leaves the builder's texture unset.
        if (textureList.Count > 0) builder.Texture = textureList[listIndex];
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Normal = Color.white; 
        builder.Hover = Color.white; 
        builder.Pressed = Color.white; 
        builder.Disabled = Color.white;
        // Rotates after waitTime seconds (10, or 5 for events); a tap rotates at once and restarts
        // the wait.
        builder.Update += () => {
            timer += Time.deltaTime;
            if(timer >= waitTime)
            {
                nextTexture();
            }
        };
        builder.OnClick += nextTexture;
        return builder;
    }

    /// <summary>
    /// 進捗バーパネル生成
    /// </summary>
    /// <returns>進捗バーパネル ビルダ</returns>
    IVFPanelBuilder CreateProgressBarPanel()
    {
        bool isFinish = false;
        float timer = 0.0f;

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.ProgressBar;
        builder.Children.Add(this.CreateProgressOffBuilder());
        builder.Children.Add(this.CreateProgressOnBuilder());
        builder.Children.Add(this.CreateProgressLabelBuilder());
        builder.Children.Add(this.CreateCountLabelBuilder());
        // Each frame the displayed rate rises by one; when a file shows 100 and a later file has
        // been reported, the counter advances and the rate restarts at 0. Example: with
        // ProgressCount 2 and ProgressRate 30, file 1 climbs to 100, the counter moves to 2, and
        // the rate stops at 30.
        builder.Update += () =>
        {
            if(this.DisplayProgressCount == this.TotalCount && this.DisplayProgressRate == 100)
            {
                return;
            }

            if(this.DisplayProgressCount < this.ProgressCount && this.DisplayProgressRate == 100)
            {
                this.DisplayProgressCount++;
                this.DisplayProgressRate = 0;
                return;
            }

            if(this.DisplayProgressCount < this.ProgressCount || this.DisplayProgressRate < this.ProgressRate)
            {
                this.DisplayProgressRate++;
                return;
            }
        };
        // After half a second in the final display state, this marks the panel for destruction,
        // saves the elapsed whole seconds and stops the timer coroutine. For example, 12.7 seconds
        // is saved as 12.
        builder.Update += () =>
        {
            if(this.DisplayProgressCount != this.TotalCount || this.DisplayProgressRate != 100)
            {
                return;
            }
            timer += Time.deltaTime;
            if (timer > 0.5f)
            {
                isFinish = true;
                SessionManager.Download.DownloadTime = (int)startTime;
                this.timerStop = true;
                // Registration happens only for a non-default type. Its callback resets the type,
                // time and file count.
                if (SessionManager.Download.DownloadType != InitDownloadScene.DownloadTypeDefault)
                {
                    new DownloadTimeRegistDao((bool downloadResult) => {
                        SessionManager.Download.DownloadType = InitDownloadScene.DownloadTypeDefault;
                        SessionManager.Download.DownloadTime = 0;
                        SessionManager.Download.DownloadFileCount = 0;
                    }).Execute(null);
                }
            }

        };
        // Destruction follows isFinish, and every season then leaves through MoveNextScene; this
        // screen has no finish animation.
        builder.IsDestroy += () =>
        {
            return isFinish;
        };
        builder.AfterDestroy += () =>
        {
            MoveNextScene();
        };
        return builder;
    }

    /// <summary>
    /// 背景の進捗バーを作成
    /// </summary>
    /// <returns>進捗バー ビルダ</returns>
    IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOff;
        builder.Texture = DownloadTexture.ProgressBarOff;
        // The bar and labels use one fixed layout, with the labels 18 units below the bar.
        builder.LocalPosition = new VFPosition(0.0f, -390.0f, 0.0f);
        return builder;
    }

    /// <summary>
    /// 前面の進捗バーを作成
    /// </summary>
    /// <returns>進捗バー ビルダ</returns>
    IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        UITexture texture = null;
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOn;
        builder.Texture = DownloadTexture.ProgressBarOn;
        builder.LocalPosition = new VFPosition(0.0f, -390.0f, 0.0f);
        // Switches the texture to a horizontal fill once the GameObject exists, starting empty.
        builder.AddSetting += (GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0.0f;
        };
        builder.Update += () =>
        {
            // Float division maps a displayed rate of 75 to a fill of 0.75.
            texture.fillAmount = (float)this.DisplayProgressRate / 100;
        };
        return builder;
    }

    /// <summary>
    /// 進捗数に関するテキスト表示を作成
    /// </summary>
    /// <returns>進捗テキスト ビルダ</returns>
    IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountLabel;
        builder.Width = 100;
        builder.Height = 24;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(-59.0f, -408.0f, 0.0f);
        // No counter text is produced until a non-zero total is known.
        builder.UpdateText += () => {
            if (this.TotalCount == 0)
            {
                return null;
            }
            return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
        };
        return builder;
    }

    /// <summary>
    /// 進捗に関するテキスト表示を作成
    /// </summary>
    /// <returns>進捗テキスト ビルダ</returns>
    IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ProgressLabel;
        builder.Width = 50;
        builder.Height = 24;
        builder.Message = new VFMessage("0%");
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(24.0f, -408.0f, 0.0f);
        // Shows the animated rate, not the reported one, with NGUI color and bold markup.
        builder.UpdateText += () => {
            return new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
        };
        return builder;
    }
}
