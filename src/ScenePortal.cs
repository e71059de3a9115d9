/*
 * Supplies the entries of a debug menu, each a VFScenePortal built from a label, a function that
 * returns a target scene, and an action. Most entries return null for the scene and do all their
 * work in the action. Two entries return a scene, and their actions only set session file names.
 * The actions reset stored preferences and files, switch test modes, send a debug server request,
 * or open screens and popups.
 */
using System;
using System.IO;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.DebugWindow;

public static class ScenePortal
{
	/// <summary>
	/// Builds a new list on every read, so each caller gets fresh portal objects.
	/// </summary>
	public static IList<IVFScenePortal> PortalList
	{
		get
		{
			return new List<IVFScenePortal>() {
				new VFScenePortal(
					"ユーザー情報更新",                 
					() => null, 
					() => {
						// Opens a server admin page in the external browser, passing the current
						// user id as a query parameter.
						UnityEngine.Application.OpenURL(ApServer.WebRoot.Path + "/test_admin_event/u_status_update.php?dlap_uid=" + UserPrefs.DlapUid);
					}
				),
				new VFScenePortal(
					"ALLリセット",                 
					() => null, 
					() => {
						UnityEngine.PlayerPrefs.DeleteAll();

						// Directory.GetFiles does not recurse, so only files directly under
						// persistentDataPath are deleted; subdirectories and their contents stay.
						string[] files = Directory.GetFiles(UnityEngine.Application.persistentDataPath);
						foreach (var f in files) 
						{
							File.Delete(f);
                            UnityEngine.Debug.Log(f);
						}
						UnityEngine.Application.Quit();
					}
				),
				new VFScenePortal(
					"プリファレンス削除", 
					() => null, 
					() => {
						AbstractVFPrefs.DeleteAllPrefs();
					}
				),
				new VFScenePortal(
					"端末内ファイルリセット", 
					() => null, 
					() => {
						// Same file wipe as the full reset above, but PlayerPrefs is left alone
						// and nothing is logged.
						string[] files = Directory.GetFiles(UnityEngine.Application.persistentDataPath);
						foreach (var f in files) 
						{
							File.Delete (f);
						}
						UnityEngine.Application.Quit();
					}
				),
				new VFScenePortal(
					"調査演出履歴リセット", 
					() => null, 
					() => {
						EvidenceBarPrefs.ResetPrefs();
						StoryChatPrefs.ResetPrefs();
						StorySnsPrefs.ResetPrefs();
					}
				),
				new VFScenePortal(
					"次のストーリーへ",                 
					() => null, 
					() => {
						// Does something only outside the Actual environment and with debug
						// enabled; when the response arrives, the story continues.
						if (VFSettingManager.Config.Environment != VFEnvironment.Actual) {
							if (VFSettingManager.Config.IsDebug) {
								var dao = new DebugNextEventStoryChoiceNumberDao((result) => {
									StoryManager.ContinueStory();
								});
							
								dao.Execute(null);
							}
						}
					}
				),
				new VFScenePortal(
					"正解取得",                 
					() => null, 
					() => {
						if (VFSettingManager.Config.Environment != VFEnvironment.Actual) {
							if (VFSettingManager.Config.IsDebug) {
								// Same guarded debug request as the entry above, but its callback
								// ignores the result.
								var dao = new DebugNextEventStoryChoiceNumberDao((result) => {
								});
							
								dao.Execute(null);
							}
						}
					}
				),
				new VFScenePortal(
					"マイページ",                 
					() => null, 
					() => {
						Scene.MyPage.Move();
					}
				),
				new VFScenePortal(
					"イベントアピールタイム全チェックモード", 
					() => null, 
					() => {
						// The two appeal-time test modes are always set as a pair, so that only
						// one of them is on.
						SessionManager.UserStatus.EventAppealTimeAllTestMode = true;
						SessionManager.UserStatus.EventAppealTimeMonkeyTestMode = false;
					}
				),
				new VFScenePortal(
					"イベントアピールタイムモンキーテストモード", 
					() => null, 
					() => {
						SessionManager.UserStatus.EventAppealTimeAllTestMode = false;
						SessionManager.UserStatus.EventAppealTimeMonkeyTestMode = true;
						// Monkey mode also raises the repeat cap to 1000.
						SessionManager.UserStatus.EventAppealTimeRepeatCountMax = 1000;
					}
				),
				new VFScenePortal(
					"マイページポップアップ表示リセット", 
					() => null, 
					() => {
						// Writes "0" to every stored show time and 0 to the episode id, which
						// resets the record of these popups having been shown.
						MyPagePrefs.ShowedEarlyClearPopupDateAndTime       = "0";
						MyPagePrefs.ShowedEarlyClearPopupEpisodeId         = 0;
						MyPagePrefs.ShowedAnnouncementPopup1DateAndTime    = "0";
						MyPagePrefs.ShowedAnnouncementPopup2DateAndTime    = "0";
						MyPagePrefs.ShowedAnnouncementPopup3DateAndTime    = "0";
						MyPagePrefs.ShowedEntryPopupDateAndTime            = "0";
						MyPagePrefs.ShowedEventEntryPopupDateAndTime       = "0";
						MyPagePrefs.ShowedDoubtTwoLeadPopupDateAndTime     = "0";
						MyPagePrefs.ShowedTransferPromotionPopupDateAndTime = "0";
					}
				),
				new VFScenePortal(
					"DrawCall Check", 
					() => null, 
					() => {
						foreach (UIDrawCall drawCall in UIDrawCall.activeList)
						{
							UnityEngine.Debug.Log("drawCall.gameObject.name : " + drawCall.gameObject.name);
							UnityEngine.Debug.Log("drawCall.renderQueue : " + drawCall.renderQueue);
						}
					}
				),
                new VFScenePortal(
                    "部屋捜し\n外部化", 
                    () =>　Scene.StorySeek, 
                    () => {
                        SessionManager.StorySeek.EventObjectInfoSqliteFileName = "story_seek_hotel_desk_room.seek";
						// The seek name is copied from the file name, so it has to be assigned
						// after the file name.
						SessionManager.StorySeek.Name = SessionManager.StorySeek.EventObjectInfoSqliteFileName;
                        SessionManager.Story.StoryEvidenceScriptFileName = "evidence_2709.evidence";
                    }
                ),
                new VFScenePortal(
                    "レベルアップ演出", 
                    () =>　null, 
                    () => {
                        // Shows the level-up popup with fixed values, going from level 2 to level
                        // 3.
                        var popup = new MyPageZukanLevelUpPopup() { BackgroundTexture = MyPageTexture.ZukanLevelUpPopupBGSpecal, CurrentLevel = 3, PreviousLevel = 2 };
                        popup.Create(null);
						// Removes the debug window object, found by its path in the hierarchy.
						UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("DebugWindow/VFDebugButton/DebugWindow"));
                    }
                ),
                new VFScenePortal(
                    "イベキャラ選択", 
                    () =>　Scene.EventStorySelectionChara, 
                    () => {
                        // Sets only the character-selection file name; the scene itself comes from
                        // the function above.
                        SessionManager.Story.EventStorySelectionCharaFileName = "event_selection_chara_5112.event_selection_chara";
                    }
                )
			};
		}
	}
}
