/*
 * Resource descriptor that gives AbstractVFResource the MypageEffect prefab file name and the
 * prefab resource directory.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// マイページの演出Prefab
/// </summary>
public class MypageEffectPrefab : AbstractVFResource {

    private const string PrefabName = "MypageEffect.prefab";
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
