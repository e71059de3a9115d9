/*
 * Names the prefab asset "JudgeResultMiss.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeResultMissPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeResultMiss.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
