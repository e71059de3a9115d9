/*
 * Turns the achievement reply into an AchievementDto for the result screen: rank, score, bonuses,
 * total and mistake count, image file names wrapped as DlTexture, and a motedo and a milume hurdle
 * for each of the ranks S, A, B and C. Numbers are read with 0 as their default and names with an
 * empty string.
 */
using LANNEZO.Core;

public class AchievementDao : AbstractVFHttpConnectDicDao<AchievementDto> {
	public AchievementDao(System.Action<AchievementDto> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.Achievement; }
	}

	/// <summary>
	/// An empty reply gives the callback null instead of a dto.
	/// </summary>
	protected override AchievementDto GetResult(VFJsonDictionary result) {
		if (result.Count == 0) {
			return null;
		}

		var dto = new AchievementDto();
		// The cast checks nothing, so a missing key gives rank 0 and a number such as 7 passes
		// through as an AchievementRank outside its members.
		dto.Rank = (AchievementRank)result.GetInt(Key.achievement_rank, 0);
		dto.DoubtPartScore = result.GetInt(Key.doubt_part_score, 0);
		dto.EarlyClearBonus = result.GetInt(Key.early_clear_bonus, 0);
		dto.InsentiveBonus = result.GetInt(Key.appli_insentive_bonus, 0);
		dto.TotalMilume = result.GetInt(Key.total_milume, 0);
		dto.Mistake = result.GetInt(Key.mistake_count, 0);
		// Unlike the decoration, the rank image is wrapped even when its name is empty.
		dto.RankImage = new DlTexture(result.GetString(Key.rank_image_file_name, string.Empty));

		// A missing decoration leaves the texture null, which the scene reads as "no decoration".
		var decorationFileName = result.GetString(Key.decoration_image_file_name, string.Empty);
		if (!string.IsNullOrEmpty(decorationFileName)) {
			dto.Decoration = new DlTexture(decorationFileName);
		}

		// The doubt number image and the end detail popup image are likewise always wrapped,
		// whatever name the reply gives.
		dto.DoubtNumberImage = new DlTexture(result.GetString(Key.doubt_number_file_name, string.Empty));
		dto.DoubtNumberText = result.GetString(Key.doubt_number_text, string.Empty);
		dto.EndDetail = new DlTexture(result.GetString(Key.popup_image_file_name, string.Empty));

		// Four ranks times two measures give eight thresholds; a missing one reads as 0.
		dto.SRankHurdleMotedo = result.GetInt(Key.s_rank_hurdle_motedo, 0);
		dto.ARankHurdleMotedo = result.GetInt(Key.a_rank_hurdle_motedo, 0);
		dto.BRankHurdleMotedo = result.GetInt(Key.b_rank_hurdle_motedo, 0);
		dto.CRankHurdleMotedo = result.GetInt(Key.c_rank_hurdle_motedo, 0);
		dto.SRankHurdleMilume = result.GetInt(Key.s_rank_hurdle_milume, 0);
		dto.ARankHurdleMilume = result.GetInt(Key.a_rank_hurdle_milume, 0);
		dto.BRankHurdleMilume = result.GetInt(Key.b_rank_hurdle_milume, 0);
		dto.CRankHurdleMilume = result.GetInt(Key.c_rank_hurdle_milume, 0);

		return dto;
	}

	enum Key {
		achievement_rank,
		doubt_part_score,
		early_clear_bonus,
		appli_insentive_bonus,
		total_milume,
		mistake_count,
		rank_image_file_name,
		decoration_image_file_name,
		doubt_number_file_name,
		doubt_number_text,
		popup_image_file_name,
		s_rank_hurdle_motedo,
		a_rank_hurdle_motedo,
		b_rank_hurdle_motedo,
		c_rank_hurdle_motedo,
		s_rank_hurdle_milume,
		a_rank_hurdle_milume,
		b_rank_hurdle_milume,
		c_rank_hurdle_milume,
	}
}
