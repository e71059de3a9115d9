/*
 * Plain data holder pairing a bonus message and an icon with an int RankMax.
 */
using UnityEngine;
using LANNEZO.Core;

public class VoteRankingBonusDto {

	public IVFMessage Body {
		get;
		set;
	}

	public IVFTexture Icon {
		get;
		set;
	}

	public int RankMax {
		get;
		set;
	}
}
