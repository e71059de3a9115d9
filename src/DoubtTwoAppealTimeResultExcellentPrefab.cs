/*
 * Names the prefab asset "DoubtTwoAppealTimeResultExcellent.prefab", located in the prefab
 * resource directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeResultExcellentPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeResultExcellent.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
