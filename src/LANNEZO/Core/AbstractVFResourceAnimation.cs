/*
 * Binds animation resources to the shared Animation resource directory and loads them as Unity
 * AnimationClips through VFResourceManager.
 */
using UnityEngine;

namespace LANNEZO.Core {
    /// <summary>
    /// Animationクラス。
    /// </summary>
    public abstract class  AbstractVFResourceAnimation : AbstractVFResource, IVFResourceAnimation {
        protected AbstractVFResourceAnimation() {
        }

        #region AbstractVFResource implementation

        /// <summary>
        /// This default applies to subclasses that do not override it. VFAnimation overrides it
        /// with a per-instance directory that falls back to this same value.
        /// </summary>
        protected override IVFLocalDirectory LocalDir {
            get {
                return VFResourceDirectory.Animation;
            }
        }

        #endregion

        public AnimationClip GetAnimation() {
            var animation = VFResourceManager.GetResource<AnimationClip>(this);
            return animation;
        }
    }
}
