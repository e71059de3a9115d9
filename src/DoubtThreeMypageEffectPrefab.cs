/*
 * Names the prefab asset "DoubtThreeMypageEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtThreeMypageEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeMypageEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
