/*
 * Names the prefab asset "DoubtTwoMapClear.prefab", located in the prefab resource directory, for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoMapClearPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoMapClear.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
