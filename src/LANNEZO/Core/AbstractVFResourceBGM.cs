/*
 * Background music resources that default to the BGM directory and play by passing themselves to
 * VFAudioManager.
 */
using UnityEngine;

namespace LANNEZO.Core {
    public abstract class  AbstractVFResourceBGM : AbstractVFResourceAudio, IVFResourceBGM {
        protected AbstractVFResourceBGM() {
        }

        #region IVFBGM implementation

        public override void Play() {
            VFAudioManager.Play(this);
        }

        public void Stop() {
            // Stop takes no argument, so it stops whatever VFAudioManager is playing, which may
            // not be this track.
            VFAudioManager.Stop();
        }
		
		#endregion
        #region AbstractVFResource implementation

        protected override IVFLocalDirectory LocalDir {
            get {
                return VFResourceDirectory.BGM;
            }
        }

        #endregion

    }
}
