/*
 * Drives story playback from start to end: it sends the start and end requests, routes to scenes
 * by the flags in SessionManager.Story, checks whether scenario files need downloading, and hands
 * the scenario engine its startup data. A start runs StartStory or SelectStoryStart, then
 * AfterGettingStoryInfoProcess, then PlayStory and one of the download checks, which finally move
 * to the scene named by StoryTypeName. ContinueStory handles the end of a story, with several
 * early exits before it sends the end request. The engine calls back in through InitAtEngine,
 * SaveScriptInfoAtHeadOfLine, CheckNoticeAtEndOfLine and StartMovie. Fast and auto forwarding are
 * stopped before transitions and restored later through continue flags in the story session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StoryManager : AbstractVFPermanent
{
    /// <summary>
    /// PrepareStoryInfo sends this to the scenario engine as "vid". Being static readonly, it can
    /// be read anywhere but never reassigned.
    /// </summary>
    public static readonly string valueForEngine = "0";
    /// <summary>
    /// Scenario .bytes files are downloaded into this folder under persistent storage, and its path
    /// goes to the engine as temp_dir. ContinueStory deletes the old file through a path it builds
    /// by hand from Persistent and "/Scripts/", so both must point at the same folder for that
    /// delete to find the file.
    /// </summary>
    private static VFDownloadDirectory SaveLocalPath = new VFDownloadDirectory(VFDownloadDirectory.Persistent, "Scripts");
    /// <summary>
    /// The link to the running scenario engine, set by InitAtEngine. The forwarding and settings
    /// calls in this class go through it, so the engine must be initialised before any of them run.
    /// </summary>
    public static StoryDelegateDto StoryDelegateDto { get; set; }

    /// <summary>
    /// ストーリーを開始する
    /// </summary>
    public static void StartStory()
    {
        // Stopping forwarding first records in FastForwardContinueFlag and AutoForwardContinueFlag
        // whether each mode was on, so CheckAndContinueForward can turn it back on after the scene
        // change.
        CheckFastOrAutoForwardAndStop();
        // The callback chooses the next screen. On success a non-null DoubtPartMilumeInfo takes
        // priority and leaves the save-slot panel as it is; otherwise the panel closes and
        // AfterGettingStoryInfoProcess chooses among mission scene, ticket prompt and playback. On
        // failure an OK popup sends the player back to the start scene.
        var dao = new StoryStartDao((result) => {
            if (result)
            {
                // 戻ってきたのではないことを明示する
                SessionManager.Story.IsFromBetweenStory = false;

                if (SessionManager.Story.DoubtPartMilumeInfo != null)
                {
                    // 続・探索の中性的なキャラクターの情報提示
                    Scene.DoubtPartMilumeInfo.Move();
                    return;
                }
                SaveSlotBuildHelper.ClosePanel();
                AfterGettingStoryInfoProcess();
            }
            else
            {
                PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                {
                    // スタートに戻る
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
            }
        });
        dao.Execute();
    }

    /// <summary>
    /// メモを見て、再開した場合
    /// </summary>
    public static void BackToStory()
    {
        // Resuming after a memo passes isBack as true. PrepareStoryInfo then skips the download
        // and gives the engine the saved SheetNumber and UnitLabel to continue from.
        bool isBack = true;
        SessionManager.Story.LoveMeterDisplayFlag = false;
        PlayStory(isBack);
    }

    /// <summary>
    /// ストーリーを再開する場合(エピローグ)
    /// メモを見て、再開した場合はBackToStory
    /// </summary>
    /// <param name="json">選択肢の回答情報など</param>
    public static void ContinueStory(string json = null)
    {
        #region ダウンロード済のシナリオファイルがあれば削除
        // The finished story's scenario file is removed first. A null or empty file name skips the
        // delete entirely.
        if (!string.IsNullOrEmpty(SessionManager.Story.StoryScenarioScriptFileName))
        {
            var exists = System.IO.File.Exists(VFDownloadDirectory.Persistent + "/Scripts/" + SessionManager.Story.StoryScenarioScriptFileName + ".bytes");
            if (exists)
            {
                System.IO.File.Delete(VFDownloadDirectory.Persistent + "/Scripts/" + SessionManager.Story.StoryScenarioScriptFileName + ".bytes");
            }
        }
        #endregion

        CheckFastOrAutoForwardAndStop();
        // Engine results arrive as JSON. Without a choice_answer object nothing changes here, and
        // the ChoiceNumber from earlier stays.
        if (json != null)
        {
            var answerJson = new VFJsonDictionary(json);
            if (answerJson.ContainsKey(JsonKey.choice_answer))
            {
                var choiceAnswer = new VFJsonDictionary(answerJson.GetJsonDic(JsonKey.choice_answer));
                // Each key overwrites ChoiceNumber, so only the value of the key enumerated last
                // remains. For {"q":2}, ChoiceNumber becomes 2.
                foreach (var key in choiceAnswer.Keys)
                {
                    SessionManager.Story.ChoiceNumber = choiceAnswer.GetInt(key);
                }
            }
        }

        // The branches are checked in order, and the first three return before any end request is
        // sent. Reading the all-routes clear story leads to the character book, a read promotion
        // story leads to My Page, and an epilogue clear leads back to the story map.
        if (SessionManager.Story.EpilogueClearFlag && SessionManager.Story.IsEventAllRouteClearStoryRead)
        {
            SessionManager.Story.IsEventAllRouteClearStoryRead = false;
            Scene.OtokoZukan.Move();
            return;
        }
        else if (SessionManager.Story.IsPromotionStoryEnd && SessionManager.Story.IsPromotionStoryRead)
        {
            SceneMoveUtil.MyPageSceneMove();
            return;
        }
        #region EpilogueClearFlag
        else if (SessionManager.Story.EpilogueClearFlag)
        {
            SessionManager.Story.EpilogueClearFlag = false;
            // DoubtPart and LovePart both map to the DoubtPart story map. Any other season leaves
            // StoryMap.SeasonId as it was.
            switch (SessionManager.Story.SeasonId)
            {
                case SeasonId.DoubtPart:
                case SeasonId.LovePart:
                    SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                    break;
                case SeasonId.DoubtTwo:
                    SessionManager.StoryMap.SeasonId = SeasonId.DoubtTwo;
                    break;
                case SeasonId.DoubtThree:
                    SessionManager.StoryMap.SeasonId = SeasonId.DoubtThree;
                    break;
            }
            // EpisodeTypeId is set to 0 on every epilogue return, whatever the season.
            SessionManager.StoryMap.EpisodeTypeId = 0;

            // エピソードの予告〜エピローグまで終わった場合もストーリーマップに戻る
            SceneMoveUtil.StoryMapSceneMove();
            return;
        }
        #endregion
        #region EpisodeClearFlag
        else if (SessionManager.Story.SeasonId == SeasonId.LovePart && SessionManager.Story.EpisodeClearFlag)
        {
            // Unlike the branches above, this one has no return, so the end request below is still
            // sent after the scene move.
            SessionManager.Story.EpisodeClearFlag = false;
            SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
            SessionManager.StoryMap.EpisodeTypeId = SessionManager.Story.EpisodeTypeId;
            SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
            Scene.StoryMap.Move();
        }
        #endregion

        //ストーリー終了リクエストを送信
        var dao = new StoryEndDao(result =>
        {
            // On success the checks run in order. An event that has closed while its scene still
            // displays goes to the event finish scene. A LovePart story without PlayableFlag
            // returns to its episode's summary on the story map. Otherwise the motedo info or
            // Milume info scene is shown, and if neither applies, AfterGettingStoryInfoProcess
            // runs with isEnd true, so a ticket prompt opens as a scene rather than a popup.
            if (result)
            {
                #region イベント終了時間を過ぎ、ストーリー再生状態が残っていた場合の処理
                if (!SessionManager.Event.IsEventOpen && SessionManager.Event.IsEventSceneDisplay)
                {
                    Scene.EventFinish.Move();
                    return;
                }
                #endregion

                #region 再生情報がなくなっていた場合、ストーリーマップに戻す処理
                if (SessionManager.Story.SeasonId == SeasonId.LovePart && !SessionManager.Story.PlayableFlag)
                {
                    SessionManager.Story.EpisodeClearFlag = false;
                    SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                    SessionManager.StoryMap.EpisodeTypeId = SessionManager.Story.EpisodeTypeId;
                    SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
                    SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
                    SessionManager.StoryMap.FreePlayEnd = true;
                    Scene.StoryMap.Move();
                    return;
                }
                #endregion

                // ストーリーが終了したので「戻ってきた」ということを明示する
                SessionManager.Story.IsFromBetweenStory = true;

                // Motedo info is checked before Milume info, so when both are set the motedo scene
                // wins.
                if (SessionManager.Story.DoubtPartMotedoInfo != null)
                {
                    // 前編モテ度アピール情報提示へ
                    Scene.EndInfoMotedo.Move();
                    return;
                }

                if (SessionManager.Story.DoubtPartMilumeInfo != null)
                {
                    // 続・探索の中性的なキャラクターの情報提示
                    Scene.DoubtPartMilumeInfo.Move();
                    return;
                }
                AfterGettingStoryInfoProcess(isEnd: true);
            }
            else
            {
                PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                {
                    // スタートに戻る
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
            }
        });
        dao.Execute();
    }

    /// <summary>
    /// ストーリースタート時の処理
    /// </summary>
    /// <param name="storyId">再生開始時に取得したストーリーID</param>
    public static void SelectStoryStart(int storyId)
    {
        // StoryId is stored in the session before the request is created. The response goes to
        // CreateReleaseHurdlePopup, which handles both failure and success.
        CheckFastOrAutoForwardAndStop();
        SessionManager.Story.StoryId = storyId;
        var dao = new SelectStoryStartDao(CreateReleaseHurdlePopup);
        dao.Execute();
    }

    #region 以下、続・探索パートの途中に直接設定した続・探索プロローグの再生処理に使用
    /// <summary>
    /// ストーリースタート時の処理
    /// </summary>
    /// <param name="storyId">再生開始時に取得したストーリーID</param>
    public static void SelectPrologueStoryStart(int storyId)
    {
        CheckFastOrAutoForwardAndStop();
        SessionManager.Story.StoryId = storyId;
        // Unlike SelectStoryStart, a failed request here shows no popup and leaves the player on
        // the current screen. On success the hurdle popup, Milume info, ticket check and download
        // checks are all skipped. The scene named by StoryTypeName is entered right after
        // PrepareStoryInfo is called, and the scenario download that PrepareStoryInfo starts
        // reports through its own callback.
        var dao = new SelectStoryStartDao(result =>
        {
            if (!result)
            {
                return;
            }
            SessionManager.Story.IsFromBetweenStory = false;

            //リクエスト後に直接ストーリー再生を開始
            StoryManager.PrepareStoryInfo(isBack: false);
            Scene.Move(SessionManager.Story.StoryTypeName);
        });
        dao.Execute();
    }
    #endregion

    /// <summary>
    /// 倍速再生、オート送りを継続する場合の処理。
    /// 現時点では Scene の子として管理するので
    /// Scene を破棄する場合は、実行しないようにお願いします。
    /// （例：モテ度アピール情報の提示とストーリーシーンとの間等）
    /// </summary>
    public static void CheckAndContinueForward()
    {
        // The two checks are independent, so when both flags are set both helpers are created
        // again. The flags are not cleared here; they stay until the next
        // CheckFastOrAutoForwardAndStop.
        if (SessionManager.Story.FastForwardContinueFlag)
        {
            // スキップを継続する場合
            StorySettingsFastForwardBuildHelper.Create();
            StoryManager.StoryDelegateDto.FastForward();
        }
        if (SessionManager.Story.AutoForwardContinueFlag)
        {
            // 自動送りを継続する場合
            StorySettingsAutoForwardBuildHelper.Create();
            // Auto forwarding resumes at the saved AutoForwardSpeed.
            StoryManager.StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
        }
    }

    /// <summary>
    /// 続・探索鍵情報が存在した場合にポップアップを作成する
    /// </summary>
    private static void CreateReleaseHurdlePopup(bool result)
    {
        if (!result)
        {
            PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
            {
                // スタートに戻る
                Scene.Start.Move();
            }, PopUpAtlas.CommonMaskBackground);
            return;
        }
        // The end-info popup opens only when a hurdle exists, this is the first chapter and end
        // info is enabled. Every other success continues to the Milume check.
        if (SessionManager.Story.ReleaseEpilogueHurdle != null && SessionManager.Story.IsFirstChapter && SessionManager.Story.IsEndInfoEnabled)
        {
            DoubtPartEndInfoBuildHelper.CreateFromStoryManager();
        }
        else
        {
            MoveToDoubtPartMilumeInfo();
        }
    }

    /// <summary>
    /// ゲーム開始してストーリー再生を始めるまでの中性的キャラクターに関する情報を取得できる場合、
    /// その画面に遷移する。
    /// </summary>
    private static void MoveToDoubtPartMilumeInfo()
    {
        // Milume info takes priority. When it is shown, the flow stops here and IsFromBetweenStory
        // is left unchanged.
        if (SessionManager.Story.DoubtPartMilumeInfo != null)
        {
            // 続・探索の中性的なキャラクターの情報提示
            Scene.DoubtPartMilumeInfo.Move();
            return;
        }

        SessionManager.Story.IsFromBetweenStory = false;
        AfterGettingStoryInfoProcess();
    }

    /// <summary>
    /// ストーリー情報を取得した後の処理
    /// </summary>
    public static void AfterGettingStoryInfoProcess(bool isEnd = false)
    {
        // Mission scenes are chosen by comparing StoryTypeName with scene enum names, and only
        // when the matching hurdle score is above zero. Outside the event scene both the main and
        // the DoubtTwo mission names are tested; inside it only the event mission is. If no
        // mission matches, the flow falls through to the ticket check.
        if (!SessionManager.Event.IsEventSceneDisplay)
        {
            // モテ度ミッションストーリー
            if (SessionManager.Story.HurdleMotedoScore > 0)
            {
                if (SessionManager.Story.StoryTypeName == Scene.Name.MotedoMission.ToString())
                {
                    Scene.MotedoMission.Move();
                    return;
                }
                if (SessionManager.Story.StoryTypeName == Scene.Name.DoubtTwoMotedoMission.ToString())
                {
                    Scene.DoubtTwoMotedoMission.Move();
                    return;
                }
            }
        }
        else
        {
            // イベントモテ度ミッションストーリー
            if (SessionManager.Story.HurdleEventMotedoScore > 0 &&
                SessionManager.Story.StoryTypeName == Scene.Name.EventMotedoMission.ToString())
            {
                Scene.EventMotedoMission.Move();
                return;
            }
        }

        // チケットが必要な場合は使用を確認する
        if (TicketHelper.CheckTicketNeeded())
        {
            // isEnd is true only on the end-of-story path, where the ticket question is a full
            // scene. After a story start it is shown as a popup instead.
            if (isEnd)
            {
                Scene.AskUsingTicket.Move();
            }
            else
            {
                StoryPopupBuildHelper.CreateAskUsingTicketPopup();
            }
        }
        else
        {
            // When no ticket is needed, playback starts directly with isBack false.
            PlayStory();
        }
    }

    public static void PlayStory(bool isBack = false)
    {
        // An empty StoryTypeName ends playback here with no scene change.
        if (String.IsNullOrEmpty(SessionManager.Story.StoryTypeName)) return;

        Debug.Log("Next Scene:" + SessionManager.Story.StoryTypeName);
        // A chat or SNS played as the story is its search part (the mobile menu's viewer clears these).
        SessionManager.StoryChatTalk.IsSearch = SessionManager.StorySns.IsSearch = true;
        SessionManager.DoubtTwoStoryChatTalk.IsSearch = SessionManager.DoubtThreeStoryChatTalk.IsSearch = true;

        // ストーリー再生シーンに遷移する場合の処理
        if (SessionManager.Story.StoryTypeName == "Story")
        {
            // Only the "Story" scene gets the engine data and scenario download from
            // PrepareStoryInfo. Other story types skip this step.
            PrepareStoryInfo(isBack);
        }

        // ストーリー再生前にダウンロードファイルをチェック
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // Event and Sequel seasons have their own last-update records. Every other season,
            // including LovePart and the Doubt seasons, uses the main record keyed by EpisodeId.
            CheckDownloadFileEventStory();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.Sequel)
        {
            CheckDownloadFileSequelStory();
        }
        else
        {
            CheckDownloadFileMainStory();
        }
    }

    #region ストーリー再生時のダウンロードチェック
    /// <summary>
    /// The three checks share one rule: local files are stale when the server's Download.LastUpdate
    /// is newer than the locally stored time. A stored time above zero means an earlier download,
    /// so the second-download helper runs; zero or less opens the full download scene. In both
    /// cases NextSceneName remembers where to go afterwards. With LastUpdate 200, a stored 150 goes
    /// through the helper, a stored 0 opens EpisodeDownload, and a stored 200 moves straight to the
    /// story scene.
    /// </summary>
    private static void CheckDownloadFileEventStory()
    {
        // ダウンロードファイルをチェック
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId))
        {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;

            if (DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId) > 0)
            {
                // 2回目以降のダウンロードは、ダウンロード画面にスキップして再開する。
                SecondDownloadBuildHelper.DownloadEventEpisode();
            }
            else
            {
                Scene.EpisodeDownload.Move();
            }
        }
        else
        {
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }

    /// <summary>
    /// This applies the same rule to the main-story record keyed by EpisodeId.
    /// </summary>
    private static void CheckDownloadFileMainStory()
    {
        // ダウンロードファイルをチェック
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId))
        {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;

            if (DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId) > 0)
            {
                // 2回目以降のダウンロードは、ダウンロード画面にスキップして再開する。
                SecondDownloadBuildHelper.DownloadEpisode();
            }
            else
            {
                Scene.EpisodeDownload.Move();
            }
        }
        else
        {
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }

    /// <summary>
    /// This applies the same rule keyed by SequelEventId rather than EpisodeId.
    /// </summary>
    private static void CheckDownloadFileSequelStory()
    {
        // ダウンロードファイルをチェック
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetSequelEventFileLastUpdate(SessionManager.Story.SequelEventId))
        {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;

            if (DownloadPrefs.GetSequelEventFileLastUpdate(SessionManager.Story.SequelEventId) > 0)
            {
                // 2回目以降のダウンロードは、ダウンロード画面にスキップして再開する。
                SecondDownloadBuildHelper.DownloadSequel();
            }
            else
            {
                Scene.EpisodeDownload.Move();
            }
        }
        else
        {
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }
    #endregion

    /// <summary>
    /// 各種設定している場合、
    /// シーン移動、シナリオエンジンのイベント時に設定をクリアしてしまうので、
    /// チェックと設定を促す。
    /// </summary>
    public static void CheckFastOrAutoForwardAndStop()
    {
        // Each mode is handled on its own. An active mode has the engine's forwarding stopped, its
        // helper flagged with IsDestroy and its continue flag set. An inactive mode has its
        // continue flag cleared, so no flag survives from an older stop. With both modes active,
        // StopForward is called twice.
        if (StorySettingsFastForwardBuildHelper.IsFastForwardNow)
        {
            StoryDelegateDto.StopForward();

            StorySettingsFastForwardBuildHelper.IsDestroy = true;
            SessionManager.Story.FastForwardContinueFlag = true;
        }
        else
        {
            SessionManager.Story.FastForwardContinueFlag = false;
        }
        if (StorySettingsAutoForwardBuildHelper.IsAutoForwardNow)
        {
            StoryDelegateDto.StopForward();

            StorySettingsAutoForwardBuildHelper.IsDestroy = true;
            SessionManager.Story.AutoForwardContinueFlag = true;
        }
        else
        {
            SessionManager.Story.AutoForwardContinueFlag = false;
        }
    }

    /// <summary>
    /// シナリオエンジンの初期化時に、エンジンとの連携情報とユーザー設定を渡す。
    /// </summary>
    /// <param name="dto">シナリオエンジンとの連携情報</param>
    public static void InitAtEngine(StoryDelegateDto dto)
    {
        // The dto is stored first because every other engine call in this class goes through
        // StoryDelegateDto. The user's vibration, BGM and sound-effect preferences are then pushed
        // to it.
        StoryDelegateDto = dto;
        StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
        StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
        StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
    }

    /// <summary>
    /// シナリオエンジンの「ヘッダ」項目のシート番号とラベルを保持する。
    /// </summary>
    /// <param name="sheetNumber">シート番号</param>
    /// <param name="unitLabel">ラベル</param>
    public static void SaveScriptInfoAtHeadOfLine(int sheetNumber, string unitLabel)
    {
        // PrepareStoryInfo sends this saved position as sheet_number and sheet_label when resuming
        // with isBack.
        SessionManager.Story.SheetNumber = sheetNumber;
        SessionManager.Story.UnitLabel = unitLabel;
    }

    /// <summary>
    /// シナリオエンジンの「行の終わり」項目のアクションタイプによる処理。
    /// </summary>
    /// <param name="actionType">アクションタイプ</param>
    /// <param name="evidenceName">証拠品のファイル名</param>
    public static void CheckNoticeAtEndOfLine(string actionType = null, string evidenceName = null)
    {
        // A null or empty action type does nothing. Any other value is passed on to
        // CheckActionType together with the evidence name.
        if (!String.IsNullOrEmpty(actionType))
        {
            CheckActionType(actionType, evidenceName);
        }
    }

    /// <summary>
    /// シナリオエンジンの「ムービー再生」に使用
    /// </summary>
    /// <param name="movieFileName">ムービーファイル名</param>
    /// <param name="callback">再生終了時の処理</param>
    public static void StartMovie(string movieFileName, Action callback)
    {
        // Forwarding stops before the movie. The callback runs when the movie helper reports, and
        // its isSkip argument is dropped, so a skipped movie and a finished one continue the same
        // way.
        CheckFastOrAutoForwardAndStop();
        StoryScene.IsMaskCreated = true;
        MovieHelper.CreateMovieForDownload(movieFileName, false, isSkip => callback());
    }

    /// <summary>
    /// 　ストーリー再生前に、シナリオエンジンに記載の情報を渡す。
    /// </summary>
    /// <param name="isBack">再開の場合true</param>
    private static void PrepareStoryInfo(bool isBack = false)
    {
        // IsBytesDownload stays false until Callback runs. That happens once the scenario download
        // succeeds, or at once when resuming.
        SessionManager.Download.IsBytesDownload = false;
        // Callback builds the engine's startup JSON and stores it under "Story" in the engine's
        // permanent memory, adding the sheet fields only when resuming. Language becomes
        // "Japanese" for a Japanese setting and "English" for any other.
        Action Callback = () =>
        {
            SessionManager.Download.IsBytesDownload = true;
            VFJsonDictionary Dict = new VFJsonDictionary();
            Dict["domain"] = ApServer.WebRoot.Path;
            Dict["vid"] = valueForEngine;
            Dict["scenario_id"] = SessionManager.Story.StoryScenarioScriptFileName;
            Dict["first_name"] = SessionManager.UserStatus.UserFirstName;
            Dict["last_name"] = SessionManager.UserStatus.UserLastName;
            Dict["temp_dir"] = SaveLocalPath.Path;
            if (isBack)
            {
                Dict["sheet_number"] = SessionManager.Story.SheetNumber;
                Dict["sheet_label"] = SessionManager.Story.UnitLabel;
            }
            Dict["language"] = VFSettingManager.Config.Language == VFLanguage.Japanese ? "Japanese" : "English";
            ScriptEngine.PermanentMemory.Singleton().Set("Story", Dict.Json);
        };

        // Resuming reuses the file already on disk, so no download is made.
        if (isBack)
        {
            Callback();
        }
        else
        {
            // The Scripts folder is created when absent, before the download writes into it.
            if (!System.IO.Directory.Exists(SaveLocalPath.Path))
            {
                System.IO.Directory.CreateDirectory(SaveLocalPath.Path);
            }

            DownloadResource resource;
            // The script directory is chosen in this order: the all-routes clear story by
            // OtokoFileId with the number 4, an event by EventId, a sequel by SequelEventId, a
            // promotion story by EpisodeId with the number 6, and otherwise the season number with
            // EpisodeId. A story that matches several flags takes the first matching branch.
            if (SessionManager.Story.IsEventAllRouteClearStoryRead)
            {
                resource = new DownloadResource(
                    SessionManager.Story.StoryScenarioScriptFileName + ".bytes",
                    SaveLocalPath,
                    SrcServer.GetScriptDirectory(4, SessionManager.OtokoZukan.OtokoFileId));
            }
            else if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                resource = new DownloadResource(
                    SessionManager.Story.StoryScenarioScriptFileName + ".bytes",
                    SaveLocalPath,
                    SrcServer.GetScriptDirectory((int)SessionManager.Story.SeasonId,
                        SessionManager.Event.EventId));
            }
            else if (SessionManager.Story.SeasonId == SeasonId.Sequel)
            {
                resource = new DownloadResource(
                    SessionManager.Story.StoryScenarioScriptFileName + ".bytes",
                    SaveLocalPath,
                    SrcServer.GetScriptDirectory((int)SessionManager.Story.SeasonId,
                        SessionManager.Story.SequelEventId));
            }
            else if (SessionManager.Story.IsPromotionStoryRead)
            {
                resource = new DownloadResource(
                    SessionManager.Story.StoryScenarioScriptFileName + ".bytes",
                    SaveLocalPath,
                    SrcServer.GetScriptDirectory(6,
                        SessionManager.Story.EpisodeId));
            }
            else
            {
                resource = new DownloadResource(
                    SessionManager.Story.StoryScenarioScriptFileName + ".bytes",
                    SaveLocalPath,
                    SrcServer.GetScriptDirectory((int)SessionManager.Story.SeasonId,
                        SessionManager.Story.EpisodeId));
            }
            Action<IVFResource, bool> action = (resorce, ret) =>
            {
                // A false ret comes only after the error popup has already moved the scene.
                if (!ret)
                {
                    return;
                }
                // Only after a successful download is the attribute set on the folder through
                // NoBackUpHelper and the engine data handed over by Callback.
                NoBackUpHelper.SetBackupAttribute(SaveLocalPath.Path);
                Callback();
            };
            var dao = new VFDownloadDao(resource, action);
            dao.Execute();
        }
    }

    /// <summary>
    /// シナリオエンジンのアクションタイプ毎の処理。
    /// 現時点でアクションタイプは以下の４種
    /// EVIDENCE	証拠品
    /// MEMO	メモ
    /// LINE	未読メッセージ
    /// CAMERA
    /// </summary>
    /// <param name="actionType">アクションタイプ</param>
    /// <param name="evidenceName">証拠品のファイル名</param>
    private static void CheckActionType(string actionType, string evidenceName = null)
    {
        // Only EVIDENCE, MEMO and LINE show effects; CAMERA and unknown types are ignored.
        // EVIDENCE stops forwarding and resumes it once its effect is done or when the evidence
        // file is missing. MEMO and LINE leave forwarding running and show only a notice.
        switch (actionType)
        {
            // 「証拠品を入手する」場合に使用
            case "EVIDENCE":
                CheckFastOrAutoForwardAndStop();
                // The evidence file must already be in persistent storage. With no name or no
                // file, no effect is shown and forwarding resumes at once.
                if (string.IsNullOrEmpty(evidenceName) || !System.IO.File.Exists(VFDownloadDirectory.Persistent.Path + "/" + evidenceName))
                {
                    CheckAndContinueForward();
                    return;
                }

                #region 証拠品取得時演出
                var builder = new SearchEffectBuilder();
                IList<ISearchEffect> effectList = new List<ISearchEffect>();
                GetEvidenceSearchEffect evidence = new GetEvidenceSearchEffect();
                evidence.IconTexture = new DlTexture(evidenceName);
                evidence.IsScreenShot = false;
                NoticeSearchEffect notice = new NoticeSearchEffect();
                notice.Text = Message.NoticeGetEvidence;
                effectList.Add(evidence);
                effectList.Add(notice);
                builder.SearchEffectList = effectList;
                // Forwarding resumes only when the builder invokes this callback.
                builder.Callback += () =>
                {
                    CheckAndContinueForward();
                };
                builder.Create();
                #endregion
                break;
            // 「メモ書き演出」
            case "MEMO":
                // MEMO and LINE reuse the variables declared in the EVIDENCE case, which C# allows
                // because the whole switch shares one scope. Neither sets a callback.
                builder = new SearchEffectBuilder();
                effectList = new List<ISearchEffect>();
                notice = new NoticeSearchEffect();
                notice.Text = Message.MemoWrite;
                effectList.Add(notice);
                builder.SearchEffectList = effectList;
                builder.Create();
                break;
            case "LINE":
                builder = new SearchEffectBuilder();
                effectList = new List<ISearchEffect>();
                notice = new NoticeSearchEffect();
                notice.Text = Message.NoticeUnreadMessage;
                effectList.Add(notice);
                builder.SearchEffectList = effectList;
                builder.Create();
                break;
            case "CAMERA":
                break;
            default:
                break;
        }
    }

    #region エンジンから受け取るデータのキー
    /// <summary>
    /// These are keys read from the engine's JSON result. Only choice_answer is used, in
    /// ContinueStory.
    /// </summary>
    private enum JsonKey
    {
        //シナリオエンジンからの返却値
        //choice_answer	選択肢の選択情報
        choice_answer,
    }
    #endregion
}
