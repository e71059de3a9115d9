/*
 * Names the prefab asset "JudgeResultSuccess.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeResultSuccessPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeResultSuccess.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
