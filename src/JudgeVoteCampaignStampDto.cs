/*
 * One stamp slot: board position, icon, one-based index and caption.
 */
using LANNEZO.Core;

public class JudgeVoteCampaignStampDto {
	public VFPosition StampPosition { get; set; }
	public IVFTexture StampIcon { get; set; }
	public int StampIndex { get; set; }
	public string StampCaption { get; set; }
}
