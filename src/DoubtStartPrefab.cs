/*
 * Names the prefab asset "DoubtStart.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtStartPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtStart.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
