/*
 * Requests the EventAppealTimeDeleteSelection endpoint without showing or hiding the loading
 * indicator. It hands the delete_select_choice_id array to the callback, or null when the response
 * is empty.
 */
using LANNEZO.Core;

public class EventAppealTimeDeleteSelectionDao : AbstractVFHttpConnectDicDao<VFJsonArray> {
	public EventAppealTimeDeleteSelectionDao(System.Action<VFJsonArray> callback) : base(callback) { }

	protected override bool IsShowIndicator {
		get { return false; }
	}

	protected override bool IsHideIndicator {
		get { return false; }
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.EventAppealTimeDeleteSelection; }
	}

	enum JsonKey {
		delete_select_choice_id,
	}

	protected override VFJsonArray GetResult(VFJsonDictionary result) {
		if (result.Count == 0) {
			return null;
		}

		return result.GetJsonArray( JsonKey.delete_select_choice_id );
	}
}
