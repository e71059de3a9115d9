/*
 * Converts the EpisodeDownloadList response into DownloadResource entries, one per item under
 * download_file, each aimed at persistent storage in the current episode's server directory. It
 * returns null for a null or empty response, or when download_file throws or is absent. Otherwise
 * it returns a list, which may be empty.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class EpisodeDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>> {

	public EpisodeDownloadListDao( System.Action<IList<DownloadResource>> callback )
		: base( callback ) {

	}

	private enum JsonKey {
		download_file,
		file_name,
		file_version,
	}

	protected override IVFCgi Cgi {
		get {
			return WebCgi.EpisodeDownloadList;
		}
	}

	protected override IList<DownloadResource> GetResult( VFJsonDictionary result ) {

		IList<DownloadResource> list = new List<DownloadResource>();

		VFJsonDictionary dic = null;
		if (result == null || result.Count == 0) {
			return null;
		}

		try {
			dic = result.GetJsonDic(JsonKey.download_file);
		}
		catch {
			return null;
		}
		if (dic == null) {
			return null;
		}

		// Iterates Keys rather than SortedKeys, so the order follows the dictionary. Entries that
		// are not dictionaries come back null and are skipped.
		foreach (string key in dic.Keys) {
			VFJsonDictionary file = dic.GetJsonDic(key);

			if (file == null) {
				continue;
			}
		
			list.Add( CreateDownloadResource(file) );
		}

		return list;
	}

	private DownloadResource CreateDownloadResource( VFJsonDictionary json ) {

		// The source directory comes from SessionManager.Story.EpisodeId at parse time, not from
		// the response.
		return new DownloadResource(
			json.GetString( JsonKey.file_name, string.Empty ),
			VFDownloadDirectory.Persistent,
			SrcServer.GetEpisodeDirectory( SessionManager.Story.EpisodeId ),
			json.GetInt( JsonKey.file_version, 0 )
			);
	}
}
