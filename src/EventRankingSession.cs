/*
 * Holds ranking-screen state: a border id, a tab type and two flags.
 */
using UnityEngine;

public class EventRankingSession
{

	public int BorderId
	{
		get; set;
	}

	public int TabType
	{
		get; set;
	}

	public bool IsHideDoutyna
	{
		get; set;
	}

	public bool EventRankingFlag
	{
		get; set;
	}

}
