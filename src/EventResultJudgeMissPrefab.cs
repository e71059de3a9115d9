/*
 * Names the prefab asset "EventResultJudgeMiss.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventResultJudgeMissPrefab : AbstractVFResource
{
    private const string PrefabName = "EventResultJudgeMiss.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
