/*
 * Defines a panel that, once created, attaches a price-info controller and a destroy controller to
 * its game object. It gives the controller a JSON request holding the product number and, under
 * the return keys, this panel's Name and the name of the controller's PriceInfoCallback method.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class ShopPriceInfoBuilder : VFPanelBuilder
{
    public ShopPriceInfoBuilder() : base(null)
    {
        // All of the panel's setup runs through PriceInfoSetting when the base builder applies its
        // settings.
        BuilderSetting += PriceInfoSetting;
    }

    private enum JsonKey
    {
        product_number,
        return_object_name,
        return_method_name,
    }

    public Action<VFJsonDictionary> Callback { get; set; }

    public string ProductNumber { get; set; }

    private void PriceInfoSetting(GameObject gameObject)
    {
        ShopPriceInfoCotroller controller = gameObject.AddComponent<ShopPriceInfoCotroller>();
        // Callback must be set before the panel is created, because its value at setup time is
        // what the controller keeps.
        controller.Callback = Callback;
        Action<string> priceInfoCallback = controller.PriceInfoCallback;
        VFDestroyController destroyController = gameObject.AddComponent<VFDestroyController>();
        // The destroy controller polls the controller's IsDestroy, so the panel is removed after
        // PriceInfoCallback has set its finish flag.
        destroyController.IsDestroy = controller.IsDestroy;
        VFJsonDictionary json = new VFJsonDictionary();
        json[JsonKey.product_number] = ProductNumber;
        json[JsonKey.return_object_name] = Name;
        // The method name is read from a delegate, so renaming PriceInfoCallback changes the value
        // sent here.
        json[JsonKey.return_method_name] = priceInfoCallback.Method.Name;
        controller.ParamDic = json;
    }
}
