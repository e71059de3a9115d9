/*
 * Resource descriptor that gives AbstractVFResource the LoadingAnimation prefab file name and the
 * prefab resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// ローディングのPrefab
/// </summary>
public class LoadingPrefab : AbstractVFResource {

    private const string PrefabName = "LoadingAnimation.prefab";
    protected override string Name {
        get {
            return PrefabName;
        }
    }

    protected override IVFLocalDirectory LocalDir {
        get {
            return VFResourceDirectory.Prefab;
        }
    }
}
