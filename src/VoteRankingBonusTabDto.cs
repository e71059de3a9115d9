/*
 * Plain data holder for the ranking bonus tab: two date strings and a list of VoteRankingBonusDto
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

//スクロール不要のランキングボーナスの説明パネル
public class VoteRankingBonusTabDto {	

	public string JudgeOpenTerm {//決選時期
		get;
		set;
	}

	public string BonusGiveDate {//ボーナス配布日
		get;
		set;
	}

	public IList<VoteRankingBonusDto> BonusList {//ボーナスの説明リスト
		get;
		set;
	}
}
