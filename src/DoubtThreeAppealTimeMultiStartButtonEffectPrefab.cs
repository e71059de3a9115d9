/*
 * Names the prefab asset "DoubtThreeAppealTimeMultiStartButtonEffect.prefab", located in the
 * prefab resource directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeMultiStartButtonEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeMultiStartButtonEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
