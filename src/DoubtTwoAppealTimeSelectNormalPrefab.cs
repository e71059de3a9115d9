/*
 * Names the prefab asset "DoubtTwoAppealTimeSelectNormal.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeSelectNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeSelectNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
