/*
 * Concrete background music resource with a required name and directories, with the local
 * directory defaulting to BGM under Audio.
 */
namespace LANNEZO.Core {
    public class VFBGM : AbstractVFResourceBGM {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        public VFBGM(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
            // A null localDir falls back to the BGM directory.
            _LocalDir = localDir ?? VFResourceDirectory.BGM;
            // Optional; without it the inherited Url stays null.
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
