using System;
using LANNEZO.Core;

/// <summary>
/// 余韻パート ヒロインルート戻りエンド情報取得DAO
/// </summary>
public class LovePartEndInfoDao : AbstractVFHttpConnectDicDao<bool> {

	private enum JsonKey {
		popup_image_file_name,
	}

	public LovePartEndInfoDao(Action<bool> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.LovePartEndInfo; }
	}

	/// <summary>
	/// The popup image is kept in the session under the current episode id. A reply without an
	/// image stores nothing and gives false.
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {
		string fileName = result.GetString(JsonKey.popup_image_file_name, string.Empty);
		if (string.IsNullOrEmpty(fileName)) {
			return false;
		}
		SessionManager.Story.LovePartEndInfo[SessionManager.Story.EpisodeId] = new DlTexture(fileName);
		return true;
	}
}
