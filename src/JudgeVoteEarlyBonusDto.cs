/*
 * One early-bonus entry: condition and file comments, icon and rarity value.
 */
using LANNEZO.Core;

public class JudgeVoteEarlyBonusDto {
	public string GetConditionComment { get; set; }
	public string BonusFileComment { get; set; }
	public IVFTexture EarlyBonusIcon { get; set; }
	public int Rarity { get; set; }
}
