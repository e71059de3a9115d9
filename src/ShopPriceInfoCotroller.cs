/*
 * Requests a product's price from an Android plugin and hands the answer to a callback. On the
 * first Update where ParamDic is set, it calls the plugin's getItemPrice with the current activity
 * and the JSON request. The plugin's answer arrives through PriceInfoCallback, which forwards it
 * to Callback and sets the flag that IsDestroy reports. Exceptions raised during Update go to the
 * shared error handler.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class ShopPriceInfoCotroller : MonoBehaviour
{
    private bool IsStart;
    private bool IsFinish;

    public VFJsonDictionary ParamDic { get; set; }

    public Action<VFJsonDictionary> Callback { get; set; }

    private void Update()
    {
        try
        {
            OnUpdate();
        }
        catch (Exception e)
        {
            VFSettingManager.Delegate.HandleError(e);
        }
    }

    private void OnUpdate()
    {
        if (IsStart)
        {
            return;
        }
        if (ParamDic == null)
        {
            return;
        }
        ExecutePlugin();
        // IsStart is set only after the call returns. If ExecutePlugin throws, the flag stays
        // false and the request is tried again on the next frame.
        IsStart = true;        
    }

    public void ExecutePlugin()
    {
        AndroidJavaClass cu = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = cu.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass productInfoPlugin = new AndroidJavaClass("com.voltage.productinfo.ProductInfoPlugin");
        productInfoPlugin.CallStatic("getItemPrice", new object[] { currentActivity, ParamDic.Json });          
        // Disposing the three Java wrappers releases their Java references once the call has been
        // made.
        cu.Dispose();
        currentActivity.Dispose();
        productInfoPlugin.Dispose();
    }

    public bool IsDestroy()
    {
        return IsFinish;
    }

    public void PriceInfoCallback(string json)
    {
        // An empty or null reply reaches Callback as null rather than as an empty dictionary.
        VFJsonDictionary result = string.IsNullOrEmpty(json) ? null : new VFJsonDictionary(json);
        if(Callback != null)
        {
            Callback(result);
        }          
        IsFinish = true;
    }
}
