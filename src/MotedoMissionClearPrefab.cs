/*
 * Resource descriptor for the MotedoMissionClear prefab, supplying its file name and the prefab
 * resource directory to AbstractVFResource.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// モテ度ミッションクリアのPrefab
/// </summary>
public class MotedoMissionClearPrefab : AbstractVFResource {

    private const string PrefabName = "MotedoMissionClear.prefab";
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
