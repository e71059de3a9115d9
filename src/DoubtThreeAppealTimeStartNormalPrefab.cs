/*
 * Names the prefab asset "DoubtThreeAppealTimeStartNormal.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeStartNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeStartNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
