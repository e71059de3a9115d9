/*
 * Shared static texture handles for the event ranking screens, each created once when the class is
 * first used; other code reads them directly.
 */
using LANNEZO.Core;

public class EventRankingTexture
{
	public static readonly IVFTexture RankingTabOff = new DlTexture("button_event_ranking_rank_tab_off.png");

	/// <summary>
	/// Used as the body image inside the scroll view of the popup built by
	/// WhatsEventRankingBuildHelper.
	/// </summary>
	public static readonly IVFTexture WhatEventRankingPopup = new DlTexture("object_event_ranking_whats_event_ranking.png");

	public static readonly IVFTexture PulldownList = new DlTexture("object_event_ranking_pulldown_base_slice.png");

	public static readonly IVFTexture PulldownLine = new DlTexture("object_event_ranking_pulldown_line.png");

	public static readonly IVFTexture PulldownHighLight = new DlTexture("object_event_ranking_pulldown_highlight.png");

	/// <summary>
	/// Unlike the other fields, this one is built as a VFTexture rather than a DlTexture.
	/// </summary>
	public static readonly IVFTexture Transparent = new VFTexture("whiteBG.png");

	public static readonly IVFTexture UserFrame = new DlTexture("object_event_ranking_base_frame.png");
	
	public static readonly IVFTexture MyFileDefault = new DlTexture("object_event_icon_otokofile_question.png");

	public static readonly IVFTexture WithinBonusRange = new DlTexture("object_event_ranking_bonus_in_range.png");
}
