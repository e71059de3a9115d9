/*
 * Opens a web view for an item use campaign. The campaign id is encoded with VFEncryptUtil and
 * appended to the campaign page URL, and the given action runs when the web view closes.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// アイテム消費キャンペーンポップアップ
/// </summary>
public class ItemUseCampaignPopup
{
    /// <summary>
    /// ポップアップ
    /// </summary>
    public static void Create(Action close, int campaignId)
    {
        WebViewBuilder webViewBuilder = new WebViewBuilder(0);
        webViewBuilder.Url = WebCgi.ItemUseCampaign.Url + "&m_item_use_campaign_id=" + VFEncryptUtil.Encode(campaignId.ToString());
        webViewBuilder.ClosePopupAction += close;
        webViewBuilder.Create();
    }
}
