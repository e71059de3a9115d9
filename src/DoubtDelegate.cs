/*
 * Site-wide callbacks. They build the mask on scene init, check DAO results, and turn exceptions
 * into an error report plus a matching popup. They also pause story forwarding while the back-key
 * popup is open. SQLite and missing-resource errors go through CreateDataBrokenPopup, which may
 * reset download preferences before showing its popup.
 */
using UnityEngine;

using System;
using System.IO;
using System.Security.Cryptography;

using LANNEZO.Core;
using LANNEZO.Sqlite;

public class DoubtDelegate : AbstractVFSiteDelegate {
	public override Action SceneInit {
		get {
			return MaskBuildHelper.Create;
		}
	}

	public override Func<VFJsonDictionary, VFAsyncTaskOperation, bool> CheckDictionaryDaoResultCorrect {
		get {
			return DaoHelper.CheckCommonData;
		}
	}

	public override Func<VFJsonArray, VFAsyncTaskOperation, bool> CheckArrayDaoResultCorrect {
		get {
			// Array results are accepted unconditionally; only dictionary results are checked, by
			// DaoHelper.CheckCommonData.
			return (jsonArray, operation) => {
				return true;
			};
		}
	}

	public override Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError {
		get {
			return (operation, retryCount, e) => {
				// 接続時に発生するエラー
				if (e is VFHttpConnectException) {
					// 接続エラーのハンドリング
					if (retryCount <= 5) {
						// Up to and including retry count 5, the error is reported with its URL
						// and a retry popup is offered. From 6 on, only a back-to-top error popup
						// is shown and nothing is reported.
						var http = (VFHttpConnectException)e;
						ErrorSendHelper.SendErrorMessage("RetryCount: " + retryCount + " " + http.Url + " " + e);
						ErrorPopupBuildHelper.CreateRetryPopup(operation);
					} else {
						ErrorPopupBuildHelper.CreateErrorAndBackToTopPopup(operation);
					}
					return;
				}

				// Download時のストレージ不足のエラー
				if (e is VFDiskSpaceShortageException) {
					ErrorSendHelper.SendErrorMessage("DiskSpaceShortage " + e);
					ErrorPopupBuildHelper.CreateDiskShortagePopup(operation);
					return;
				}

				// Any other exception type from an operation ends here, with a generic report and
				// popup.
				ErrorSendHelper.SendErrorMessage("UnexpectedErrorInConnection " + e);
				ErrorPopupBuildHelper.CreateUnexpectedErrorPopup(operation);
			};
		}
	}

	public override Action<Exception> HandleError {
		get {
			return e => {
				if (e is VFSqliteException) {
					var vfsqliteException = (VFSqliteException)e;
					ErrorSendHelper.SendErrorMessage("SqliteBroken Path: " + vfsqliteException.DBFile.Path + " " + vfsqliteException);
					CreateDataBrokenPopup();
					return;
				}
	
				if (e is VFResourceNotFoundException) {
					var resouceNotFoundException = (VFResourceNotFoundException)e;
					ErrorSendHelper.SendErrorMessage("ResourceNotFound Path: " + resouceNotFoundException.Resource.Path + " \n " + resouceNotFoundException);
					CreateDataBrokenPopup();
					return;
				}

				// 予期しない例外
				Debug.LogException(e);
				ErrorSendHelper.SendErrorMessage("UnexpectedError " + e);
				ErrorPopupBuildHelper.CreateUnexpectedErrorPopup(null);

				// After an unexpected error, a ChatWorkDao is also executed with an empty result
				// callback, but only when either of the two test-mode flags is on.
				if (SessionManager.UserStatus.EventAppealTimeAllTestMode || SessionManager.UserStatus.EventAppealTimeMonkeyTestMode) {
					new ChatWorkDao(result => {}).Execute(null);
				}
			};
		}
	}

	public override Action<Action> OnBackKeyEvent {
		get {
			return closeAction => {
				StoryManager.CheckFastOrAutoForwardAndStop();
				// The resume step is added to the close action passed to the popup, so forwarding
				// paused above restarts when the popup closes. Because delegates are immutable,
				// this builds a new combined delegate and the caller's own delegate is left
				// unchanged.
				closeAction += () => { StoryManager.CheckAndContinueForward(); };
				BackKeyPopupBuildHelper.Create(closeAction);
			};
		}
	}

	private void CreateDataBrokenPopup() {
		long lastSystemUpdateLocal = DownloadPrefs.GetLastUpdate();
		// The data-broken popup is used only when an earlier update time exists (above 0) and
		// dl.list is missing from the persistent download directory. In that case download
		// preferences are first rebuilt from a fresh episode-ID list. Otherwise the generic
		// unexpected-error popup is shown.
		if (lastSystemUpdateLocal > 0L && !File.Exists(VFDownloadDirectory.Persistent.Path + "/dl.list")) {
			new AllEpisodeIdListDao(allEpisodeIdDto => {
				DownloadPrefs.ResetDownloadPrefs(allEpisodeIdDto);
				ErrorPopupBuildHelper.CreateDataBrokenPopup(null);
			}).Execute(null);
		} else {
			ErrorPopupBuildHelper.CreateUnexpectedErrorPopup(null);
		}
	}

}
