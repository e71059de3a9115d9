/*
 * Names the prefab asset "JudgeApproachCharaEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeApproachCharaEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeApproachCharaEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
