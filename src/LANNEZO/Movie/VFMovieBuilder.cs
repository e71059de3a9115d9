/*
 * Panel builder that plays a movie through a native Android activity. MovieSetting adds a
 * screen-sized mask with a collider, a VFMovieController and a VFDestroyController. The destroy
 * controller polls the movie controller's IsDestroy. It then fills a JSON parameter dictionary
 * describing the movie, skip setting and return target. Assigning that dictionary is what lets the
 * controller start the plugin.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
  /// <summary>
  /// ムービー再生ビルダークラス
  /// </summary>
  public class VFMovieBuilder : VFPanelBuilder
  {
    private enum ObjectName
    {
      Mask,
    }

    private enum JsonKey
    {
      movie_name,
      path,
      uri,
      skip,
      return_object_name,
      return_method_name,
      navigation_bar_status
    }

    public VFMovieBuilder() : base(null)
    {
      BuilderSetting += MovieSetting;
    }

    /// <summary>
    /// 再生するムービーリソース
    /// </summary>
    /// <value>The movie.</value>
    public IVFResourceMovie Movie{ get; set; }

    /// <summary>
    /// true:スキップを許可します. false:スキップを許可しません.
    /// </summary>
    public bool IsSkipMovie{ get; set; }

    /// <summary>
    /// ムービー再生終了後のコールバック
    /// <para>第1引数: プラグインから返された再生結果. 結果が空の場合はfalse</para>
    /// </summary>
    public Action<bool> Callback{ get; set; }

    private void MovieSetting(GameObject gameObject)
    {
      // Without a movie or file name nothing can be played, so the panel is destroyed.
      if (Movie == null || String.IsNullOrEmpty(Movie.FileName))
      {
        UnityEngine.Object.Destroy(gameObject);
        return;
      }

      // Covers the base screen size, with a box collider added to the mask.
      CreateMaskBuilder().Create(gameObject);

      var movieController = gameObject.AddComponent<VFMovieController>();
      movieController.Callback = Callback;
      // The delegate is used only for its method name, so the name sent to the plugin follows any
      // rename of PluginCallback.
      Action<string> callbackDelegate = movieController.PluginCallback;
      var destroyController = gameObject.AddComponent<VFDestroyController>();
      destroyController.IsDestroy = movieController.IsDestroy;

      var paramDic = new VFJsonDictionary();
      // For StreamingAssets movies the name is sent relative to that folder with an empty path.
      // For example, "<StreamingAssets>/m/a.mp4" becomes "m/a.mp4".
      if (Movie.IsStreaminAssets)
      {
        paramDic[JsonKey.movie_name] = Movie.PathWithExtention.Replace(VFResourceDirectory.StreamingAssets.Path + "/", String.Empty);
        paramDic[JsonKey.path] = string.Empty;
      }
      else
      {
        paramDic[JsonKey.movie_name] = Movie.FileName;
        paramDic[JsonKey.path] = Movie.PathWithExtention ?? String.Empty;
      }
      paramDic[JsonKey.navigation_bar_status] = VFSettingManager.Config.NavigationBarStatus.StatusNumber;
      paramDic[JsonKey.uri] = Movie.Url ?? String.Empty;
      // The skip flag is sent as a binary string from VFStringUtil.
      paramDic[JsonKey.skip] = VFStringUtil.ToBinaryString(IsSkipMovie);
      // The object and method names let the plugin's result be delivered back to PluginCallback on
      // this panel.
      paramDic[JsonKey.return_object_name] = Name;
      paramDic[JsonKey.return_method_name] = callbackDelegate.Method.Name;
      // Set last: the controller waits for a non-null ParamDic, so the plugin starts only with
      // every parameter present.
      movieController.ParamDic = paramDic;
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
