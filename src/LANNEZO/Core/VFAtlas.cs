/*
 * Concrete atlas resource that stores a required name and its directories, with the local
 * directory defaulting to the Atlas resource directory.
 */
namespace LANNEZO.Core {
    public class VFAtlas : AbstractVFResourceAtlas {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        public VFAtlas(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
            // A null localDir falls back to Atlas, the same directory that AbstractVFResourceAtlas
            // fixes.
            _LocalDir = localDir ?? VFResourceDirectory.Atlas;
            // Without a server directory the inherited Url stays null.
            _ServerDir = serverDir;
        }

        protected override string Name {
            get {
                return _Name;
            }
        }

        protected override IVFLocalDirectory LocalDir {
            get {
                return _LocalDir;
            }
        }

        protected override IVFServerDirectory ServerDir {
            get {
                return _ServerDir;
            }
        }
    }
}
