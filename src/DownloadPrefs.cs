/*
 * Keeps download bookkeeping in prefs through the AbstractVFPrefs Load/Save helpers: boolean
 * flags, last-update stamps stored as strings and parsed back to long, per-file version numbers,
 * and a per-season JSON array of downloaded episode ids. Stamps exist both globally and per
 * numbered id through the WithNumber helpers. The episode list is keyed by the season id read from
 * SessionManager.Story at each call, so results depend on the current season. A positive episode
 * stamp, whether read or written, records that episode as downloaded. ResetDownloadPrefs zeroes
 * versions and stamps for the ids a DTO lists.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ダウンロード用Prefs
/// </summary>
public class DownloadPrefs : AbstractVFPrefs {

    /// <summary>
    /// Enum値
    /// </summary>
    private enum PrefsKey {
        /// <summary>
        /// ダウンロード品の削除を行ったか
        /// </summary>
        IsInitDelete,
        /// <summary>
        /// 追憶2をダウンロードしているか
        /// </summary>
        IsDoubtTwoDownload,
        /// <summary>
        /// 同時に追憶3をダウンロードしているか
        /// </summary>
        IsDoubtThreeDownload,
        /// <summary>
        /// 最後に更新を行ったときの情報 
        /// </summary>
        LastUpdate,
        /// <summary>
        /// ダウンロード済みのエピソードリスト 
        /// </summary>
        DownloadedEpisode,
        /// <summary>
        /// 最後にイベント系更新を行ったときの情報 
        /// </summary>
        EventLastUpdate,
        /// <summary>
        /// 最後に「その男」更新を行ったときの情報
        /// </summary>
        OtokoFileLastUpdate,
        /// <summary>
        /// ファイルの更新を管理するバージョン
        /// </summary>
        FileVersion,
        /// <summary>
        /// 最後に、判定投票用ファイルを更新した日時
        /// </summary>
        JudgeLastUpdate,
        /// <summary>
        /// 続編イベントファイルLastUpdate 
        /// </summary>
        SequelEventLastUpdate,
    }

    /// <summary>
    /// ダウンロード品の削除を行ったか
    /// </summary>
    public static bool IsInitDelete {
        get {
            return Load(PrefsKey.IsInitDelete, false);
        } set {
            Save(PrefsKey.IsInitDelete, value);
        }
    }

    /// <summary>
    /// 追憶2をダウンロードしているか
    /// </summary>
    public static bool IsDoubtTwoDownload {
        get {
            return Load(PrefsKey.IsDoubtTwoDownload, false);
        } set {
            Save(PrefsKey.IsDoubtTwoDownload, value);
        }
    }

    /// <summary>
    /// 追憶3をダウンロードしているか
    /// </summary>
    public static bool IsDoubtThreeDownload {
        get {
            return Load(PrefsKey.IsDoubtThreeDownload, false);
        }
        set {
            Save(PrefsKey.IsDoubtThreeDownload, value);
        }
    }
       

    /// <summary>
    /// 最後に更新情報を取り出す
    /// </summary>
    /// <returns>LastUpdate</returns>
    public static long GetLastUpdate() {
        // Starts at 0, and long.TryParse also writes 0 when the stored text is not a number, so a
        // missing or unparsable stamp reads as 0.
        long lastUpdate = 0;
        long.TryParse(Load(PrefsKey.LastUpdate, "0"), out lastUpdate);
        if (lastUpdate > 0) {
            // This getter has a side effect: a positive global stamp records episode 1 in the
            // current season's downloaded list. This matches SetLastUpdate(long), which writes the
            // global stamp together with episode 1's stamp.
            SetDownloadedEpisode(1);
        }
        return lastUpdate;
    }

    /// <summary>
    /// イベント系最後に更新情報を取り出す
    /// </summary>
    /// <returns>LastUpdate</returns>
    public static long GetEventLastUpdate() {
        long lastUpdate = 0;
        // Reads the global event stamp without a number, unlike GetEventFileLastUpdate, which uses
        // the same EventLastUpdate key together with an episode id.
        long.TryParse(Load(PrefsKey.EventLastUpdate, "0"), out lastUpdate);
        return lastUpdate;
    }

    /// <summary>
    /// 最後に更新情報を Epi 番号付きで取り出す
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    /// <returns>LastUpdate</returns>
    public static long GetLastUpdate(int episodeId) {
        long lastUpdate = 0;
        long.TryParse(LoadWithNumber(PrefsKey.LastUpdate, episodeId, "0"), out lastUpdate);
        if (lastUpdate > 0) {
            // Reading a positive stamp marks this episode as downloaded for the current season; a
            // stamp of 0 leaves the list unchanged.
            SetDownloadedEpisode(episodeId);
        }
        return lastUpdate;
    }

    /// <summary>
    /// 最後の更新日時を、その男IDを付けて取り出す
    /// </summary>
    /// <returns>LastUpdate</returns>
    public static long GetOtokoFileLastUpdate(int otokoFileId) {
        long lastUpdate = 0;
        // Otoko file stamps are kept per id and read as 0 when absent or unparsable; nothing here
        // touches the episode list.
        long.TryParse(LoadWithNumber(PrefsKey.OtokoFileLastUpdate, otokoFileId, "0"), out lastUpdate);
        return lastUpdate;
    }

    /// <summary>
    /// 最後の更新日時を Epi 番号付きで取り出す
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    /// <returns>LastUpdate</returns>
    public static long GetEventFileLastUpdate(int episodeId) {
        long lastUpdate = 0;
        long.TryParse(LoadWithNumber(PrefsKey.EventLastUpdate, episodeId, "0"), out lastUpdate);
        return lastUpdate;
    }

    /// <summary>
    /// Delete ファイルが必要か
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    /// <returns>DeleteFileExist</returns>
    public static bool IsDeleteFileExist(int episodeId) {
        // The downloaded list is per season, with the current SessionManager.Story.SeasonId as its
        // number.
        VFJsonArray downloadedArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        // With no recorded episodes, no delete file is needed.
        if (downloadedArray == null || downloadedArray.Count == 0) {
            return false;
        }
        for (int i = 0; i < downloadedArray.Count; i++) {
            // Returns true at the first entry that is neither the given episode nor episode 1.
            // Example: list [1, 3] with episodeId 3 gives false; list [1, 2, 3] with episodeId 3
            // reaches 2 and gives true.
            if (downloadedArray.GetInt (i, 0) != episodeId && downloadedArray.GetInt(i, 0) != 1) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ダウンロードしたエピソードか
    /// </summary>
    /// <param name="episodeId"></param>
    /// <returns></returns>
    public static bool IsDownloadedEpisode(int episodeId) {
        VFJsonArray downloadedArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        if (downloadedArray == null || downloadedArray.Count == 0) {
            return false;
        }
        for (int i = 0; i < downloadedArray.Count; i++) {
            // Scans for an exact match; a missing or empty list has already returned false above.
            if (downloadedArray.GetInt(i, 0) == episodeId) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// ダウンロードしたエピソードを保存する
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    public static void SetDownloadedEpisode(int episodeId) {
        VFJsonArray downloadedArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        // Returns without saving if the id is already present, so this method never adds a
        // duplicate.
        for (int i = 0; i < downloadedArray.Count; i++) {
            if (downloadedArray.GetInt(i, 0) == episodeId) {
                return;
            }
        }
        downloadedArray.Add(episodeId);
        // Writes the whole array back under the current season's number. Both the last-update
        // getters and the setters call this method.
        SaveWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, downloadedArray);
    }

    /// <summary>
    /// ダウンロードしたエピソードから削除する
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    public static void ClearDownloadedEpisode(int episodeId) {
        VFJsonArray downloadedArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        // Removes matching entries in place; the list is saved afterwards even when nothing
        // matched, so an id that is not present leaves the list unchanged.
        for (int i = 0; i < downloadedArray.Count; i++) {
            if (downloadedArray.GetInt(i, 0) == episodeId) {
                downloadedArray.RemoveAt(i);
            }
        }
        SaveWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, downloadedArray);
    }

    /// <summary>
    /// LastUpdateを保存する
    /// </summary>
    /// <param name="lastUpdate">lastupdate</param>
    public static void SetLastUpdate(long lastUpdate) {
        // Writes the global stamp and then repeats it as episode 1's stamp, which also marks
        // episode 1 as downloaded when the value is positive.
        Save(PrefsKey.LastUpdate, lastUpdate.ToString());
        SetLastUpdate(1, lastUpdate);
    }

    /// <summary>
    /// イベント系LastUpdateを保存する
    /// </summary>
    /// <param name="lastUpdate">lastupdate</param>
    public static void SetEventLastUpdate(long lastUpdate) {
        // Writes only the global event stamp; unlike SetLastUpdate(long), it sets no per-episode
        // value and leaves the downloaded list alone.
        Save(PrefsKey.EventLastUpdate, lastUpdate.ToString());
    }

    /// <summary>
    /// LastUpdate を Epi 番号付きで保存する
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    /// <param name="lastUpdate">lastupdate</param>
    public static void SetLastUpdate(int episodeId, long lastUpdate) {
        SaveWithNumber(PrefsKey.LastUpdate, episodeId, lastUpdate.ToString());
        // Only positive stamps add the episode. Writing 0, as ResetDownloadPrefs does, does not
        // remove the episode from the downloaded list.
        if (lastUpdate > 0) {
            SetDownloadedEpisode(episodeId);
        }
    }

    /// <summary>
    /// OtokoFileId を付けてLastUpdate を保存する
    /// </summary>
    /// <param name="otokoFileId"></param>
    /// <param name="lastUpdate"></param>
    public static void SetOtokoFileLastUpdate(int otokoFileId, long lastUpdate) {
        SaveWithNumber(PrefsKey.OtokoFileLastUpdate, otokoFileId, lastUpdate.ToString());
    }

    /// <summary>
    /// LastUpdate を Epi 番号付きで保存する
    /// </summary>
    /// <param name="episodeId">Epi 番号</param>
    /// <param name="lastUpdate">lastupdate</param>
    public static void SetEventLastUpdate(int episodeId, long lastUpdate) {
        // Per-episode event stamp; event episodes are not added to the downloaded list.
        SaveWithNumber(PrefsKey.EventLastUpdate, episodeId, lastUpdate.ToString());
    }

    /// <summary>
    /// fileの更新を判定するバージョンを取り出す
    /// </summary>
    /// <param name="fileName">File名</param>
    public static int GetFileVersion(string fileName) {
        // All versions live in one dictionary keyed by file name; a file with no entry reports
        // version 0.
        VFJsonDictionary dictionary = Load(PrefsKey.FileVersion, new VFJsonDictionary());
        return dictionary != null ? dictionary.GetInt(fileName, 0) : 0;
    }

    /// <summary>
    /// fileの更新を判定するバージョンを保存する
    /// </summary>
    /// <param name="fileName">File名</param>
    /// <param name="version">バージョン</param>
    public static void SetFileVersion(string fileName, int version) {
        VFJsonDictionary dictionary = Load(PrefsKey.FileVersion, new VFJsonDictionary());
        // Read-modify-write of the whole dictionary: adds or overwrites this file's entry, then
        // saves the dictionary back.
        dictionary [fileName] = version;
        Save(PrefsKey.FileVersion, dictionary);
    }


    /// <summary>
    /// ダウンロードのプリファレンスをリセットする
    /// </summary>
    /// <param name="dto">リストのDTO</param>
    public static void ResetDownloadPrefs(AllEpisodeIdDto dto) {
        // A null DTO logs an error and changes nothing.
        if (dto == null) {
            Debug.LogError("リセットするエピソードリストがありません");
            return;
        }
        // Replacing the dictionary with an empty one sets every file version back to 0.
        Save(PrefsKey.FileVersion, new VFJsonDictionary());
        // Zeroes the global stamp and, through SetLastUpdate(long), episode 1's stamp as well; the
        // downloaded episode list itself is not cleared.
        SetLastUpdate(0);
        SetEventLastUpdate(0);
        // Each id list is optional; a null list is skipped.
        if (dto.MainEpisodeIdList != null) {
            foreach (int epiNo in dto.MainEpisodeIdList) {
                SetLastUpdate(epiNo, 0);
            }
        }
        // Event episodes get their per-episode event stamp zeroed. Otoko, judge and sequel event
        // stamps and the boolean flags are left as they are.
        if (dto.EventEpisodeIdList != null) {
            foreach (int epiNo in dto.EventEpisodeIdList) {
                SetEventLastUpdate(epiNo, 0);
            }
        }
    }

    /// <summary>
    /// 判定投票用ファイルのLastupdateを最新にする
    /// </summary>
    /// <param name="lastUpdate"></param>
    public static void SetJudgeLastUpdate(long lastUpdate) {
        Save(PrefsKey.JudgeLastUpdate, lastUpdate.ToString());
    }

    /// <summary>
    /// 判定投票用ファイルのLastupdate
    /// </summary>
    /// <returns></returns>
    public static long GetJudgeLastUpdate() {
        long lastUpdate = 0;
        // The judge stamp is one global value, read as 0 when unset or unparsable.
        long.TryParse(Load(PrefsKey.JudgeLastUpdate, "0"), out lastUpdate);
        return lastUpdate;
    }

    /// <summary>
    /// 続編イベントのLastupdateを最新にする
    /// </summary>
    /// <param name="lastUpdate"></param>
    public static void SetSequelEventLastUpdate(int sequelEventId, long lastUpdate) {
        // Sequel event stamps are kept per sequel event id, in the same string form as the other
        // stamps.
        SaveWithNumber(PrefsKey.SequelEventLastUpdate, sequelEventId, lastUpdate.ToString());
    }

    /// <summary>
    /// 続編イベントのLastupdate
    /// </summary>
    /// <returns></returns>
    public static long GetSequelEventFileLastUpdate(int sequelEventId) {
        long lastUpdate = 0;
        // Parsed like the other stamps: text that is not a long gives 0.
        long.TryParse(LoadWithNumber(PrefsKey.SequelEventLastUpdate, sequelEventId, "0"), out lastUpdate);
        return lastUpdate;
    }
}
