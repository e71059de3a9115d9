/*
 * Reads the judge matching response into a MatchingDto. It holds the user's rank, votes and grade,
 * the update and announce text, the best-match character, and three lists built from arrays by
 * helper methods: range borders, selectable characters and ranked users. Each helper returns null
 * for a missing or empty array, so any of the three lists can be null. The loading indicator is
 * both shown and hidden for this request.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員マッチング情報取得DAO
/// </summary>
public class JudgeMatchingDao : AbstractVFHttpConnectDicDao<MatchingDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum Key {
		rank,
		vote_count,
        grade,
        ranking_update_date,
        display_target_range_type,
        display_chara_id,
        calculating_flag,
        announce_date,
        border_list,
        target_range_type,
        display_text,
        scroll_view_position_type,
        selectable_flag,
        rank_list,
        matching_chara_id,
        name,
        myrank_flag,
        my_file_image_name,
        chara_list,
        chara_id,
        nameplate_image_file_name
	}

	public JudgeMatchingDao(Action<MatchingDto> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeMatching; }
    }

    protected override bool IsShowIndicator {
        get { return true; }
    }
    
    protected override bool IsHideIndicator {
        get { return true; }
    }
    
    
    protected override MatchingDto GetResult(VFJsonDictionary result) {
        if (result == null || result.Count == 0)
            return null;

        // Missing values fall back to 0, false or empty text. The update time is prefixed with a
        // fixed label and a newline, so it shows on its own line. display_target_range_type is
        // kept as DisplayBorderId, next to borders whose BorderId comes from target_range_type.
        MatchingDto ret = new MatchingDto {
			Rank = result.GetInt(Key.rank, 0),
			VoteCount = result.GetInt(Key.vote_count, 0),
			Grade = new VFMessage(result.GetString(Key.grade, string.Empty)),
			UpdateDate = new VFMessage("ランキング更新時間\n" + result.GetString(Key.ranking_update_date, string.Empty)),
			AnnounceDate = new VFMessage(result.GetString(Key.announce_date, string.Empty)),
			IsCalculating = result.GetBool(Key.calculating_flag, false),
			BestMatchCharaId = result.GetInt(Key.matching_chara_id, 0),
			BorderList = this.GetBorderList(result.GetJsonArray(Key.border_list)),
			CharaList = this.GetCharaList(result.GetJsonArray(Key.chara_list)),
			UserRankList = this.GetUserRankList(result.GetJsonArray(Key.rank_list)),
			DisplayBorderId = result.GetInt(Key.display_target_range_type, 0),
			DisplayCharaId = result.GetInt(Key.display_chara_id, 0),
		};

		return ret;
	}

    private IList<MatchingBorderDto> GetBorderList(VFJsonArray result) {
        if (result == null || result.Count == 0)
            return null;

        IList<MatchingBorderDto> ret = new List<MatchingBorderDto>();

		// sortNumber always equals i, so the first border gets 0 and SortNumber keeps the array
		// order.
		int sortNumber = 0;
        for (int i = 0; i < result.Count; i++) {
			MatchingBorderDto dto = new MatchingBorderDto();
			VFJsonDictionary info = result.GetJsonDic(i);
			dto.BorderId = info.GetInt(Key.target_range_type, 0);
			dto.BorderBody = new VFMessage(info.GetString(Key.display_text, string.Empty));
			dto.SortNumber = sortNumber;
			// The integer is cast to BorderPositionType without any range check, and is 0 when
			// absent.
			dto.ScrollPosition = (BorderPositionType)info.GetInt(Key.scroll_view_position_type, 0);
			dto.IsSelectable = info.GetBool(Key.selectable_flag, false);
            ret.Add(dto);
			sortNumber++;
        }

		return ret;
    }

    private IList<MatchingCharaDto> GetCharaList(VFJsonArray result) {
        if (result == null || result.Count == 0)
            return null;

        IList<MatchingCharaDto> ret = new List<MatchingCharaDto>();

		int sortNumber = 0;
		for (int i = 0; i < result.Count; i++) {
			MatchingCharaDto dto = new MatchingCharaDto();
			VFJsonDictionary info = result.GetJsonDic(i);
			dto.CharaId = info.GetInt(Key.chara_id, 0);
			// The character name comes from display_text, the same key the borders read for their
			// body.
			dto.CharaName = new VFMessage(info.GetString(Key.display_text, string.Empty));
			// An absent nameplate file name still creates a DlTexture, with an empty name.
			dto.CharaNameplate = new DlTexture(info.GetString(Key.nameplate_image_file_name, string.Empty));
			dto.SortNumber = sortNumber;
			dto.IsSelectable = info.GetBool(Key.selectable_flag, false);
			ret.Add(dto);
			sortNumber++;
		}
		
		return ret;
	}

    private IList<LoveRankingUserDto> GetUserRankList(VFJsonArray result) {
        if (result == null || result.Count == 0)
            return null;

        IList<LoveRankingUserDto> ret = new List<LoveRankingUserDto>();

        // Unlike borders and characters, users get no sort number; their order and Rank come
        // straight from the response.
        for (int i = 0; i < result.Count; i++) {
			LoveRankingUserDto dto = new LoveRankingUserDto();
			VFJsonDictionary info = result.GetJsonDic(i);
			dto.Rank = info.GetInt(Key.rank, 0);
			// さん is appended to every name, even an empty one.
			dto.UserName = new VFMessage(info.GetString(Key.name, string.Empty) + "さん");
			dto.VoteCount = info.GetInt(Key.vote_count, 0);
			dto.IsMyRank = info.GetBool(Key.myrank_flag, false);

			// A user with no image name of their own gets the shared default texture.
			if (!string.IsNullOrEmpty(info.GetString(Key.my_file_image_name, string.Empty))) {
				dto.MyFile = new DlTexture(info.GetString(Key.my_file_image_name, string.Empty));
			}
			else {
				dto.MyFile = VoteRankingTexture.MyFileDefault;
			}

			// Grade stays unset when the response has no grade text for this user.
			if (!string.IsNullOrEmpty(info.GetString(Key.grade, string.Empty))) {
				dto.Grade = new VFMessage(info.GetString(Key.grade, string.Empty));
			}

			ret.Add(dto);
        }
		return ret;
    }
}
