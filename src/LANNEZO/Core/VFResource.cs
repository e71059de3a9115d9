/*
 * General resource for any file type. The caller must give the local directory because there is no
 * type-specific default.
 */
namespace LANNEZO.Core {
    public class VFResource : AbstractVFResource {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        public VFResource(string name, IVFLocalDirectory localDir, IVFServerDirectory serverDir = null) {
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            // Rejected early because, with no directory, the base class leaves every path null.
            if (localDir == null) {
                throw new VFArgumentNullException("localDir");
            }
            _Name = name;
            _LocalDir = localDir;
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
