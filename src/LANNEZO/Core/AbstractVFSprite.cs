/*
 * Base for sprites, each identified by the atlas it belongs to and a sprite name.
 */
namespace LANNEZO.Core {
    public abstract class  AbstractVFSprite : IVFSprite {
        protected AbstractVFSprite() {
        }

        public abstract IVFResourceAtlas Atlas {
            get;
        }

        public abstract string SpriteName {
            get;
        }
    }
}
