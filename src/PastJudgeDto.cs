using LANNEZO.Core;

/// <summary>
/// Pairs a past judge's id with its icon texture.
/// </summary>
public class PastJudgeDto {
	public int JudgeId { get; set; }
	public IVFTexture JudgeIcon { get; set; }
}
