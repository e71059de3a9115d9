/*
 * Names the prefab asset "EventCharaSelectScroll.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventCharaSelectScrollPrefab : AbstractVFResource
{
    private const string PrefabName = "EventCharaSelectScroll.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
