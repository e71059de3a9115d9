using LANNEZO.Core;

/// <summary>
/// User関係のデータ保存
/// </summary>
public class UserPrefs : AbstractVFPrefs {

	/// <summary>
	/// Enum値
	/// </summary>
	public enum UserPrefsKey {
		/// <summary>
		/// ユーザーID
		/// </summary>
		DlapUid,
		/// <summary>
		/// 初期化フラグ
		/// </summary>
		InitFlag,
		/// <summary>
		/// プライバシーポリシー・利用規約のチェックフラグ
		/// </summary>
		PolicyLookFlag,
        /// <summary>
        /// syrevexDoubtynaの最後に閲覧したPrivacyPolicyバージョン
        /// </summary>
        PolicyVersion,
		/// <summary>
		/// Htpプライバシーポリシーの最新バージョン
		/// </summary>
		PrivacyPolicyVersion,
		/// <summary>
		/// BGMを流すかどうか
		/// </summary>
		Bgm,
		/// <summary>
		/// SEを流すかどうか
		/// </summary>
		Se,
		/// <summary>
		/// バイブレーションを行うかどうか
		/// </summary>
		Vibration,
        /// <summary>
        /// バックログ表示時のシークバーガイドが表示済かどうか
        /// </summary>
        StorySeekGuideFlag,
        /// <summary>
        /// アドジャストインストールが計測されているか
        /// </summary>
        IsAdjustInformInstall,
        /// <summary>
        /// Htpでの課金が1回目の購入か
        /// </summary>
        IsFirstPurchase,
        /// <summary>
        /// Keychain保存登録が済んでいるか
        /// </summary>
        KeychainSaveFlag,
        /// <summary>
        /// 引き継ぎを行うたびにカウントを増やす
        /// </summary>
        TransferCount,
        /// <summary>
        /// FBを使った引き継ぎを行うたびにカウントを増やす
        /// </summary>
        TransferFbCount,
        /// <summary>
        /// 交換条件付き回答のための判定ID
        /// </summary>
        CoverageAppealTimeQuestionId,
        /// <summary>
        /// 交換条件付き回答のためのでーた
        /// </summary>
        CoverageAppealTimeSelectionId,
        /// <summary>
        /// マイページ表示時のオファーポップアップが表示された日時
        /// </summary>
        OfferMypageDateAndTime,
        /// <summary>
        /// 次回作品読了時のオファーポップアップが表示された日時
        /// </summary>
        OfferReadendDateAndTime,
        /// <summary>
        /// 最後に日時ポップアップを表示したオファーID
        /// </summary>
        LastShoewedOfferId,
    }

    /// <summary>
    /// User id string. Empty until assigned.
    /// </summary>
    public static string DlapUid {
		get {
			return Load(UserPrefsKey.DlapUid, string.Empty);
		}
		set {
			Save(UserPrefsKey.DlapUid, value);
		}
	}

	/// <summary>
	/// 初期化フラグ
	/// </summary>
	public static bool InitFlag {
		get {
			// Unlike the other flags here, this defaults to true on a fresh install until set to
			// false.
			return Load (UserPrefsKey.InitFlag, true);
		} set {
			Save(UserPrefsKey.InitFlag, value);
		}
	}

	/// <summary>
	/// syrevexDoubtynaの最後に閲覧したPrivacyPolicyバージョン
	/// </summary>
	public static string PolicyVersion {
		get {
			// Empty until a policy version has been saved.
			return Load(UserPrefsKey.PolicyVersion, string.Empty);
		} set {
			Save(UserPrefsKey.PolicyVersion, value);
		}
	}

	/// <summary>
	/// Htpプライバシーポリシーの最新バージョン
	/// </summary>
	public static float PrivacyPolicyVersion {
		get {
			// Stored as a float. Reads 0 until saved.
			return Load(UserPrefsKey.PrivacyPolicyVersion, 0f);
		} set {
			Save(UserPrefsKey.PrivacyPolicyVersion, value);
		}
	}

	/// <summary>
	/// BGM
	/// </summary>
	public static bool BgmFlag {
		get {
			// BGM, SE and vibration all default to on until the user turns them off.
			return Load(UserPrefsKey.Bgm, true);
		} set {
			Save(UserPrefsKey.Bgm, value);
		}
	}

	/// <summary>
	/// SE
	/// </summary>
	public static bool SeFlag {
		get {
			return Load(UserPrefsKey.Se, true);
		} set {
			Save(UserPrefsKey.Se, value);
		}
	}

	/// <summary>
	/// Vibration
	/// </summary>
	public static bool VibrationFlag {
		get {
			return Load(UserPrefsKey.Vibration, true);
		} set {
			Save(UserPrefsKey.Vibration, value);
		}
	}
    /// <summary>
    /// バックログ表示時のシークバーガイドが表示済かどうか
    /// </summary>
    public static bool StorySeekGuideFlag {
        get {
            return Load(UserPrefsKey.StorySeekGuideFlag, false);
        }
        set {
            Save(UserPrefsKey.StorySeekGuideFlag, value);
        }
    }
    /// <summary>
    /// アドジャストインストールが計測されているか
    /// </summary>
    public static bool IsAdjustInformInstall {
        get {
            // False until the install has been recorded.
            return Load(UserPrefsKey.IsAdjustInformInstall, false);
        }
        set {
            Save(UserPrefsKey.IsAdjustInformInstall, value);
        }
    }
    /// <summary>
    /// Htpでの課金が1回目の購入か
    /// </summary>
    public static bool IsFirstPurchase {
        get {
            // Reads false until set, even before any purchase.
            return Load(UserPrefsKey.IsFirstPurchase, false);
        }
        set {
            Save(UserPrefsKey.IsFirstPurchase, value);
        }
    }

    /// <summary>
    /// Keychain保存登録が済んでいるか
    /// </summary>
    public static void SaveKeychainFlag(string key, bool flag) {
        // One flag per key. The key is appended to the pref name, so distinct keys never overwrite
        // each other.
        SaveWithSuffix(UserPrefsKey.KeychainSaveFlag, key, flag);
    }

    /// <summary>
    /// Keychain保存登録が済んでいるか
    /// </summary>
    public static bool GetKeychainFlag(string key) {
        // Keys never saved read false.
        return LoadWithSuffix(UserPrefsKey.KeychainSaveFlag, key, false);
    }


	/// <summary>
	/// 引き継ぎを行った回数計上数
	/// </summary>
	/// <value>The transfer count.</value>
	public static int TransferCount {
		get {
			// Stored only as given. Callers read, add one and assign back to count a transfer.
			return Load (UserPrefsKey.TransferCount, 0);
		} set {
			Save (UserPrefsKey.TransferCount, value);
		}
	}

	/// <summary>
	/// FBを使った引き継ぎを行った回数計上数
	/// </summary>
	/// <value>The transfer count.</value>
	public static int TransferFbCount {
		get {
			// Counted separately from TransferCount.
			return Load (UserPrefsKey.TransferFbCount, 0);
		} set {
			Save (UserPrefsKey.TransferFbCount, value);
		}
	}

    /// <summary>
    /// 交換条件付き回答のための判定ID
    /// </summary>
    public static int CoverageAppealTimeQuestionId {
        get {
            // Both coverage ids default to 1, not 0.
            return Load(UserPrefsKey.CoverageAppealTimeQuestionId, 1);
        }
        set {
            Save(UserPrefsKey.CoverageAppealTimeQuestionId, value);
        }
    }
    /// <summary>
    /// 交換条件付き回答のためのでーた
    /// </summary>
    public static int CoverageAppealTimeSelectionId {
        get {
            return Load(UserPrefsKey.CoverageAppealTimeSelectionId, 1);
        }
        set {
            Save(UserPrefsKey.CoverageAppealTimeSelectionId, value);
        }
    }

    /// <summary>
    /// マイページ表示時のオファーポップアップが表示された日時
    /// </summary>
    public static string ShowedOfferMypageDateAndTime {
        get {
            // "0" until a date string has been saved.
            return Load(UserPrefsKey.OfferMypageDateAndTime, "0");
        }
        set {
            Save(UserPrefsKey.OfferMypageDateAndTime, value);
        }
    }

    /// <summary>
    /// 次回作品読了時のオファーポップアップが表示された日時
    /// </summary>
    public static string ShowedOfferReadendDateAndTime {
        get {
            return Load(UserPrefsKey.OfferReadendDateAndTime, "0");
        }
        set {
            Save(UserPrefsKey.OfferReadendDateAndTime, value);
        }
    }

    /// <summary>
    /// 最後に日時ポップアップを表示したオファーID
    /// </summary>
    public static int ShowedLastOfferId {
        get {
            // Reads 0 until an offer id has been saved.
            return Load(UserPrefsKey.LastShoewedOfferId, 0);
        }
        set {
            Save(UserPrefsKey.LastShoewedOfferId, value);
        }
    }
}
