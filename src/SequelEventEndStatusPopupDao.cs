/*
 * Loads the end status popup data for a sequel event from WebCgi.SequelEventEndStatusPopup.
 * GetResult first stores the logo file name in the static
 * SequelEventEndStatusPopupBuildHelper.EventEndStatusLogoFileName. It then builds one DTO per
 * entry of end_status_list through EventEndStatusList.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class SequelEventEndStatusPopupDao : AbstractVFHttpConnectDicDao<IList<SequelEventEndStatusPopupDto>>
{
	private enum JsonKey
	{
		logo_file_name,
		end_status_list,
		character_name_file_name,
		icon_file_name,
	}
	
	public SequelEventEndStatusPopupDao(Action<IList<SequelEventEndStatusPopupDto>> callback) : base(callback, null)
	{
		
	}
	
	protected override IVFCgi Cgi
	{
		get { return WebCgi.SequelEventEndStatusPopup; }
	}
	
	protected override IList<SequelEventEndStatusPopupDto> GetResult(VFJsonDictionary result)
	{
		if (result == null) {
			return null;
		}

		// The logo name is written before the list is checked, so the helper is updated even when
		// end_status_list is missing and an empty list comes back.
		SequelEventEndStatusPopupBuildHelper.EventEndStatusLogoFileName = result.GetString(JsonKey.logo_file_name, string.Empty);
		IList<SequelEventEndStatusPopupDto> endStatusListDtoList = new List<SequelEventEndStatusPopupDto>();
		VFJsonDictionary endStatusList = result.GetJsonDic(JsonKey.end_status_list);
		if (endStatusList == null) {
			return endStatusListDtoList;
		}
		// SortedKeys fixes the list order by key, not by the order entries appear in the response.
		foreach (string key in endStatusList.SortedKeys) {
			VFJsonDictionary endStatusListDic = endStatusList.GetJsonDic(key);
			endStatusListDtoList.Add(this.EventEndStatusList(endStatusListDic));
		}
		return endStatusListDtoList;
	}
	
	private SequelEventEndStatusPopupDto EventEndStatusList(VFJsonDictionary endStatusListDic)
	{
		SequelEventEndStatusPopupDto endStatuListDto = new SequelEventEndStatusPopupDto();
		endStatuListDto.CharacterNameFileName = endStatusListDic.GetString(JsonKey.character_name_file_name, string.Empty);
        // Without icon_file_name, IconFileName keeps whatever default SequelEventEndStatusPopupDto
        // gives it.
        if (endStatusListDic.ContainsKey(JsonKey.icon_file_name)) {
            endStatuListDto.IconFileName = endStatusListDic.GetString(JsonKey.icon_file_name, string.Empty);
        }
		return endStatuListDto;
	}
	
}
