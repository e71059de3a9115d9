/*
 * Names the prefab asset "DoubtTwoStart.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoStartPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoStart.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
