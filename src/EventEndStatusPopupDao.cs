/*
 * Converts the end-status popup response into one DTO per end_status_list entry, in sorted key
 * order. Before reading the list, it stores the logo file name in a static field on
 * EventEndStatusPopupBuildHelper. A null result returns null. A missing list returns an empty
 * list, with the logo still stored.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class EventEndStatusPopupDao : AbstractVFHttpConnectDicDao<IList<EventEndStatusPopupDto>> {

	public EventEndStatusPopupDao( System.Action<IList<EventEndStatusPopupDto>> callback ) : base( callback ) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.EvenetEndStatusPopup; }
	}

	private enum JsonKey {
		logo_file_name,
		end_status_list,
		character_name_file_name,
		good_end_file_name,
		happy_end_file_name,
	}

	protected override IList<EventEndStatusPopupDto> GetResult( VFJsonDictionary result ) {
		if (result == null) {
			return null;
		}														

		// ロゴの取得
		EventEndStatusPopupBuildHelper.EventEndStatusLogoFileName = result.GetString( JsonKey.logo_file_name , string.Empty );

		IList<EventEndStatusPopupDto> eventEndStatusPopupList = new List<EventEndStatusPopupDto>();

		// エンドの取得
		VFJsonDictionary endStatusList = result.GetJsonDic( JsonKey.end_status_list );
		if (endStatusList == null) {
			return eventEndStatusPopupList;
		}

		foreach (string key in endStatusList.SortedKeys) {
			VFJsonDictionary endStatusListDic = endStatusList.GetJsonDic( key );
			eventEndStatusPopupList.Add( EventEndStatusList( endStatusListDic ) );
		}

		return eventEndStatusPopupList;
	}

	private EventEndStatusPopupDto EventEndStatusList( VFJsonDictionary endStatusListDic ) {
		EventEndStatusPopupDto eventEndStatusPopupDto = new EventEndStatusPopupDto();
		eventEndStatusPopupDto.CharacterNameFileName = endStatusListDic.GetString( JsonKey.character_name_file_name, string.Empty );
		// The happy end goes to RightEndFileName and the good end to LeftEndFileName. Each is set
		// only when its key is present, so a missing key leaves the property at its default rather
		// than an empty string.
		if (endStatusListDic.ContainsKey( JsonKey.happy_end_file_name )) {
			eventEndStatusPopupDto.RightEndFileName = endStatusListDic.GetString( JsonKey.happy_end_file_name, string.Empty );
		}
		if (endStatusListDic.ContainsKey( JsonKey.good_end_file_name )) {
			eventEndStatusPopupDto.LeftEndFileName = endStatusListDic.GetString( JsonKey.good_end_file_name, string.Empty );
		}
		return eventEndStatusPopupDto;
	}
}
