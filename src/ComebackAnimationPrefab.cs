/*
 * Names the prefab asset "ComebackAnimation.prefab", located in the prefab resource directory, for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class ComebackAnimationPrefab : AbstractVFResource
{
    private const string PrefabName = "ComebackAnimation.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
