/*
 * Names the prefab asset "DoubtThreeAppealTimeSelectSpecial.prefab", located in the prefab
 * resource directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtThreeAppealTimeSelectSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtThreeAppealTimeSelectSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
