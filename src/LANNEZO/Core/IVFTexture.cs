/*
 * A resource that yields a Unity Texture2D.
 */
namespace LANNEZO.Core
{
    public interface IVFTexture : IVFResource
    {
        UnityEngine.Texture2D GetTexture();
    }
}
