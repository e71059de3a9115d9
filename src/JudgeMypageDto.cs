/*
 * Carries what JudgeMyPageScene reads from the judge DAO: the popup queue, the effect, happy hour
 * and matching flags, and the optional vote and forecast deadline messages.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeMypageDto
{
	public IList<IMyPagePopup> MyPagePopupList { get; set; }

	public bool IsEffectDisplay { get; set; }

	public bool IsHappyHour { get; set; }

	public IVFMessage VoteLimitDate { get; set; }

	public IVFMessage VoteLimitTime { get; set; }

	public IVFMessage ForecastLimitDate { get; set; }

	public IVFMessage ForecastLimitTime { get; set; }

	public bool IsMatchingOpen { get; set; }
}
