using LANNEZO.Core;

/// <summary>
/// One comment slot. Age and Job are plain values with no range or null checks here.
/// </summary>
public class JudgeStatusCommentDto
{
	/// <summary>
	/// コメント情報（男のみ）タイプ
	/// </summary>
	public CommentType Type { get; set; }
	/// <summary>
	/// コメント情報（男のみ）背景
	/// </summary>
	public IVFSprite Background { get; set; }
	/// <summary>
	/// コメント情報（男のみ）本文
	/// </summary>
	public IVFMessage Body { get; set; }
	/// <summary>
	/// コメント情報（男のみ）年齢
	/// </summary>
	public int Age { get; set; }
	/// <summary>
	/// コメント情報（男のみ）職種
	/// </summary>
	public string Job { get; set; }
}

/// <summary>
/// Holds exactly four fixed slots, A to D, rather than a list. Any slot left unset is null.
/// </summary>
public class JudgeStatusCommentListDto
{
	/// <summary>
	/// コメント情報A（男のみ）
	/// </summary>
	/// <value> コメント情報A（男のみ）.</value>
	public JudgeStatusCommentDto CommentA { get; set; }

	/// <summary>
	/// コメント情報B（男のみ）
	/// </summary>
	/// <value> コメント情報B（男のみ）.</value>
	public JudgeStatusCommentDto CommentB { get; set; }

	/// <summary>
	/// コメント情報C（男のみ）
	/// </summary>
	/// <value> コメント情報C（男のみ）.</value>
	public JudgeStatusCommentDto CommentC { get; set; }

	/// <summary>
	/// コメント情報D（男のみ）
	/// </summary>
	/// <value> コメント情報D（男のみ）.</value>
	public JudgeStatusCommentDto CommentD { get; set; }
}
/// <summary>
/// Members have no defaults, so LogoImage, VoteCountInfo, ForecastInfo and CommentInfo are null and
/// OwnCardCount is 0 until assigned.
/// </summary>
public class JudgeStatusDto
{
	/// <summary>
	/// ロゴ画像
	/// </summary>
	/// <value>ロゴ画像.</value>
	public IVFTexture LogoImage { get; set; }

	/// <summary>
	/// 所持中カード枚数
	/// </summary>
	/// <value>所持中カード枚数.</value>
	public int OwnCardCount { get; set; }

	/// <summary>
	/// 投票情報
	/// </summary>
	/// <value>投票情報.</value>
	public JudgeStatusVoteCountDto VoteCountInfo { get; set; }

	/// <summary>
	/// 予想情報
	/// </summary>
	/// <value>予想情報.</value>
	public JudgeStatusForecastDto ForecastInfo { get; set; }


	/// <summary>
	/// コメント情報（男のみ）
	/// </summary>
	/// <value> コメント情報（男のみ）.</value>
	public JudgeStatusCommentListDto CommentInfo { get; set; }
}

/// <summary>
/// Four fixed images, ApproachA to ApproachD, each null until set.
/// </summary>
public class JudgeStatusForecastDto
{
	/// <summary>
	/// 予想画像１
	/// </summary>
	/// <value>予想画像１.</value>
	public IVFTexture ApproachA { get; set; }

	/// <summary>
	/// 予想画像２
	/// </summary>
	/// <value>予想画像２.</value>
	public IVFTexture ApproachB { get; set; }
	/// <summary>
	/// 予想画像３
	/// </summary>
	/// <value>予想画像３.</value>
	public IVFTexture ApproachC { get; set; }

	/// <summary>
	/// 予想画像４
	/// </summary>
	/// <value>予想画像４.</value>
	public IVFTexture ApproachD { get; set; }
}
