/*
 * Applies the WebCgi.UseTicket response to SessionManager.Story and returns true. GetResult
 * records the ticket-use flag and then rebuilds BenefitGetPopupList from the get_popup_list
 * object. It calls CreateItemUseCampaignBenefitGetPopupItem once per entry, in key order. Each
 * entry becomes an ItemUseCampaignBenefitGetPopup whose texture is resolved in that campaign's
 * server directory.
 */
using System.Collections.Generic;

public class UseTicketDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<bool>
{
	public UseTicketDao(System.Action<bool> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.UseTicket;
		}
	}

	protected override bool GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		SessionManager.Story.TicketUseFlag = result.GetBool(JsonKey.ticket_use_flag, false);
		// The list has three outcomes: an absent key gives null, a key that does not read as an
		// object gives an empty list, and an object gives one popup per entry.
		if (result.ContainsKey(JsonKey.get_popup_list))
		{
			SessionManager.Story.BenefitGetPopupList = new List<IBenefitGetPopup>();
			LANNEZO.Core.VFJsonDictionary getpopupList = result.GetJsonDic(JsonKey.get_popup_list);
			if (getpopupList != null)
			{
				// Iterating SortedKeys adds the popups in key order.
				foreach (string key in getpopupList.SortedKeys)
				{
					SessionManager.Story.BenefitGetPopupList.Add(CreateItemUseCampaignBenefitGetPopupItem(getpopupList.GetJsonDic(key)));
				}
			}
		}
		else
		{
			SessionManager.Story.BenefitGetPopupList = null;
		}
		// The return value is always true, so callers learn the outcome only from the session
		// fields.
		return true;
	}

	private IBenefitGetPopup CreateItemUseCampaignBenefitGetPopupItem(LANNEZO.Core.VFJsonDictionary getpopupItem)
	{
		ItemUseCampaignBenefitGetPopup itemUseCampaignBenefitGetPopup = new ItemUseCampaignBenefitGetPopup();
		// A missing campaign id reads as 0 and is still passed to SrcServer.GetCampaignDirectory.
		LANNEZO.Core.IVFServerDirectory directory = SrcServer.GetCampaignDirectory(getpopupItem.GetInt(JsonKey.m_item_use_campaign_id, 0));
		itemUseCampaignBenefitGetPopup.TextureList = new List<LANNEZO.Core.IVFTexture>();
		// The texture uses the same file name stored in GetPopupFileName below, placed in the
		// persistent download directory.
		itemUseCampaignBenefitGetPopup.TextureList.Add(new LANNEZO.Core.VFTexture(getpopupItem.GetString(JsonKey.get_popup_file_name, string.Empty), LANNEZO.Core.VFDownloadDirectory.Persistent, directory));
		itemUseCampaignBenefitGetPopup.ItemUseCampaignId = getpopupItem.GetInt(JsonKey.m_item_use_campaign_id, 0);
		itemUseCampaignBenefitGetPopup.GetPopupFileName = getpopupItem.GetString(JsonKey.get_popup_file_name, string.Empty);
		itemUseCampaignBenefitGetPopup.GetPopupIconFileName = getpopupItem.GetString(JsonKey.get_popup_icon_file_name, string.Empty);
		itemUseCampaignBenefitGetPopup.GetPopupCaption = getpopupItem.GetString(JsonKey.get_popup_caption, string.Empty);
		return itemUseCampaignBenefitGetPopup;
	}

	private enum JsonKey
	{
		ticket_use_flag,
		get_popup_list,
		m_item_use_campaign_id,
		get_popup_file_name,
		get_popup_icon_file_name,
		get_popup_caption
	}
}
