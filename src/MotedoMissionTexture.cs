/*
 * Provides the two incentive-off textures for the Motedo mission bargain corner button, each
 * created once as a static readonly VFTexture from a file name in the MotedoMissionTexture
 * resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// モテ度ミッションで使用するすテクスチャ
/// </summary>
public static class MotedoMissionTexture
{
      /// <summary>
      /// 達成したモテ度ミッションの裏技OFF状態のTexture
      /// </summary>
      public static readonly IVFTexture ClearIncentiveOff = CreateTexture("object_motedomission_clear_incentive_off.png");

      /// <summary>
      /// 未達成のモテ度ミッションの裏技OFF状態のTexture
      /// </summary>
      public static readonly IVFTexture UnclearIncentiveOff = CreateTexture("object_motedomission_unclear_incentive_off.png");

      /// <summary>
      /// テクスチャを作る
      /// </summary>
      static IVFTexture CreateTexture(string name)
      {
            return new VFTexture(name, ResourceDirectory.MotedoMissionTexture);
      }
}
