/*
 * Names the prefab asset "EventRankigDoubtynaEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventRankigDoubtynaEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "EventRankigDoubtynaEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
