/*
 * Names the prefab asset "DoubtTwoMotedoMissionClear.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoMotedoMissionClearPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoMotedoMissionClear.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
