/*
 * A resource that also yields a Unity AssetBundle through GetAssetBundle.
 */
namespace LANNEZO.Core
{
    public interface IVFAssetBundle : IVFResource
    {
        UnityEngine.AssetBundle GetAssetBundle();
    }
}
