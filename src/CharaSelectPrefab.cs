/*
 * Names the prefab asset "DoubtCharaSelect.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class CharaSelectPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtCharaSelect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
