/*
 * Starts a native movie activity once and reports its result. Update waits until ParamDic is set,
 * then launches the activity through a JNI intent carrying ParamDic's JSON. The plugin later calls
 * PluginCallback, which turns the result into a bool, passes it to Callback and marks the
 * controller finished. IsDestroy reports that state to the destroy controller.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
  /// <summary>
  /// ムービー再生コントローラークラス
  /// </summary>
  public class VFMovieController : MonoBehaviour
  {
    private enum JsonKey
    {
      result
    }

    public VFJsonDictionary ParamDic{ get; set; }

    public Action<bool> Callback{ get; set; }

    /// <summary>
    /// Guards against launching the activity more than once.
    /// </summary>
    private bool IsMoviePlaying;
    private bool IsFinish;

    public void ExecutePlugin()
    {
      var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
      var intent = new AndroidJavaObject("android.content.Intent");
      string packageName = currentActivity.Call<string>("getPackageName");
      // The intent's builder-style calls return Java references, which are disposed at once.
      intent.Call<AndroidJavaObject>("setClassName", packageName, "com.voltage.movie.VFMovieActivity").Dispose();
      intent.Call<AndroidJavaObject>("putExtra", "put_extra_unity_data", ParamDic.Json).Dispose();
      currentActivity.Call("startActivity", intent);

      // Releases the JNI references after the activity has been started.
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

      // An empty or null reply, or one without a result key, counts as false.
      var returnValue = String.IsNullOrEmpty(json) ? false : new VFJsonDictionary(json).GetBool(JsonKey.result, false);

      if (Callback != null)
      {
        Callback(returnValue);
      }

      // Set after Callback so IsDestroy turns true only once the result has been delivered.
      IsFinish = true;
      VFDebug.LogMethodEnd();
    }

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
      if (IsMoviePlaying)
      {
        return;
      }

      if (ParamDic == null)
      {
        return;
      }

      // The flag is set after the launch, so if ExecutePlugin throws, the next frame tries again.
      ExecutePlugin();

      IsMoviePlaying = true;
    }
  }
}
