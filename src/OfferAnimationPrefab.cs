/*
 * Resource descriptor that gives AbstractVFResource the OfferAnimation prefab file name and the
 * prefab resource directory.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// オファーのアニメーションPrefab
/// </summary>
public class OfferAnimationPrefab : AbstractVFResource {

    private const string PrefabName = "OfferAnimation.prefab";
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
