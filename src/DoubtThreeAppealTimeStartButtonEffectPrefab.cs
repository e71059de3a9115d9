/*
 * Names the prefab asset "DoubtThreeAppealTimeStartButtonEffect.prefab", located in the prefab
 * resource directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeStartButtonEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeStartButtonEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
