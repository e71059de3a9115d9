/*
 * Panel builder for an item purchase through a native Android activity. PurchaseSetting adds a
 * screen-sized mask with a collider, a VFPurchaseController and a VFDestroyController. The destroy
 * controller polls the purchase controller's IsDestroy. It then fills a JSON dictionary with the
 * user id, its key name, the product number, the start and finish CGI URLs and the return target.
 * The controller sends that dictionary to the plugin.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Purchase
{
  /// <summary>
  /// アイテム購入ビルダークラス
  /// </summary>
  public class VFPurchaseBuilder : VFPanelBuilder
  {
    private enum ObjectName
    {
      Mask,
    }

    private enum JsonKey
    {
      uid,
      uid_key_name,
      product_number,
      return_object_name,
      return_method_name,
      start_url,
      finish_url
    }

    public VFPurchaseBuilder() : base(null)
    {
      BuilderSetting += PurchaseSetting;
    }

    /// <summary>
    /// Sent unchanged as uid; nothing here checks it for null.
    /// </summary>
    public string Uid{ get; set; }

    public string UidKeyName{ get; set; }

    public string ProductNumber{ get; set; }

    /// <summary>
    /// アイテム購入終了後のコールバック
    /// <para>第1引数: プラグインから返された購入結果. 結果が空の場合はnull</para>
    /// </summary>
    public Action<VFJsonDictionary> Callback{ get; set; }

    public IVFCgi GetPaymentIdCgi{ get; set; }

    public IVFCgi ComfirmReceiptCgi{ get; set; }

    /// <summary>
    /// Unlike the movie builder there is no early exit, and both CGIs must be set before the panel
    /// is built because their Url is read.
    /// </summary>
    private void PurchaseSetting(GameObject gameObject)
    {
      CreateMaskBuilder().Create(gameObject);

      var purchaseController = gameObject.AddComponent<VFPurchaseController>();
      purchaseController.Callback = Callback;
      // Only the method name is used, and it is sent as return_method_name.
      Action<string> callbackDelegate = purchaseController.PluginCallback;
      var destroyController = gameObject.AddComponent<VFDestroyController>();
      destroyController.IsDestroy = purchaseController.IsDestroy;

      var paramDic = new VFJsonDictionary();
      paramDic[JsonKey.uid] = Uid;
      paramDic[JsonKey.uid_key_name] = UidKeyName;
      paramDic[JsonKey.product_number] = ProductNumber;
      paramDic[JsonKey.return_object_name] = Name;
      paramDic[JsonKey.return_method_name] = callbackDelegate.Method.Name;
      paramDic[JsonKey.start_url] = GetPaymentIdCgi.Url;
      paramDic[JsonKey.finish_url] = ComfirmReceiptCgi.Url;

      // Assigned last because the controller starts the plugin as soon as ParamDic is non-null.
      purchaseController.ParamDic = paramDic;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
      return new VFGameObjectBuilder()
      {
        NameAndDepth = ObjectName.Mask,
        Height = VFSettingManager.Config.BaseHeight,
        Width = VFSettingManager.Config.BaseWidth,
        HasBoxCollider = true
      };
    }
  }
}
