/*
 * Runs deletions and downloads for a download scene and reports progress through one shared
 * DownloadProgressDto passed to a single callback. Start builds the delete and download task
 * lists, counting one progress step for all deletions plus one per queued download. It then either
 * reports at once when nothing was counted or starts ExecuteDao on the scene controller.
 * ExecuteDao runs deletions first, then each download in turn, polling its counters each frame,
 * while FinishDownload and FinishDelete record results in DownloadPrefs. The static fields are
 * overwritten by each Start and cleared when ExecuteDao ends.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;
using VF.Session;

public static class DownloadHelper
{
    static DownloadProgressDto ProgressDto;
    static System.Action<DownloadProgressDto> Progress;

    //ダウンロード開始
    public static void Start(IList<DownloadResource> downloadList, System.Action<DownloadProgressDto> progress, IList<DeleteResource> deleteList = null)
    {
		ProgressDto = new DownloadProgressDto();

		Progress = progress;

        List<IVFAsyncTask> deleteDaoList = new List<IVFAsyncTask>();
        // With no deletions and no downloads, the callback gets an empty object at once, with
        // TotalCount 0. Otherwise a missing delete list becomes empty so the loop below can run.
        if (deleteList == null || deleteList.Count == 0)
        {
            if (downloadList == null || downloadList.Count == 0) {
				Progress(ProgressDto);
				return;
			}
            deleteList = new List<DeleteResource>();
        }
		//削除タスクリスト作成
		foreach (DeleteResource resource in deleteList)
		{
            // Until the init-delete flag is set, every listed resource is queued; afterwards only
            // resources that still exist are queued.
            if (!DownloadPrefs.IsInitDelete)
            {
                deleteDaoList.Add(new FileDeleteTask(resource, FinishDelete));
            }
            else if (resource.IsExist)
            {
		        deleteDaoList.Add(new FileDeleteTask(resource, FinishDelete));
            }
		}
		//削除タスクがあれば進捗プラス１
		if (deleteDaoList != null && deleteDaoList.Count > 0)
		{
			// All deletions share one progress step: two delete tasks and three queued downloads
			// give TotalCount 4.
			ProgressDto.TotalCount++;
		}

        if (downloadList == null)
        {
            if (deleteDaoList == null || deleteDaoList.Count == 0)
            {
                Progress(ProgressDto);
                return;
            }
            downloadList = new List<DownloadResource>();
        }

        //ダウンロードタスクリスト作成
        List<VFDownloadDao> daoList = new List<VFDownloadDao>();

		foreach (DownloadResource resource in downloadList) {
            // While a story scene's script file is not yet in persistent storage, each resource is
            // judged only by its stored file version, skipping the episode checks below.
            if(SessionManager.Story.StoryTypeName == Scene.Name.Story.ToString()){
                var fileName = VFStringUtil.GetFileName(SessionManager.Story.StoryScenarioScriptFileName) + ".bytes";
                if(!new VFResource(fileName, VFDownloadDirectory.Persistent).IsExist){
                    if (DownloadPrefs.GetFileVersion(resource.FileName) >= resource.Version)
                    {
                        if (SessionManager.Story.IsPromotionStoryRead) ProgressDto.TotalCount += 1;
                        continue;
                    }
                    //ダウンロード対象に足す
                    ProgressDto.TotalCount++;
                    daoList.Add(new VFDownloadDao(resource, FinishDownload, null, false, false, resource.Version));
                    continue;
                }
            }

            //確定イベント全ルートCLEAR、もしくは確定PROMOTION読みもの読了後、常に更新
            if (SessionManager.Story.IsEventAllRouteClearStoryRead || SessionManager.Story.IsPromotionStoryRead)
            {
                //ダウンロード対象に足す
                ProgressDto.TotalCount++;
                daoList.Add(new VFDownloadDao(resource, FinishDownload, null, false, false, resource.Version));
                continue;
            }

            //ダウンロード済み確認
            var locationEpisodeId = SessionManager.Download.IsInitDownload ? 1 : SessionManager.Story.EpisodeId;
            if (DownloadPrefs.IsDownloadedEpisode(locationEpisodeId))
            {
                //バージョン確認
                if (DownloadPrefs.GetFileVersion(resource.FileName) >= resource.Version)
                {
                    Debug.Log("ファイルの更新をスキップします：" + resource.FileName);
                    continue;
                }
                else
                {
                    Debug.Log("ファイルを更新します：" + resource.FileName);
                }
            }
            //ダウンロード対象に足す
            ProgressDto.TotalCount++;
            daoList.Add(new VFDownloadDao(resource, FinishDownload, null, false, false, resource.Version));
        }

		//Backupフォルダに保存されないように
		NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
        //ダウンロードするものがない場合
        if (ProgressDto.ProgressCount == ProgressDto.TotalCount)
        {
            Debug.Log("ダウンロードファイルなし");
            //削除するものもない場合
            if (deleteDaoList == null || deleteDaoList.Count == 0)
            {
                Progress(ProgressDto);
                return;
            }
        }

        VFSceneManager.SceneController.StartCoroutine(ExecuteDao(daoList,deleteDaoList));
    }

	static IEnumerator ExecuteDao(IList<VFDownloadDao> daoList, IList<IVFAsyncTask> deleteList)
    {

        //削除
		if (deleteList.Count > 0)
		{
            // During deletion, FileSize holds the task count and ReadSize the finished count,
            // which FinishDelete raises. The loop below waits until every deletion has reported.
            ProgressDto.FileSize = deleteList.Count;
            foreach (IVFAsyncTask task in deleteList)
			{
                Progress(ProgressDto);
                task.Execute();
                yield return 0;
			}

            while(ProgressDto.ReadSize < ProgressDto.FileSize)
            {
                Progress(ProgressDto);
                yield return 0;
            }
		}

        //ダウンロードタスク実行
        foreach (VFDownloadDao dao in daoList) {
            // NextCount advances the step and zeroes the per-file counters; with zero totals the
            // DTO's formula gives 0.8 + 0.2, so the rate reads 100 until the DAO reports a size.
            ProgressDto.NextCount();
            dao.Execute();
            yield return 0;

			// Each wait loop yields one frame per pass. It waits first until the DAO reports a
			// file size, then until all bytes are read, then until an unzip total appears, and
			// finally until every entry is unzipped.
			while (dao.FileSize == 0)
			{
				yield return 0;

			}

            do {
                yield return 0;
                ProgressDto.ReadSize = dao.ReadSize;
                ProgressDto.FileSize = dao.FileSize;
                Progress(ProgressDto);
            } while (ProgressDto.ReadSize != ProgressDto.FileSize);

            while (dao.UnzipTotalCount == 0)
            {
                yield return 0;
            }

            do {
                yield return 0;
                ProgressDto.UnzipProgressCount = dao.UnzipProgressCount;
                ProgressDto.UnzipTotalCount = dao.UnzipTotalCount;
                Progress(ProgressDto);
            } while (ProgressDto.UnzipProgressCount != ProgressDto.UnzipTotalCount);
        }

        //すべてのダウンロードが完了したことを確認する
        while(ProgressDto.ProgressCount != ProgressDto.FinishCount)
        {
            yield return 0;
        }

        Progress(ProgressDto);
        yield return 0;

        // During an initial download, users at either chapter-two registration step get the
        // chapter-two downloaded flag set.
        if (SessionManager.Download.IsInitDownload)
        {
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.DOUBT_TWO_TOP ||
            SessionManager.UserStatus.RegStep == UStatusRegStep.DOUBT_TWO_DOWNLOAD )
            {
                //DL済みに設定
                DownloadPrefs.IsDoubtTwoDownload = true;

            }
        }

        //初期削除済みフラグを立てる
        DownloadPrefs.IsInitDelete = true;

        SessionManager.Download.IsInitDownload = false;
        ProgressDto = null;
        Progress = null;

    }

    /// <summary>
    /// Counts every result, failed or not, in FinishCount, which ExecuteDao waits on. Only a
    /// successful DownloadResource records its version and marks the episode: episode 1 during the
    /// initial download, otherwise the current story episode.
    /// </summary>
    static void FinishDownload(IVFResource resource, bool result)
    {
        ProgressDto.FinishCount++;

        if (!result)
        {
            return;
        }

		if (!(resource is DownloadResource)) { return; }

		DownloadResource downloadResource = (DownloadResource)resource;

		//ダウンロード済みにつける
        DownloadPrefs.SetFileVersion(downloadResource.FileName, downloadResource.Version);
        if (SessionManager.Download.IsInitDownload)
        {
            DownloadPrefs.SetDownloadedEpisode(1);
        } else {
            DownloadPrefs.SetDownloadedEpisode(SessionManager.Story.EpisodeId);
        }
    }

	/// <summary>
	/// Every finished deletion advances ReadSize; only successes clear the episode. When ReadSize
	/// reaches FileSize, the delete step counts as one progress step.
	/// </summary>
	static void FinishDelete(DeleteResource resource, bool result)
	{

		ProgressDto.ReadSize++;

		if (result)
		{
			DownloadPrefs.ClearDownloadedEpisode(resource.EpisodeId);
		}


        //削除する資源毎に完了確認
        if(ProgressDto.ReadSize >= ProgressDto.FileSize){
            ProgressDto.ProgressCount++;
            //フラグ立てる
            DownloadPrefs.IsInitDelete = true;
            Progress(ProgressDto);
        }
	}
}
