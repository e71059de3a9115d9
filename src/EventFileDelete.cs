/*
 * Removes downloaded files that belong to a finished event from the persistent download directory.
 * DeleteFinishedEvent compares the saved event id with the session's current one. When they
 * differ, it walks the saved delete list, and for each file still on disk it records the file name
 * in the session and runs a DAO against the event-file-delete SQLite resource. The DAO uses the
 * open or the close callback, depending on whether an event is open. Both callbacks delete every
 * file the query returns, plus the first row's DelSqlFileName, and remove that name from the saved
 * list. IsEventFileDeleted is cleared before each query starts and set to true again only by a
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LANNEZO.Core;

/// <summary>
/// イベント終了時のファイルの削除処理.
/// </summary>
public static class EventFileDelete
{
    /// <summary>
    /// イベント終了ファイルの削除.
    /// </summary>
    public static void DeleteFinishedEvent()
    {
        // Set first so that the flag ends up true when nothing needs a query: the ids match, the
        // list is empty, or none of the listed files exist.
        SessionManager.Event.IsEventFileDeleted = true;

        // 現在表示しているEvent_id以外はSqlからサーチして削除する
        if (EventMyPagePrefs.SavedEventId != SessionManager.Event.EventId)
        {
            var dellist = EventMyPagePrefs.GetDelFileList(EventMyPagePrefs.SavedEventId);
            int mLen = dellist.Count;
            if (mLen > 0)
            {
                for (int i = 0; i < mLen; i++)
                {
                    // Path.GetFileName drops any directory part of the stored entry, so
                    // "a/b/x.png" becomes "x.png", which is then looked up directly under the
                    // persistent directory.
                    string spritefile = Path.GetFileName(dellist.GetString(i, string.Empty));
                    string file = VFDownloadDirectory.Persistent + "/" + spritefile;
                    if (File.Exists(file))
                    {
                        // Each listed file that still exists starts its own query, so several
                        // queries can be started for one list; the flag becomes true again only in
                        // a callback.
                        SessionManager.Story.EventFileDelName = spritefile;
                        SessionManager.Event.IsEventFileDeleted = false;
                        if (SessionManager.Event.IsEventOpen)
                        {
                            // While an event is open, the query is scoped to the current EventId;
                            // otherwise EventFileAllDelDao runs without an id.
                            new EventFileDelDao(
                                ResourceSqlite.EventFileDel,
                                EventOpenDaoCallback,
                                SessionManager.Event.EventId).Execute();
                        }
                        else
                        {
                            new EventFileAllDelDao(
                                ResourceSqlite.EventFileDel,
                                EventCloseDaoCallback).Execute();
                        }
                    }
                    else
                    {
                        // The file is already gone, so its entry is removed from the saved list
                        // without running a query.
                        EventMyPagePrefs.ClearDelFileList(spritefile, EventMyPagePrefs.SavedEventId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// イベント開始時のファイル削除処理（実行後、イベントが開催されていた場合）.
    /// </summary>
    /// <param name="fileList">Event file list.</param>
    private static void EventOpenDaoCallback(IList<EventFileNameDto> fileList)
    {
        foreach (var list in fileList)
        {
            var file = VFDownloadDirectory.Persistent + "/" + list.FileName;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        // Only the first row's DelSqlFileName is used. An empty result skips this block and leaves
        // the saved list untouched, but the flag is still set.
        if (fileList.Count > 0)
        {
            var file = VFDownloadDirectory.Persistent + "/" + fileList[0].DelSqlFileName;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            EventMyPagePrefs.ClearDelFileList(fileList[0].DelSqlFileName, EventMyPagePrefs.SavedEventId);
        }

        SessionManager.Event.IsEventFileDeleted = true;
    }

    /// <summary>
    /// イベント終了時のファイル削除処理（実行後、イベントが開催されていない場合）.
    /// </summary>
    /// <param name="fileList">File list.</param>
    private static void EventCloseDaoCallback(IList<EventFileNameDto> fileList)
    {
        foreach (var list in fileList)
        {
            var file = VFDownloadDirectory.Persistent + "/" + list.FileName;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        // Same handling as the open callback: only row 0 names the file to delete and clear, and
        // an empty result clears nothing.
        if (fileList.Count > 0)
        {
            var file = VFDownloadDirectory.Persistent + "/" + fileList[0].DelSqlFileName;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            EventMyPagePrefs.ClearDelFileList(fileList[0].DelSqlFileName, EventMyPagePrefs.SavedEventId);
        }

        SessionManager.Event.IsEventFileDeleted = true;
    }
}
