/*
 * Loads the items offered in the stamina shop from WebCgi.StaminaShopList. Each entry of
 * stamina_item_list becomes a StaminaShopDto through CreateStaminaList.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StaminaShopDao : AbstractVFHttpConnectDicDao<IList<StaminaShopDto>>
{
	private enum JsonKey
	{
		stamina_item_list,
		m_stamina_rate_id,
		coin_number,
		stamina_count,
		name,
		caption,
		icon_image_file_name
	}
	
	public StaminaShopDao (Action<IList<StaminaShopDto>> callback) : base(callback, null)
	{
	
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.StaminaShopList; }
	}
	
	protected override IList<StaminaShopDto> GetResult (VFJsonDictionary result)
	{
		List<StaminaShopDto> stamina = new List<StaminaShopDto> ();
		// Without stamina_item_list an empty list is returned. Entries for which GetJsonDic gives
		// null are skipped, and order follows Keys.
		if (result.ContainsKey (JsonKey.stamina_item_list)) {
			VFJsonDictionary staminaItemList = result.GetJsonDic (JsonKey.stamina_item_list);
			foreach (string key in staminaItemList.Keys) {
				VFJsonDictionary json = staminaItemList.GetJsonDic (key);
				if (json == null) {
					continue;
				}
				stamina.Add (this.CreateStaminaList (json));
			}
		}
		return stamina;
	}
	
	private StaminaShopDto CreateStaminaList (VFJsonDictionary json)
	{
		// Missing numbers become 0 and missing texts become empty strings. The icon is always
		// wrapped in a DlTexture, even for an empty file name.
		return new StaminaShopDto () {
			StaminaRateId = json.GetInt (JsonKey.m_stamina_rate_id, 0),
			CoinNumber = json.GetInt (JsonKey.coin_number, 0),
			StaminaNumber = json.GetInt (JsonKey.stamina_count, 0),
			Name = json.GetString (JsonKey.name, string.Empty),
			Caption = json.GetString (JsonKey.caption, string.Empty),
			Icon = new DlTexture (json.GetString (JsonKey.icon_image_file_name, string.Empty))
		};
	}
}
