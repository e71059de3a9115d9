/*
 * Names the prefab asset "AppealTimeResultExcellent.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeResultExcellentPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeResultExcellent.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
