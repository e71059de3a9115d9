using UnityEngine;

/// <summary>
/// [ExtractClass] ポップアップの指の動きのインターフェース
/// </summary>
public interface IFingerDirection
{
    /// <summary>
    /// 後方ポジション
    /// </summary>
    LANNEZO.Core.VFPosition BackwardPosition { get; }

    /// <summary>
    /// 指の画像
    /// </summary>
    LANNEZO.Core.IVFTexture FingerImage { get; }

    /// <summary>
    /// アテンション画像位置（赤い●や大↓）
    /// </summary>
    LANNEZO.Core.VFPosition AttentionImagePosition { get; }
}
