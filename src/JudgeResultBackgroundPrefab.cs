/*
 * Names the prefab asset "JudgeResultBackgroundEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeResultBackgroundPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeResultBackgroundEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
