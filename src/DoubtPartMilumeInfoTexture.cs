using LANNEZO.Core;

/// <summary>
/// 地方入門ミルメ判定で使用するテクスチャ.
/// </summary>
public class DoubtPartMilumeInfoTexture
{
    /// <summary>
    /// クイズしたことないの背景
    /// </summary>
    public static readonly IVFTexture FirstPlayBackground =
        new DlTexture("bg_milumeinfo_doubt_firstplay.png");

    /// <summary>
    /// クイズをもうすでにやった背景
    /// </summary>
    public static readonly IVFTexture RoundPlayBackground =
        new DlTexture("bg_milumeinfo_doubt_roundplay.png");

	/// <summary>
	/// 地方入門ミルメ判定へボタン
	/// </summary>
	public static readonly IVFTexture DoubtPartStartButton = 
		new VFTexture("button_milumeinfo_doubt_start", 
					  ResourceDirectory.DoubtPartMilumeInfoTexture);

	/// <summary>
	/// ボタンベースの画像
	/// </summary>
	public static readonly IVFTexture ButtonBase =
		new VFTexture("object_milumeinfo_doubt_button_base",
					  ResourceDirectory.DoubtPartMilumeInfoTexture);
}
