/*
 * Names the prefab asset "DoubtTwoAppealTimeStartNormal.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeStartNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeStartNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
