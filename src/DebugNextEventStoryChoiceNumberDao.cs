using System;
using LANNEZO.Core;

/// <summary>
/// デバッグ用：次のストーリーへ進む選択肢番号を取得する
/// </summary>
public class DebugNextEventStoryChoiceNumberDao : AbstractVFHttpConnectDicDao<bool> {

	private enum JsonKey {
		choice_number,
	}

	public DebugNextEventStoryChoiceNumberDao(Action<bool> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.DebugNextEventStoryChoiceNumber; }
	}

	/// <summary>
	/// The choice that leads on is stored as the current answer, so the story continues along it.
	/// A reply without one gives false and leaves the answer as it was.
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {
		if (!result.ContainsKey(JsonKey.choice_number)) {
			return false;
		}
		SessionManager.Story.ChoiceNumber = result.GetInt(JsonKey.choice_number, 0);
		return true;
	}
}
