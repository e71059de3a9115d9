/*
 * Names the prefab asset "DoubtTwoStoryMapPrologueCusp.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoStoryMapPrologueCuspPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoStoryMapPrologueCusp.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
