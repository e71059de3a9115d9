/*
 * Names the prefab asset "DoubtThreeAppealTimeResultGood.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeResultGoodPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeResultGood.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
