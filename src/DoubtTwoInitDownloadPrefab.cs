/*
 * Names the prefab asset "DoubtTwoInitDownload.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoInitDownloadPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoInitDownload.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
