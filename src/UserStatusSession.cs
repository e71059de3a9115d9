
/// <summary>
/// ユーザステータスのセッションです。
/// </summary>
public class UserStatusSession
{

    /// <summary>
    /// Written only by C's setter; C's getter never reads it.
    /// </summary>
    private bool launchedFlag;

	// 初回起動時に登録済みだがセーブデータ破損時に初期化しても一致してしまうので常時非初回起動にする
	public bool C 
	{ 
		// Always true regardless of launchedFlag, so assigning false to C has no effect on what
		// callers read.
		get 
		{
			return true;
		}
		// The value is kept in launchedFlag but does not change C.
		set
		{
			launchedFlag = value;
		}
	}

	/// <summary>
	/// 所持チケット枚数を取得および設定します。
	/// </summary>
	/// <value>
	/// 所持チケット枚数。
	/// </value>
	public int TicketCount { get; set; }

	/// <summary>
	/// 所持コイン枚数を取得および設定します。
	/// </summary>
	/// <value>
	/// 所持コイン枚数。
	/// </value>
	public int CoinCount { get; set; }

	/// <summary>
	/// 期間限定のスマートチケット無料回復数を取得及び設定します。
	/// </summary>
	/// <value>
	/// 期間限定のスマートチケット無料回復数。
	/// </value>
	public int DailyFreeTicket { get; set; }

	/// <summary>
	/// ユーザ名 姓を取得および設定します。
	/// </summary>
	/// <value>
	/// ユーザ名 姓。
	/// </value>
	public string UserFirstName { get; set; }

	/// <summary>
	/// ユーザ名 名を取得および設定します。
	/// </summary>
	/// <value>
	/// ユーザ名 名。
	/// </value>
	public string UserLastName { get; set; }

	/// <summary>
	/// ユーザー名姓変更用一時的なユーザ名姓を取得、および設定します。
	/// </summary>
	/// <value>
	/// The tmpユーザ名姓.
	/// </value>
	public string TmpUserFirstName { get; set; }

	/// <summary>
	/// ユーザー名名変更用一時的なユーザ名名を取得、および設定します。
	/// </summary>
	/// <value>
	/// The tmpユーザ名.
	/// </value>
	public string TmpUserLastName { get; set; }

    /// <summary>
    /// モテ度スコアを取得および設定します。
	/// </summary>
	/// <value>
	/// モテ度スコア。
	/// </value>
	public int MotedoScore { get; set; }

    /// <summary>
    /// 疑惑パート2のモテ度スコアを取得および設定します。
    /// </summary>
    /// <value>
    /// モテ度スコア。
    /// </value>
    public int DoubtTwoMotedoScore { get; set; }

    /// <summary>
    /// 疑惑パート3のモテ度スコアを取得および設定します。
    /// </summary>
    /// <value>
    /// モテ度スコア。
    /// </value>
    public int DoubtThreeMotedoScore { get; set; }

    /// <summary>
    /// イベントのモテ度スコアを取得および設定します。
    /// </summary>
    /// <value>
    /// モテ度スコア。
    /// </value>
    public int EventMotedoScore { get; set; }

    /// <summary>
    /// スタミナを取得および設定します。
    /// </summary>
    /// <value>
    /// スタミナ。
    /// </value>
    public int Stamina { get; set; }

    /// <summary>
    /// Gets or sets the free stamina.
    /// </summary>
    /// <value>The free stamina.</value>
	public int FreeStamina { get; set; }

    /// <summary>
    /// 初投稿済フラグを取得および設定します。
    /// </summary>
    /// <value>
    /// 初投稿済フラグ。
    /// </value>
    public bool SubmissionFlag { get; set; }

	/// <summary>
	/// ユーザーステータスの登録ステップを取得および設定します
	/// </summary>
	/// <value>
	/// ユーザーステップ.
	/// </value>
	public UStatusRegStep RegStep { get; set; }

    /// <summary>
    /// プッシュ通知トークンを取得および設定します。
    /// </summary>
    /// <value>
    /// トークン。
    /// </value>
    public string DeviceToken { get; set; }

    /// <summary>
    /// インセンティブパッケージ開封演出の抽選を行うかどうかを取得および設定します。（true：演出抽選を行う　false：行わない）
    /// </summary>
    public bool IncentiveOpenFlag { get; set; }

    //! StoryScroll チュートリアルフラグ (UserStatus から移行) ここから

    /// <summary>
    /// 人気チュートリアルを終了しているかどうかを取得及び設定します。
    /// </summary>
    public bool PopularTabOpenFlag { get; set; }

    //! StoryScroll チュートリアルここまで

    //! バージョンコードの競合を防ぐために利用するフィールド (TermsOfServiceSession から移行)
    public float TmpPolicyVersion { get; set; }
	
	//! 端末識別子の比較フラグ
	public bool IdfvDifferenceFlag { get; set; }

    //! 引き継ぎ登録用
    public string TranferRegistPassword { get; set; }       //!< 引き継ぎ登録パスワード
    public string TranferRegistMailAddress { get; set; }    //!< 引き継ぎ登録メールアドレス
    public string TmpTranferRegistPassword { get; set; }    //!< 引き継ぎ登録パスワード（入替操作用）
    public string TmpTranferRegistMailAddress { get; set; } //!< 引き継ぎ登録メールアドレス（入替操作用）
    /// <summary>
    /// Kept as a string and not parsed in this class, so writers must keep the yyyyMMddHHmmss
    /// layout.
    /// </summary>
    public string TranferRegistTimeStamp { get; set; }      //!< 引き継ぎ登録タイムスタンプ yyyyMMddHHmmss形式

    //! ライフ回復対象（期間内）フラグ
    public bool IsInTicketLimitTerm { get; set; }

    /// <summary>
    /// No validation anywhere in this class: ints start at 0, strings at null and bools at false
    /// until assigned.
    /// </summary>
    public string Job { get; set; }
    public int Age { get; set; }


    //! 訴求間隔テスト機能
    public bool EventAppealTimeAllTestMode { get; set; }
    public bool EventAppealTimeMonkeyTestMode { get; set; }
    public int EventAppealTimeRepeatCountMax { get; set; }
    public int EventAppealTimeRepeatCount { get; set; }
}
