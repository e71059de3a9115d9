/*
 * Names the prefab asset "AppealTimeSelectSpecial.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeSelectSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeSelectSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
