/*
 * Names the prefab asset "DoubtTwoAppealTimeResultGood.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeResultGoodPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeResultGood.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
