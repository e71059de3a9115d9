/*
 * Identifies the vertical scrollbar prefab by overriding the base resource's two members: the name
 * is a fixed file-name constant and the directory is the prefab resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// 縦スクロールバープレハブを読み込むオブジェクト
/// </summary>
public class LoadVerticalScrollbarPrefab : AbstractVFResource
{
    /// <summary>プレハブ名</summary>
    private const string PrefabName = "VerticalScrollBar.prefab";

    /// <summary>
    /// プレハブ名を取得する
    /// </summary>
    protected override string Name
    {
        get
        {
            return PrefabName;
        }
    }

    /// <summary>
    /// リソースディレクトリを取得する
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return VFResourceDirectory.Prefab;
        }
    }
}
