/*
 * Resource descriptor for the MotedoMissionStart prefab, supplying its file name and the prefab
 * resource directory to AbstractVFResource.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// モテ度ミッション開始のPrefab
/// </summary>
public class MotedoMissionStartPrefab : AbstractVFResource {

    private const string PrefabName = "MotedoMissionStart.prefab";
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
