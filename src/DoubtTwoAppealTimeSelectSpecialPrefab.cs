/*
 * Names the prefab asset "DoubtTwoAppealTimeSelectSpecial.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class DoubtTwoAppealTimeSelectSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAppealTimeSelectSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
