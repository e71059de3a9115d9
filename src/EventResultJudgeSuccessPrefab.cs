/*
 * Names the prefab asset "EventResultJudgeSuccess.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventResultJudgeSuccessPrefab : AbstractVFResource
{
    private const string PrefabName = "EventResultJudgeSuccess.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
