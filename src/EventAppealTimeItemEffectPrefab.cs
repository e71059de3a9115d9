/*
 * Names the prefab asset "EventAppealTimeItemEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventAppealTimeItemEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeItemEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
