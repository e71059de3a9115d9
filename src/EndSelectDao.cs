/*
 * Builds the ending-select DTO from the EpilogueSelect response. The header image is named from
 * the episode id, the explanation image is chosen by achievement rank, and there is one EndDto per
 * end_list entry in sorted key order. An empty response yields null. The per-end explanation
 * images also depend on the season stored in SessionManager.Story.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class EndSelectDao : AbstractVFHttpConnectDicDao<EndSelectDto> {
	public EndSelectDao(System.Action<EndSelectDto> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.EpilogueSelect; }
	}

	enum Key {
		episode_id,
		achievement_rank,
		end_list,
		story_id,
		story_name,
		epilogue_type,
		end_release_flag,
		end_clear_flag,
	}

	protected override EndSelectDto GetResult(VFJsonDictionary result) {
		if (result.Count == 0) {
			return null;
		}

		var dto = new EndSelectDto();

		// The file name is built from the episode id; for example, id 4 gives
		// "bar_achievement_endselect_4.png", and a missing id gives "..._0.png".
		dto.TopImage = new DlTexture("bar_achievement_endselect_" + result.GetInt(Key.episode_id, 0) + ".png");
		// Only rank S gets its own title image. A, B, C and any unknown value share the "abc"
		// image.
		switch ((AchievementRank)result.GetInt(Key.achievement_rank, 0)) {
			case AchievementRank.S:
				dto.ExplainImage = new DlTexture("object_achievement_endselect_title_s.png");
				break;
			case AchievementRank.A:
			case AchievementRank.B:
			case AchievementRank.C:
				dto.ExplainImage = new DlTexture("object_achievement_endselect_title_abc.png");
				break;
			default:
				dto.ExplainImage = new DlTexture("object_achievement_endselect_title_abc.png");
				break;
		}

		var endJsonList = result.GetJsonDic(Key.end_list);
		dto.EndList = new List<EndDto>();
		// EndList order follows SortedKeys, not the order in the response.
		foreach (var key in endJsonList.SortedKeys) {
			dto.EndList.Add(CreateEndDto(endJsonList.GetJsonDic(key)));
		}

		return dto;
	}

	private EndDto CreateEndDto(VFJsonDictionary dic) {

		var dto = new EndDto();
        dto.StoryId = dic.GetInt(Key.story_id, 0);
        dto.EndName = dic.GetString(Key.story_name, string.Empty);

		// Each ending type sets a fixed button image. The DoubtThree season uses "d3_"-prefixed
		// explanation images, and for the Dameo end that file is named "damember" instead. Unknown
		// types leave both images unset.
		switch ((EpilogueType)dic.GetInt(Key.epilogue_type, 0)) {
			case EpilogueType.TrueEnd:
				dto.ButtonImage = new DlTexture("button_achievement_endselect_true.png");
				if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
					dto.EndExplainImage = new DlTexture("d3_object_achievement_endselect_text_true.png");
				} else {
					dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_true.png");
				}
				break;
			case EpilogueType.SecretEnd:
				dto.ButtonImage = new DlTexture("button_achievement_endselect_secret.png");
				if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
					dto.EndExplainImage = new DlTexture("d3_object_achievement_endselect_text_secret.png");
				} else {
					dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_secret.png");
				}
				break;
			case EpilogueType.LoveEnd:
				dto.ButtonImage = new DlTexture("button_achievement_endselect_love.png");
				if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
					dto.EndExplainImage = new DlTexture("d3_object_achievement_endselect_text_love.png");
				} else {
					dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_love.png");
				}
				break;
			case EpilogueType.DameoEnd:
				dto.ButtonImage = new DlTexture("button_achievement_endselect_dameo.png");
				if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
					dto.EndExplainImage = new DlTexture("d3_object_achievement_endselect_text_damember.png");
				} else {
					dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_dameo.png");
				}
				break;
			default:
				break;
		}

		// These flags are read after the switch for every ending type, including unknown ones.
		dto.IsRelease = dic.GetBool(Key.end_release_flag, false);
		dto.IsClear = dic.GetBool(Key.end_clear_flag, false);

		return dto;
	}
}
