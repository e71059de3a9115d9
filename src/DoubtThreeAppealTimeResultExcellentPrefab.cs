/*
 * Names the prefab asset "DoubtThreeAppealTimeResultExcellent.prefab", located in the prefab
 * resource directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeResultExcellentPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeResultExcellent.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
