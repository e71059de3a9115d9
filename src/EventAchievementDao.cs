/*
 * Parses the event achievement response into a DTO holding the rank, the rank and popup images, an
 * optional decoration, the point value and a table of required scores per rank. An empty response
 * yields null.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventAchievementDao : AbstractVFHttpConnectDicDao<EventAchievementDto> {
	public EventAchievementDao(System.Action<EventAchievementDto> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.EventAchievement; }
	}

	protected override EventAchievementDto GetResult(VFJsonDictionary result) {
		if (result.Count == 0) {
			return null;
		}

		var dto = new EventAchievementDto();
		dto.Rank = (AchievementRank)result.GetInt(Key.achievement_rank, 0);

		dto.RankImage = new DlTexture(result.GetString(Key.rank_image_file_name, string.Empty));

		var decorationFileName = result.GetString(Key.decoration_image_file_name, string.Empty);
		// The decoration is created only for a non-empty file name; otherwise Decoration stays
		// unset.
		if (!string.IsNullOrEmpty(decorationFileName)) {
			dto.Decoration = new DlTexture(decorationFileName);
		}

		dto.EndDetail = new DlTexture(result.GetString(Key.popup_image_file_name, string.Empty));

		dto.OtokoFilePoint = result.GetInt( Key.otoko_file_point, 0 );

		//-- 必要スコアの取得
		VFJsonDictionary rank_hurdle = result.GetJsonDic( Key.event_rank_hurdle_list );
		dto.RankHurdle = new Dictionary<AchievementRank, int>();
	
		// Keys are rank numbers as strings, so "1": 5000 maps rank 1 to 5000. A non-numeric key
		// makes int.Parse throw, and two keys that parse to the same rank, such as "1" and "01",
		// make Add throw.
		foreach( string key in rank_hurdle.SortedKeys ) {
			dto.RankHurdle.Add( (AchievementRank)(int.Parse( key )), rank_hurdle.GetInt( key, 0 ) );
		}

		return dto;
	}

	enum Key {
		achievement_rank,
		rank_image_file_name,
		decoration_image_file_name,
		popup_image_file_name,
		otoko_file_point,
		event_rank_hurdle_list,
	}
}
