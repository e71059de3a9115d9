/*
 * Names the prefab asset "DoubtThreeMapClear.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtThreeMapClearPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeMapClear.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
