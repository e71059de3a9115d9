/*
 * Requests the album still list and turns each object under still_list into an AlbumStillDto with
 * its unlocked flag, thumbnail name and saved-still file name.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// アルバム静止画一覧
/// </summary>
public class AlbumDao : AbstractVFHttpConnectDicDao<IList<AlbumStillDto>> {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AlbumDao(Action<IList<AlbumStillDto>> callback)
		: base(callback) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.AlbumList; } }

	/// <summary>
	/// result取得。Stills are listed in sorted key order.
	/// </summary>
	protected override IList<AlbumStillDto> GetResult(VFJsonDictionary result) {
		IList<AlbumStillDto> stillList = new List<AlbumStillDto>();

		VFJsonDictionary dic_StillList = result.GetJsonDic(JsonKey.still_list);
		// The caller gets an empty list, never null, when still_list is absent.
		if (dic_StillList == null) {
			return stillList;
		}
		foreach (string key in dic_StillList.SortedKeys) {
			VFJsonDictionary json = dic_StillList.GetJsonDic(key);
			// Entries that are not objects are skipped, so the list may hold fewer stills than
			// still_list has keys.
			if (json == null) {
				continue;
			}
			AlbumStillDto dto = new AlbumStillDto();
			dto.ClearFlag = json.GetBool(JsonKey.clear_flag);						//解放済み
			dto.IconFileName = json.GetString(JsonKey.icon_file_name);			//サムネイル
			dto.DownloadFileName = json.GetString(JsonKey.download_file_name);	//保存用静止画
			stillList.Add(dto);
		}
		return stillList;
	}

	private enum JsonKey {
		still_list,
		clear_flag,
		icon_file_name,
		download_file_name,
	}
}
