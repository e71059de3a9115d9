/*
 * Requests a download file list from WebCgi.SequelEventDownloadList. Each entry under
 * download_file becomes a DownloadResource stored in the persistent directory, with SrcServer.Init
 * as its source.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class SequelDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
	private enum JsonKey
	{
		download_file,
		file_name,
		file_version
	}
	
	public SequelDownloadListDao(Action<IList<DownloadResource>> callback) : base(callback, null)
	{
	
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.SequelEventDownloadList; }
	}
	
	protected override IList<DownloadResource> GetResult (VFJsonDictionary result)
	{
		IList<DownloadResource> downloadResouceList = new List<DownloadResource> ();
		VFJsonDictionary fileList = null;
		// A null or empty response, a GetJsonDic call that throws, or a missing download_file
		// entry all give null rather than an empty list.
		if (result == null || result.Count == 0) {
			return null;
		}

		try {
			fileList = result.GetJsonDic (JsonKey.download_file);
		} catch {
			return null;
		}
		if (fileList == null) {
			return null;
		}

		foreach (string key in fileList.Keys) {
			VFJsonDictionary json = fileList.GetJsonDic (key);
			if (json == null) {
				continue;
			}
			downloadResouceList.Add (this.CreateDownloadResource(json));
		}
		return downloadResouceList;
	}
	
	private DownloadResource CreateDownloadResource (VFJsonDictionary json)
	{
		// A missing file_name becomes an empty string and a missing file_version becomes 0.
		return new DownloadResource (
			json.GetString(JsonKey.file_name, string.Empty),
			VFDownloadDirectory.Persistent,
			SrcServer.Init,
			json.GetInt(JsonKey.file_version, 0));
	}
}
