/*
 * Names the prefab asset "EventCharaSelect.prefab", located in the prefab resource directory, for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class EventCharaSelectPrefab : AbstractVFResource
{
    private const string PrefabName = "EventCharaSelect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
