/*
 * Plain data holder for one ranking border: its id, message, sort number, scroll position and
 * selectable flag.
 */
using UnityEngine;
using LANNEZO.Core;

public class VoteRankingBorderDto {

	public int BorderId {
		get;
		set;
	}

	public IVFMessage BorderBody {
		get;
		set;
	}

	public int SortNumber {
		get;
		set;
	}

	public BorderPositionType ScrollPosition {
		get;
		set;
	}

	public bool IsSelectable {
		get;
		set;
	}
}
