/*
 * Names the prefab asset "DoubtTwoMypageEffect.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoMypageEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoMypageEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
