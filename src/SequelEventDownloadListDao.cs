/*
 * Requests the download list from WebCgi.SequelEventDownloadList. Each entry under download_file
 * becomes a persistent DownloadResource whose source is the event directory for the current
 * episode.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class SequelEventDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
	private enum JsonKey
	{
		download_file,
		file_name,
		file_version
	}
	
	public SequelEventDownloadListDao(Action<IList<DownloadResource>> callback) : base(callback, null)
	{
	
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.SequelEventDownloadList; }
	}
	
	protected override IList<DownloadResource> GetResult (VFJsonDictionary result)
	{
        IList<DownloadResource> list = new List<DownloadResource>();
        VFJsonDictionary json = result.GetJsonDic(JsonKey.download_file);
        foreach (string key in json.Keys) {
			VFJsonDictionary fileJson = json.GetJsonDic (key);
			if (fileJson == null) {
				continue;
			}
			list.Add (this.CreateDownloadResource(fileJson));
		}
        return list;
	}
	
	private DownloadResource CreateDownloadResource (VFJsonDictionary json)
	{
		// SessionManager.Story.EpisodeId is read once per resource while the response is parsed,
		// so the session's story must already hold the right episode when the reply arrives.
		return new DownloadResource (
			json.GetString(JsonKey.file_name, string.Empty),
			VFDownloadDirectory.Persistent,
			SrcServer.GetEventDirectory(SessionManager.Story.EpisodeId),
			json.GetInt(JsonKey.file_version, 0));
	}
}
