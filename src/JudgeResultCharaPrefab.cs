/*
 * Names the prefab asset "JudgeResultCharaEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeResultCharaPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeResultCharaEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
