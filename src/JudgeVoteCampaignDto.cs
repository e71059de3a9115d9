/*
 * Campaign data read by the stamp popup: every stamp slot, the stamps just earned, the next stamp
 * to highlight, and the limit-date text.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeVoteCampaignDto {
	public int VoteBonusId { get; set; }
	public IVFTexture GetPopupBackgroundFileName { get; set; }
	public List<JudgeVoteCampaignStampDto> StampList { get; set; }
	public List<JudgeVoteCampaignStampDto> GetStampList { get; set; }
	public int NextStampIndex { get; set; }
	public string NextStampCaption { get; set; }
	public string JudgeVoteBonusLimitDate { get; set; }
}
