using LANNEZO.Core;

/// <summary>
/// 証拠バーの状態を保存するPrefs
/// </summary>
public class EvidenceBarPrefs : AbstractVFPrefs {
	private enum EvidenceBarPrefsKey {
		StoryId,
		EvidenceDic,
		GainEvidenceCount,
		InitFlag,
		CompleteFlag
	}
	
	/// <summary>
	/// Gets or sets the story identifier of the evidence bar.
	/// </summary>
	/// <value>The story.</value>
	public static int StoryId {
		get{ return Load (EvidenceBarPrefsKey.StoryId, 0); }
		set { Save (EvidenceBarPrefsKey.StoryId, value); }
	}
	
	/// <summary>
	/// 証拠の取得状態を管理する連想配列
	/// </summary>
	/// <value>The evidence flag dictionary.</value>
	public static VFJsonDictionary EvidenceFlagDic {
		// Load returns a new empty dictionary when nothing is saved. Gain writes its change back
		// through this setter.
		get{ return Load (EvidenceBarPrefsKey.EvidenceDic, new VFJsonDictionary ()); }
		set { Save (EvidenceBarPrefsKey.EvidenceDic, value); }
	}

	/// <summary>
	/// 証拠の取得フラグを立てる
	/// </summary>
	/// <param name="evidenceId">Evidence identifier.</param>
	public static void Gain(int evidenceId) {
		// JsonDictionary取得
		VFJsonDictionary dic = EvidenceFlagDic;
		// Dictionaryにキーを追加
		dic[evidenceId.ToString()] = true;
		// key-valueを保存
		EvidenceFlagDic = dic;
	}
	
	/// <summary>
	/// キーが既存かどうか
	/// </summary>
	/// <returns><c>true</c>, if gain was ised, <c>false</c> otherwise.</returns>
	/// <param name="evidenceId">Evidence identifier.</param>
	public static bool IsGain(int evidenceId) {
		// IDs are keyed by their decimal string, so 12 becomes "12". A missing key reads as not
		// gained.
		return EvidenceFlagDic.GetBool(evidenceId.ToString(), false);
	}

	/// <summary>
	/// 証拠を取得した数
	/// </summary>
	/// <value>The gain evidence count.</value>
	public static int GainEvidenceCount {
		get{ return Load (EvidenceBarPrefsKey.GainEvidenceCount, 0); }
		set { Save (EvidenceBarPrefsKey.GainEvidenceCount, value); }
	}
	
	/// <summary>
	/// 取得フラグを初期化する
	/// </summary>
	public static bool InitFlag {
		get{ return Load (EvidenceBarPrefsKey.InitFlag, false); }
		set { Save (EvidenceBarPrefsKey.InitFlag, value); }
	}

	/// <summary>
	/// 証拠バーの表示状態のリセットをする
	/// </summary>
	public static bool CompleteFlag {
		// This reads true when nothing is saved yet; ResetPrefs stores false.
		get{ return Load (EvidenceBarPrefsKey.CompleteFlag, true); }
		set { Save (EvidenceBarPrefsKey.CompleteFlag, value); }
	}

	/// <summary>
	/// 設定の初期化
	/// </summary>
	public static void ResetPrefs() {
		StoryId = 0;
		EvidenceFlagDic = new VFJsonDictionary ();
		GainEvidenceCount = 0;
		// Setting InitFlag to true makes the next bar record the current story ID and zero the
		// count.
		InitFlag = true;
		CompleteFlag = false;
	}
}
