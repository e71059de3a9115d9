/*
 * Reads miss_count_limit into a new DTO, defaulting to 0 when the key is absent. An empty response
 * yields null instead.
 */
using LANNEZO.Core;

public class EventDoubtPartInfoDao : AbstractVFHttpConnectDicDao<EventDoubtPartInfoDto> {
	public EventDoubtPartInfoDao(System.Action<EventDoubtPartInfoDto> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.EventDoubtPartInfo; }
	}

	enum JsonKey {
		miss_count_limit,
	}

	protected override EventDoubtPartInfoDto GetResult(VFJsonDictionary result) {
		if (result.Count == 0) {
			return null;
		}

		var dto = new EventDoubtPartInfoDto();

		dto.MissCountLimit = result.GetInt(JsonKey.miss_count_limit, 0);

		return dto;
	}
}
