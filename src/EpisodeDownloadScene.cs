/*
 * Shows the download screen for a story episode. A DAO chosen by season fetches the resource list,
 * and Init hands that list to DownloadHelper. Each progress report is stored in fields, and
 * per-frame panel updates turn those fields into a smoothly advancing bar, percentage and file
 * counter. The displayed values chase the reported ones by one percent per frame; once they show
 * the last file at 100 percent, a half-second pause destroys the progress panel. For DoubtThree
 * that destruction moves on to the next scene directly; otherwise it sets the prefab animator's
 * IsFinish flag, and the animation's end triggers the move.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;


/// <summary>
/// ダウンロード画面
/// </summary>
public class EpisodeDownloadScene : AbstractVFScene
{
    /// <summary>ダウンロードタイプ(倫理コードなし再ダウンロード)</summary>
    public const int DownloadTypeDoubt3InitDl = 3;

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

    /// <summary>Animator</summary>
    Animator Animator;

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

    /// <summary>
    /// 使用する保持情報の生成
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // The season decides which DAO fetches the list, and every branch's callback stores
            // its result in DownloadList. Init later passes that list to DownloadHelper, so this
            // callback must have run before Init. Any season other than Event or Sequel falls
            // through to EpisodeDownloadListDao.
            IList<IVFDao> daoList = new List<IVFDao>();
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                daoList.Add(new EventEpisodeDownloadListDao((IList<DownloadResource> downloadList) => {
                    this.DownloadList = downloadList;                
                }));
            }
            else if (SessionManager.Story.SeasonId == SeasonId.Sequel)
            {
                daoList.Add(new SequelDownloadListDao((IList<DownloadResource> downloadList) => {
                    this.DownloadList = downloadList;
                }));
            }
            else
            {
                daoList.Add(new EpisodeDownloadListDao((IList<DownloadResource> downloadList) => {
                    this.DownloadList = downloadList;
                }));
            }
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
        // Starts the download with the list stored by the DAO callback; UpdateProgress receives
        // each progress report.
        if(SessionManager.Story.SeasonId == SeasonId.Event)
        {
            DownloadHelper.Start(this.DownloadList, UpdateProgress, null);
        }
        else
        {
            DownloadHelper.Start(this.DownloadList, UpdateProgress, null);
        }
    }

    /// <summary>
    /// ダウンロードの進捗を更新する
    /// </summary>
    void UpdateProgress(DownloadProgressDto progressDto)
    {
        // Only copies the reported values; the progress panel's Update closures read these fields
        // every frame and animate toward them.
        this.ProgressCount = progressDto.ProgressCount;
        this.TotalCount = progressDto.TotalCount;
        this.ProgressRate = progressDto.FileProgressRate;

        // With nothing to download, the display can never reach DisplayProgressCount ==
        // TotalCount, because the count starts at 1 and the total is 0. The finish path in the
        // progress panel would then never fire, so the scene leaves immediately instead.
        if (this.TotalCount == 0){
            MoveNextScene();
            return;
        }
    }

    /// <summary>
    /// 次のシーンに遷移
    /// </summary>
    void MoveNextScene()
    {
        // Each season kind keeps its own stored timestamp: Event and ordinary episodes key it by
        // EpisodeId, Sequel by SequelEventId. The stored value is only raised, so an older or
        // equal LastUpdate leaves it unchanged.
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // イベントエピソードの最終更新時刻を更新
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId))
            {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
            }
        }
        else if(SessionManager.Story.SeasonId == SeasonId.Sequel)
        {
            // サイドエピソードの最終更新時刻を更新
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetSequelEventFileLastUpdate(SessionManager.Story.SequelEventId))
            {
                DownloadPrefs.SetSequelEventLastUpdate(SessionManager.Story.SequelEventId, SessionManager.Download.LastUpdate);
            }
        }
        else
        {
            // 最終更新時刻を更新
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId))
            {
                DownloadPrefs.SetLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
            }
        }


        // NextSceneName is read here before it is cleared below; when none was set, the player
        // returns to My Page.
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
        // Clearing these after the move leaves no stale timestamp or destination for the next
        // download screen.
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
        VFPanelBuilder builder = new VFPanelBuilder();
        // The background differs by season: DoubtThree gets a tappable slideshow, and every other
        // season gets the animated prefab whose Animator is needed when the progress panel
        // finishes.
        builder.NameAndDepth = PanelDepth.Background;

        if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.Children.Add(DoubtThreeCreateBackgroundBuilder());
        }
        else
        {
            builder.Children.Add(this.CreatePrefabBuilder());
        }
        return builder;
    }

    /// <summary>
    /// 進捗バーパネル生成
    /// </summary>
    /// <returns>進捗バーパネル ビルダ</returns>
    IVFPanelBuilder CreateProgressBarPanel()
    {
        // isFinish and timer are captured by the closures below and live as long as this panel
        // builder.
        bool isFinish = false;
        float timer = 0.0f;

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.ProgressBar;
        builder.Children.Add(this.CreateProgressOffBuilder());
        builder.Children.Add(this.CreateProgressOnBuilder());
        builder.Children.Add(this.CreateProgressLabelBuilder());
        builder.Children.Add(this.CreateCountLabelBuilder());
        // Advances the displayed progress by at most one step per frame. Example: with
        // ProgressCount 3 and ProgressRate 40, the rate climbs 0→100 for file 1, then the count
        // steps to 2 and the rate resets to 0. File 2 climbs the same way, and on file 3 the rate
        // stops at 40 until another report arrives.
        builder.Update += () =>
        {
            // Fully displayed, so nothing is left to animate.
            if (this.DisplayProgressCount == this.TotalCount && this.DisplayProgressRate == 100)
            {
                return;
            }

            // The displayed file is complete and a later file has been reported, so the counter
            // moves to the next file.
            if(this.DisplayProgressCount < this.ProgressCount && this.DisplayProgressRate == 100)
            {
                this.DisplayProgressCount++;
                this.DisplayProgressRate = 0;
                return;
            }

            // While a later file has been reported, the displayed rate climbs to 100 regardless of
            // ProgressRate; on the current file it stops at ProgressRate.
            if(this.DisplayProgressCount < this.ProgressCount || this.DisplayProgressRate < this.ProgressRate)
            {
                this.DisplayProgressRate++;
                return;
            }
        };
        // Once the display shows the last file at 100 percent, this waits just over 0.5 seconds of
        // accumulated frame time before flagging the panel for destruction, so the full bar is
        // visible briefly.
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
            }

        };
        // The panel is destroyed once isFinish is set; AfterDestroy then decides how the scene
        // ends.
        builder.IsDestroy += () =>
        {
            return isFinish;
        };
        if(SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            // DoubtThree has no prefab animator, so it moves on at once.
            builder.AfterDestroy += () =>
            {
                MoveNextScene();
            };
        }
        else
        {
            // Other seasons start the prefab's finish animation, and its OnAnimationEnd handler
            // from CreatePrefabBuilder then calls MoveNextScene. Animator is assigned in that
            // builder's callback, which exists only for non-DoubtThree backgrounds.
            builder.AfterDestroy += () =>
            {
                this.Animator.SetBool("IsFinish", true);
            };
        }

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
        // The bar and labels sit lower on DoubtThree (-390) than elsewhere (-72); in both layouts
        // the labels are placed 18 units below their bar.
        if(SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.LocalPosition = new VFPosition(0.0f, -390.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, -72.0f, 0.0f);
        }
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
        if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.LocalPosition = new VFPosition(0.0f, -390.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, -72.0f, 0.0f);
        }
        // The UITexture is only available once the GameObject exists; it is switched to a
        // horizontal fill so the bar can grow from empty.
        builder.AddSetting += (GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0.0f;
        };
        builder.Update += () =>
        {
            // The float cast avoids integer division: a displayed rate of 40 gives 0.4, not 0.
            // This relies on AddSetting having set texture first.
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
        if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.LocalPosition = new VFPosition(-59.0f, -408.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(-59.0f, -90.0f, 0.0f);
        }
        // Returns null while TotalCount is 0, so no "1 / 0" text is produced before the first
        // progress report or when nothing is downloaded.
        builder.UpdateText += () => {
            if (this.TotalCount == 0)
            {
                return null;
            }
            // The prefix is NGUI color and bold markup. DisplayProgressCount is the animated
            // counter, not the raw ProgressCount.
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
        if(SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.LocalPosition = new VFPosition(24.0f, -408.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(24.0f, -90.0f, 0.0f);
        }
        builder.UpdateText += () => {
            // Shows the animated DisplayProgressRate, not the reported rate, with the same markup
            // as the counter.
            return new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
        };
        return builder;
    }

    /// <summary>
    /// prefabの読み込み
    /// </summary>
    /// <returns>プレファブ ビルダ</returns>
    IVFGameObjectBuilder CreatePrefabBuilder()
    {
        VFPrefabBuilder builder;
        // The callback runs with the instantiated prefab. It keeps the Animator used when the
        // progress panel finishes and hooks the animation's end to MoveNextScene, which is how
        // non-DoubtThree screens leave.
        builder = new VFPrefabBuilder((GameObject gameObject) =>
        {
            this.Animator = gameObject.GetComponentInChildren<Animator>();
            VFAnimationController controller = gameObject.GetComponentInChildren<VFAnimationController>();
            controller.OnAnimationEnd += () =>
            {
                MoveNextScene();
            };
        });

        // DoubtTwo uses its own prefab; every other non-DoubtThree season uses the default one.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            builder.Prefab = new DoubtTwoInitDownloadPrefab();
        }
        else
        {
            builder.Prefab = new InitDownloadPrefab();
        }

        builder.Name = "DownloadAnimRoot";
        return builder;
    }

    /// <summary>
    /// 背景を作成
    /// </summary>
    /// <returns>背景 ビルダ</returns>
    IVFGameObjectBuilder DoubtThreeCreateBackgroundBuilder()
    {
        UITexture texture = null;
        float waitTime = 10.0f;

        // Building this background also tags the session's download as the DoubtThree re-download
        // type with the default event ID.
        SessionManager.Download.DownloadType = EpisodeDownloadScene.DownloadTypeDoubt3InitDl;
        SessionManager.Download.DownloadEventId = EpisodeDownloadScene.DownloadEventIdDefault;

        // Two background images alternate, starting at index 0.
        List<IVFTexture> textureList = new List<IVFTexture>{
            DownloadTexture.DoubtThreeInitBackground1, DownloadTexture.DoubtThreeInitBackground7
        };
        int listIndex = 0;
        float timer = 0.0f;
        // Shared by the timer and by taps: resets the timer, steps the index with wrap-around
        // (0→1→0 for two images) and swaps the texture. It needs the texture assigned in the
        // creation callback below.
        Action nextTexture = () => {
            timer = 0.0f;
            listIndex++;
            if(listIndex >= textureList.Count)
            {
                listIndex = 0;
            }
            texture.mainTexture = textureList[listIndex].GetTexture();
        };

        VFButtonBuilder builder = new VFButtonBuilder((GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
        });
        builder.NameAndDepth = Depth.Background;
        builder.Texture = textureList[listIndex];
        // Fills the display; every button state is white, so pressing or hovering does not tint
        // the background.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Normal = Color.white; 
        builder.Hover = Color.white; 
        builder.Pressed = Color.white; 
        builder.Disabled = Color.white;
        // Switches the image after 10 seconds of frame time; a tap switches at once and restarts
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
}
