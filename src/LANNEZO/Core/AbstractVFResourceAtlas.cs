/*
 * Atlas resources stored under the Atlas resource directory. The UIAtlas is loaded through
 * VFAtlasManager, and sprites are plain name references into this atlas.
 */
using UnityEngine;

namespace LANNEZO.Core {
    public abstract class AbstractVFResourceAtlas : AbstractVFResource, IVFResourceAtlas {
        protected AbstractVFResourceAtlas() {
        }
        #region IVFAtlas implementation

        public UIAtlas GetUIAtlas() {
            return VFAtlasManager.GetUIAtlas(this);
        }

        public IVFSprite GetSprite(string spriteName) {
            // Creates a new VFSprite on each call and does no lookup, so a sprite name that does
            // not exist is not detected here.
            return new VFSprite(this, spriteName);
        }

        #endregion
        #region AbstractVFResource implementation

        protected override IVFLocalDirectory LocalDir {
            get {
                return VFResourceDirectory.Atlas;
            }
        }

        #endregion
    }
}
