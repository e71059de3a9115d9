/*
 * Sprite reference that pairs an atlas with a sprite name; both are required.
 */
namespace LANNEZO.Core {
    public class VFSprite : AbstractVFSprite {
        private IVFResourceAtlas _Atlas;
        private string _SpriteName;

        public VFSprite(IVFResourceAtlas atlas, string spriteName) {
            if (atlas == null) {
                throw new VFArgumentNullException("atlas");
            }
            if (spriteName == null) {
                throw new VFArgumentNullException("spriteName");
            }
            _Atlas = atlas;
            _SpriteName = spriteName;
        }

        public override IVFResourceAtlas Atlas {
            get {
                return _Atlas;
            }
        }

        public override string SpriteName {
            get {
                // The name goes through VFStringUtil.CutExtention on every read, while the stored
                // value is kept as given.
                return VFStringUtil.CutExtention(_SpriteName);
            }
        }
    }
}
