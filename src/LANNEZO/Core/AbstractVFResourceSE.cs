/*
 * Sound effect resources located in the SE directory, which sits under Audio. They play by passing
 * themselves to VFAudioManager.Play.
 */
namespace LANNEZO.Core {
    public abstract class AbstractVFResourceSE : AbstractVFResourceAudio, IVFResourceSE {
        protected AbstractVFResourceSE() {
        }

        #region IVFSE implementation

        public override void Play() {
            VFAudioManager.Play(this);
        }

        #endregion
        #region AbstractVFResource implementation

        protected override IVFLocalDirectory LocalDir {
            get {
                return VFResourceDirectory.SE;
            }
        }

        #endregion



    }
}
