/*
 * Names the prefab asset "CompleteEffect.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class CompleteEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "CompleteEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
