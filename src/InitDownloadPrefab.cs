/*
 * Names the prefab asset "InitDownload.prefab" in the prefab resource directory for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class InitDownloadPrefab : AbstractVFResource
{
    private const string PrefabName = "InitDownload.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
