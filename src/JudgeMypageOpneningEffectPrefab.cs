/*
 * Names the prefab asset "JudgeMypageOpeningEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeMypageOpneningEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeMypageOpeningEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
