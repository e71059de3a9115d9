/*
 * An audio resource that, unlike plain audio, can also Stop.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceBGM : IVFResource, IVFResourceAudio
    {
        void Stop();
    }
}
