/*
 * Plain data holder for the ranking screen: Rank and VoteCount, a MyFile texture with its
 * IsMyFileSet flag, border and user ranking lists, a DisplayBorderId, the update and announce
 * dates, and calculating and bonus-range flags.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

//ランキング画面の表示に必要な
public class VoteRankingDto {

	public int Rank {
		get;
		set;
	}

	public int VoteCount {
		get;
		set;
	}

	public IVFTexture MyFile {
		get;
		set;
	}

	public bool IsMyFileSet {
		get;
		set;
	}

	public IVFMessage UpdateDate {
		get;
		set;
	}

	public IList<VoteRankingBorderDto> BorderList {
		get;
		set;
	}

	//ランキング
	public IList<VoteRankingUserDto> UserRankList {
		get;
		set;
	}

	public int DisplayBorderId {
		get;
		set;
	}

	//ボーナス発表日
	public IVFMessage AnnounceDate {
		get;
		set;
	}

	public bool IsCalculating {
		get;
		set;
	}

	//ボーナス受け取り範囲内かどうか
	public bool IsWithinBonusRange {
		get;
		set;
	}
}
