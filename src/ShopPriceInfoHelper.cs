/*
 * Create builds and shows a price-info panel for one product id. SavePriceList copies the
 * non-empty string values of a result into the session's price list, overwriting keys that already
 * exist, and does nothing when the result is null.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class ShopPriceInfoHelper
{
    public static void Create(string productId, System.Action<VFJsonDictionary> callback)
    {
        new ShopPriceInfoBuilder
        {
            NameAndDepth = ShopDepth.PriceLabel,
            ProductNumber = productId,
            Callback = callback
        }.Create();
    }
    
    public static void SavePriceList(VFJsonDictionary result)
    {
        if(result == null)
        {
            return;
        }
        foreach(KeyValuePair<string, object> pair in result)
        {
            if(!string.IsNullOrEmpty((string)pair.Value))
            {
                SessionManager.Shop.PriceList[pair.Key] = (string)pair.Value;
            }
        }
    }    
}
