/*
 * Names the prefab asset "DoubtTwoAppealTimeStartSpecial.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeStartSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeStartSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
