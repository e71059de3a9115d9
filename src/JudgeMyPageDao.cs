/*
 * Reads the judge my page response into a JudgeMypageDto. It holds the matching and effect flags,
 * happy hour, the popups to show and, for future deadlines, vote and forecast limit text. The
 * indicator is shown for this request but not hidden when it ends. Popups are built by
 * CreateMyPagePopupItem, which looks only at the first key of each entry.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeMyPageDao : AbstractVFHttpConnectDicDao<JudgeMypageDto> {
	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		logo_effect_display_flag,
		happy_hour_flag,
		message,
		popup_display_list,
		vote_end_date,
		forecast_end_date,
		matching_open_flag
	}

	private enum PopupType {
		News = 1
	}

	public JudgeMyPageDao(Action<JudgeMypageDto> callback) : base(callback) {
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeMypage; }
	}

    protected override bool IsShowIndicator {
		get { return true; }
	}
    
    protected override bool IsHideIndicator {
		get { return false; }
	}

	protected override JudgeMypageDto GetResult(VFJsonDictionary result) {
		
		JudgeMypageDto ret = new JudgeMypageDto();
		ret.IsMatchingOpen = result.GetBool(JsonKey.matching_open_flag, false);
		ret.MyPagePopupList = new List<IMyPagePopup>();
		VFJsonDictionary popupListJson = result.GetJsonDic(JsonKey.popup_display_list);
		// A missing or empty popup list leaves an empty list, not null.
		if (popupListJson != null && popupListJson.Count > 0) {
			foreach (string key in popupListJson.SortedKeys) {
				ret.MyPagePopupList.Add(CreateMyPagePopupItem(popupListJson.GetJsonDic(key)));
			}
		}
		ret.IsEffectDisplay = result.GetBool(JsonKey.logo_effect_display_flag, false);
		ret.IsHappyHour = result.GetBool(JsonKey.happy_hour_flag, false);
		// Same rule as the forecast deadline: only a parsed future time sets the text, so an
		// unparsable or past date leaves both messages unset.
		if (!string.IsNullOrEmpty(result.GetString(JsonKey.vote_end_date, string.Empty))) {
			DateTime dt = new DateTime();
			dt = DateTime.MinValue;
			DateTime.TryParse(result.GetString(JsonKey.vote_end_date, string.Empty), out dt);
			if (DateTime.Compare(dt, DateTime.Now) > 0) {
				ret.VoteLimitDate = new VFMessage(dt.ToString("[b]M/d"));
				ret.VoteLimitTime = new VFMessage(dt.ToString("[b]H時まで"));
			}
		}
		if (!string.IsNullOrEmpty(result.GetString(JsonKey.forecast_end_date, string.Empty))) {
			DateTime dt = DateTime.MinValue;
			DateTime.TryParse(result.GetString(JsonKey.forecast_end_date, string.Empty),out dt);
			if (DateTime.Compare(dt, DateTime.Now) > 0) {
				ret.ForecastLimitDate = new VFMessage(dt.ToString("[b]M/d"));
				ret.ForecastLimitTime = new VFMessage(dt.ToString("[b]H時まで"));
			}
		}
		return ret;
	}


	/// <summary>
	/// Builds a notice bar entry from an item's message text, empty when absent.
	/// </summary>
	private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo) {
		MyPageNoticeBarDto ret = new MyPageNoticeBarDto();
		ret.NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message,string.Empty);
		return ret;
		
	}
	
	/// <summary>
	/// Returns on the first key. A key of 1, the value of PopupType.News, gives a JudgeNewsPopup.
	/// Any other integer, or an entry with no keys, gives null, which the caller adds to the list
	/// as it is. A non-numeric key makes int.Parse throw.
	/// </summary>
	private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem) {
		foreach (string key in popupItem.Keys) {
			int type=int.Parse(key);
			switch (type) {
				case 1:
					return new JudgeNewsPopup();
					
			}
			return null;
		}
		return null;
	}
}
