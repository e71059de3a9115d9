/*
 * Names the prefab asset "DoubtThreeAppealTimeSelectNormal.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeSelectNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeSelectNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
