/*
 * Common base for audio resources; each kind must define how it plays.
 */
namespace LANNEZO.Core {
    public abstract class  AbstractVFResourceAudio : AbstractVFResource, IVFResourceAudio {
        protected AbstractVFResourceAudio() {
        }

        public abstract void Play();
    }
}
