/*
 * Names the prefab asset "DoubtMapClear.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtMapClearPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtMapClear.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
