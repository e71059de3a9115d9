/*
 * A resource that yields a Unity AnimationClip.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceAnimation : IVFResource
    {
        UnityEngine.AnimationClip GetAnimation();
    }
}
