/*
 * Names the prefab asset "DoubtCharaSelectScroll.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class CharaSelectScrollPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtCharaSelectScroll.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
