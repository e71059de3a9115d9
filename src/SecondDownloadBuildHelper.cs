/*
 * Runs a resource download behind a mask and a progress bar, then continues to a completion
 * callback. Each public entry resets the shared static state with Init, sets Callback and
 * optionally SaveLastUpdate, then runs a list DAO whose result goes to one of the Start methods.
 * Those show the two panels and pass the list to DownloadHelper with UpdateProgress, which copies
 * each report into static fields. The progress panel steps its displayed values toward those
 * fields, and once all is shown complete for over half a second it is destroyed and Callback runs.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// 再ダウンロードビルドルパー
/// </summary>
public static class SecondDownloadBuildHelper
{

    // ==========================================================================
    //  フィールド
    // ==========================================================================

    private static int ProgressCount;

    /// <summary>
    /// The count shown to the user. It starts at 1, so the first file reads as 1 of the total, and
    /// it only ever grows by one.
    /// </summary>
    private static int DisplayProgressCount;

    /// <summary>
    /// The total from the latest progress report; zero means there is nothing to download.
    /// </summary>
    private static int TotalCount;

    /// <summary>
    /// The percentage of the current file from the latest report.
    /// </summary>
    private static int ProgressRate;

    /// <summary>
    /// The shown percentage, raised by one per progress panel update and reset to 0 when the shown
    /// count advances.
    /// </summary>
    private static int DisplayProgressRate;

    /// <summary>
    /// Set only by MoveNextScene before a StartStory move; the mask and both panels destroy
    /// themselves once it is true.
    /// </summary>
    private static bool IsPanelDestroy;

    /// <summary>
    /// Stays null for the story-selection entries, which set only Callback.
    /// </summary>
    private static Action SaveLastUpdate;

    /// <summary>
    /// Invoked when downloading is done or unneeded: from StartDownload on a null list, from
    /// UpdateProgress when the total is zero, or after the progress panel finishes.
    /// </summary>
    private static Action Callback;

    // ==========================================================================
    //  パブリック呼び出しメソッド
    // ==========================================================================

    /// <summary>
    /// 初期画面からダウンロード
    /// </summary>
    public static void DownloadInit()
    {
        // 初期化
        Init();

        // 最終更新日を取得/保存
        SaveLastUpdate = () => {
            // The lambda reads the season and LastUpdate when MoveNextScene calls it, not when it
            // is assigned.
            if (SessionManager.Story.SeasonId != SeasonId.Event) {
                DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
            }
            else {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Download.LastUpdate);
            }
        };

        Callback = MoveNextScene;

        // ダウンロードリストを取得
        new InitDownloadListDao(StartInitDownload).Execute();
    }

    /// <summary>
    /// エピソードメニューからダウンロード
    /// </summary>
    public static void DownloadEpisode()
    {
        // 初期化
        Init();

        // 最終更新日を取得/保存
        SaveLastUpdate = () => {
            // Keyed by the current episode id, read at save time.
            DownloadPrefs.SetLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
        };

        Callback = MoveNextScene;

        // ダウンロードリストを取得
        new EpisodeDownloadListDao(StartDownload).Execute();
    }

    /// <summary>
    /// エピソードメニューからダウンロード
    /// </summary>
    public static void DownloadEventEpisode()
    {
        // 初期化
        Init();

        // 最終更新日を取得/保存
        SaveLastUpdate = () =>
        {
            DownloadPrefs.SetEventLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
        };

        Callback = MoveNextScene;

        // ダウンロードリストを取得
        new EventEpisodeDownloadListDao(StartEventDownload).Execute();
    }

    /// <summary>
    /// エピソードメニューからからサイドストーリーへのダウンロード
    /// </summary>
    public static void DownloadSequel()
    {
        // 初期化
        Init();

        // 最終更新日を取得/保存
        SaveLastUpdate = () =>
        {
            DownloadPrefs.SetSequelEventLastUpdate(SessionManager.Story.SequelEventId, SessionManager.Download.LastUpdate);
        };

        Callback = MoveNextScene;

        // ダウンロードリストを取得
        new SequelDownloadListDao(StartDownload).Execute();
    }

    /// <summary>
    /// おとこ選択からダウンロード
    /// </summary>
    public static void DownloadOtokoFile(OtokoFileDto dto)
    {
        // 初期化
        Init();

        // No SaveLastUpdate is set here, so nothing is saved, and completion goes straight to
        // starting the chosen story.
        Callback = () => {
            StoryManager.SelectStoryStart(dto.StoryId);
        };

        // ダウンロードリストを取得
        new OtokoFileDownloadListDao(StartDownload).Execute();
    }

    /// <summary>
    /// プロモーションストーリー選択からダウンロード
    /// </summary>
    public static void DownloadPromotionSelectStory()
    {
        // 初期化
        Init();

        Callback = () => {
            StoryManager.SelectStoryStart(SessionManager.Story.StoryId);
        };

        // ダウンロードリストを取得
        new PromotionStoryDownloadListDao(StartDownload).Execute();
    }


    // ==========================================================================
    //  メソッド
    // ==========================================================================

    /// <summary>
    /// 初期化
    /// </summary>
    private static void Init()
    {
        ProgressCount = 0;
        // One-based: with a total of 5, the count label starts at "1 / 5".
        DisplayProgressCount = 1;
        TotalCount = 0;
        ProgressRate = 0;
        DisplayProgressRate = 0;
        IsPanelDestroy = false;
        // Callback is not cleared here; each entry point assigns it right after Init.
        SaveLastUpdate = null;
    }

    /// <summary>
    /// ダウンロード開始
    /// </summary>
    /// <param name="downloadList"></param>
    private static void StartEventDownload(IList<DownloadResource> downloadList)
    {
        // グレーアウト
        CreatePanelBuilder().Create();

        // ローディング表示
        CreateProgressBarPanel().Create();

        // ダウンロード処理を開始
        DownloadHelper.Start(downloadList, UpdateProgress);
    }

    /// <summary>
    /// ダウンロード開始
    /// </summary>
    /// <param name="downloadList"></param>
    private static void StartDownload(IList<DownloadResource> downloadList)
    {
        // A null list skips the mask and progress bar and completes at once. For the MoveNextScene
        // entries, that still saves the last update and changes scene.
        if (downloadList == null) {
            Callback.Invoke();
            return;
        }

        // グレーアウト
        CreatePanelBuilder().Create();

        // ローディング表示
        CreateProgressBarPanel().Create();

        // ダウンロード処理を開始
        DownloadHelper.Start(downloadList, UpdateProgress);
    }

    /// <summary>
    /// 起動直後のロードダウンロード
    /// </summary>
    /// <param name="downloadList">Download list.</param>
    private static void StartInitDownload(IList<DownloadResource> downloadList)
    {
        // グレーアウト
        CreatePanelBuilder().Create();

        // ローディング表示
        CreateProgressBarPanel().Create();

        // ダウンロード処理を開始
        DownloadHelper.Start(downloadList, UpdateProgress);
    }

    /// <summary>
    /// 進捗を更新
    /// </summary>
    /// <param name="progressDto"></param>
    private static void UpdateProgress(DownloadProgressDto progressDto)
    {
        ProgressCount = progressDto.ProgressCount;
        TotalCount = progressDto.TotalCount;
        ProgressRate = progressDto.FileProgressRate;
        // Completes immediately. The progress panel cannot also finish, because its finish check
        // needs the shown count, which starts at 1, to equal a total of 0.
        if (TotalCount == 0) {
            Callback.Invoke();
            return;
        }
    }

    /// <summary>
    /// ダウンロード後のシーン遷移
    /// </summary>
    private static void MoveNextScene()
    {
        // 最終更新日時を更新
        if (SaveLastUpdate != null) {
            // Must run before LastUpdate is reset to 0 at the end of this method, since the saving
            // lambdas read it.
            SaveLastUpdate.Invoke();
        }

        // シーン移動
        string nextSceneName = SessionManager.Download.NextSceneName;
        if (nextSceneName != null) {
            // Only a move to StartStory tears the download panels down through IsPanelDestroy;
            // other moves leave that flag false.
            if (nextSceneName == Scene.Name.StartStory.ToString()) {
                IsPanelDestroy = true;
            }
            Scene.Move(nextSceneName);
        }
        else {
            SceneMoveUtil.MyPageSceneMove();
        }

        // 最終更新時刻をクリア
        SessionManager.Download.LastUpdate = 0;

        // 次のシーンをクリア
        SessionManager.Download.NextSceneName = null;
    }

    /// <summary>
    /// グレーアウトのビルダーを作成
    /// </summary>
    private static VFPanelBuilder CreatePanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.SecondDownload,
            Children = {
                CreateMaskBuilder(),
                CreatePrefabBuilder(),
            },

        };
        // This panel and its mask child close only through IsPanelDestroy, not when the progress
        // bar finishes.
        panelBuilder.IsDestroy += () => {
            return IsPanelDestroy;
        };

        return panelBuilder;
    }

    /// <summary>
    /// グレーアウトのビルダーを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder maskBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
        maskBuilder.IsDestroy += () => {
            return IsPanelDestroy;
        };

        return maskBuilder;
    }

    /// <summary>
    /// ダウンロード中ローディングアニメーションビルダー
    /// </summary>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder {
            Name = "DownloadAnimRoot",
            Prefab = new LoadingPrefab()
        };
        return builder;
    }

    /// <summary>
    /// ダウンロード中ローディングパネルビルダー
    /// </summary>
    private static IVFPanelBuilder CreateProgressBarPanel()
    {
        // Per-panel state captured by the lambdas below; each call to this method gets its own
        // pair.
        bool isFinish = false;
        float timer = 0.0f;

        VFPanelBuilder panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.SecondDownloadProgressBar,
            Children = {
                CreateProgressOffBuilder(),
                CreateProgressOnBuilder(),
                CreateProgressLabelBuilder(),
                CreateCountLabelBuilder(),
            },
            Update = () => {

                // Stepping stops once the last file is shown at 100 percent.
                if (DisplayProgressCount == TotalCount && DisplayProgressRate == 100) {
                    return;
                }

                // A finished file is shown at 100 for one update before the count moves on and the
                // rate restarts at 0.
                if (DisplayProgressCount < ProgressCount && DisplayProgressRate == 100) {
                    DisplayProgressCount += 1;
                    DisplayProgressRate = 0;
                    return;
                }

                // Files already reported as passed are filled to 100 whatever ProgressRate is,
                // while the file matching ProgressCount stops at ProgressRate. For example, with
                // ProgressCount 3, ProgressRate 40 and a shown state of 3 and 39, the next update
                // shows 40 and it then stays there.
                if (DisplayProgressCount < ProgressCount || DisplayProgressRate < ProgressRate) {
                    DisplayProgressRate += 1;
                }
            },

        };
        // Added as a second handler, so it runs alongside the stepping logic; it only counts time
        // while everything is shown as complete.
        panelBuilder.Update += () => {
            if (DisplayProgressCount != TotalCount || DisplayProgressRate != 100) {
                return;
            }

            timer += Time.deltaTime;
            // Completion stays on screen for just over half a second of accumulated frame time.
            if (timer > 0.5f) {
                isFinish = true;
            }
        };

        panelBuilder.IsDestroy += () => {
            return isFinish || IsPanelDestroy;
        };

        // Callback runs only after a normal finish; a teardown through IsPanelDestroy does not
        // invoke it.
        panelBuilder.AfterDestroy += () => {
            if (isFinish) {
                Callback.Invoke();
            }
        };

        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        VFGameObjectBuilder offBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.ProgressBarOff,
            Texture = DownloadTexture.ProgressBarOffSecond,
            LocalPosition = new VFPosition(0, 22, 0),
        };
        return offBuilder;
    }

    private static IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        // Filled in by AddSetting; the Update lambda expects it to be set before it first runs.
        UITexture texture = null;
        VFGameObjectBuilder onBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.ProgressBarOn,
            Texture = DownloadTexture.ProgressBarOn,
            LocalPosition = new VFPosition(0, 22, 0),
            Update = () => {
                // Maps the shown percentage onto the fill, so 40 gives 0.4 of the bar.
                texture.fillAmount = DisplayProgressRate / 100f;
            },
        };
        onBuilder.AddSetting += (gameObject) => {
            texture = gameObject.GetComponent<UITexture>();
            // The filled type with a horizontal direction lets fillAmount reveal the bar from one
            // side, starting empty.
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0;
        };

        return onBuilder;
    }

    private static IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        VFLabelBuilder labelBuilder = new VFLabelBuilder {
            NameAndDepth = Depth.CountLabel,
            Width = 100,
            Height = 24,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Right,
            LocalPosition = new VFPosition(-42, 3, 0),
            UpdateText = () => {
                // No message is produced until a report with a nonzero total has arrived.
                if (TotalCount == 0) {
                    return null;
                }
                // Shown as the current count over the total, e.g. "2 / 5" after the colour and
                // bold markup.
                return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
            },
        };
        return labelBuilder;
    }

    private static IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        VFLabelBuilder labelBuilder = new VFLabelBuilder {
            NameAndDepth = Depth.ProgressLabel,
            Width = 50,
            Height = 24,
            Message = new VFMessage("0%"),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Right,
            LocalPosition = new VFPosition(41, 3, 0),
            UpdateText = () => {
                // Replaces the initial "0%" with the shown percentage on each text update.
                return new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
            },
        };
        return labelBuilder;
    }

    /// <summary>
    /// Ordinals passed as NameAndDepth: ProgressBarOn is 2, one above ProgressBarOff, and the
    /// labels are 3 and 4.
    /// </summary>
    private enum Depth
    {
        Mask,
        ProgressBarOff,
        ProgressBarOn,
        ProgressLabel,
        CountLabel,
    }
}
