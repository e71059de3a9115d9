/*
 * An audio resource that adds a Play operation.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceAudio : IVFResource
    {
        void Play();
    }
}
