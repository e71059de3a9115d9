/*
 * Names the prefab asset "DoubtTwoMotedoMissionStart.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoMotedoMissionStartPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoMotedoMissionStart.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
