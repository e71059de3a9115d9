/*
 * Starts a native purchase activity once and reports its result. Update waits for ParamDic, then
 * launches the activity with ParamDic's JSON as an intent extra. PluginCallback parses the reply,
 * hands it to Callback and marks the controller finished. IsDestroy exposes that state to the
 * destroy controller.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Purchase
{
  /// <summary>
  /// アイテム購入コントローラークラス
  /// </summary>
  public class VFPurchaseController : MonoBehaviour
  {
    public VFJsonDictionary ParamDic{ get; set; }

    public Action<VFJsonDictionary> Callback{ get; set; }

    private bool IsStart;
    private bool IsFinish;

    void Update()
    {
      try
      {
        OnUpdate();
      }
      catch (Exception error)
      {
        VFSettingManager.Delegate.HandleError(error);
      }
    }

    private void OnUpdate()
    {
      // Prevents a second purchase activity from being started.
      if (IsStart)
      {
        return;
      }

      if (ParamDic == null)
      {
        return;
      }

      ExecutePlugin();

      // Set after the launch, so an exception in ExecutePlugin leads to a retry on the next frame.
      IsStart = true;
    }

    public void ExecutePlugin()
    {
      VFDebug.LogMethodStart();
      var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
      var intent = new AndroidJavaObject("android.content.Intent");
      string packageName = currentActivity.Call<string>("getPackageName");
      intent.Call<AndroidJavaObject>("setClassName", packageName, "com.voltage.purchase.VFPurchaseActivity");
      intent.Call<AndroidJavaObject>("putExtra", "put_extra_unity_data", ParamDic.Json);
      currentActivity.Call("startActivity", intent);

      unityPlayer.Dispose();
      currentActivity.Dispose();
      intent.Dispose();
    }

    public bool IsDestroy()
    {
      return IsFinish;
    }

    public void PluginCallback(string json)
    {
      VFDebug.LogMethodStart();
      // An empty or null reply is passed to Callback as null rather than an empty dictionary.
      var returnValue = String.IsNullOrEmpty(json) ? null : new VFJsonDictionary(json);

      if (Callback != null)
      {
        Callback(returnValue);
      }

      // Set after Callback so the object is destroyed only after the result is handled.
      IsFinish = true;
      VFDebug.LogMethodEnd();
    }
  }
}
