/*
 * Names the prefab asset "DoubtThreeAppealTimeStartSpecial.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeStartSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeStartSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
