/*
 * Calls WebCgi.MypageCharaFileSetting. When the response carries download_path, it returns a
 * texture built from three parts: download_file, a persistent local folder chosen by
 * setting_season_id, and a server directory from download_path. Otherwise it returns null.
 */
using System;
using System.IO;
using LANNEZO.Core;

public class SettingCharaFileDao : AbstractVFHttpConnectDicDao<IVFTexture>
{
	private enum JsonKey
	{
		result,
		download_file,
		download_path,
		setting_season_id
	}
	
	public SettingCharaFileDao(Action<IVFTexture> callback) : base(callback, null)
	{
		
	}
	
	protected override IVFCgi Cgi
	{
		get { return WebCgi.MypageCharaFileSetting; }
	}
	
	protected override IVFTexture GetResult(VFJsonDictionary result)
	{
		if (result.ContainsKey(JsonKey.download_path)) {
			VFDownloadDirectory directory;
			int seasonId = result.GetInt(JsonKey.setting_season_id, 0);
			// Season 1 stores under "still_doubt_one". Any other value, including 0 for a missing
			// field, uses "still_doubt_two".
			switch(seasonId) {
			case 1:
				directory = new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_one");
				break;
			default:
				directory = new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_two");
				break;
			}
			IVFServerDirectory directories = new VFServerDirectory(result.GetString(JsonKey.download_path, String.Empty));
			IVFTexture texture = new VFTexture(result.GetString(JsonKey.download_file, String.Empty), directory, directories);
			// The local folder is deleted with its contents and recreated empty, so files stored
			// there earlier are gone before the texture is returned.
			if (Directory.Exists(directory.Path))
			{
				DirectoryInfo di = new DirectoryInfo(directory.Path);
				di.Delete(true);	
			}
			Directory.CreateDirectory(directory.Path);
			return texture;
		}
		return null;
	}
}
