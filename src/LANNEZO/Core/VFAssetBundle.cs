/*
 * Concrete asset bundle resource whose files default to the app's persistent download directory.
 */
namespace LANNEZO.Core {
    public class VFAssetBundle : AbstractVFAssetBundle {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        public VFAssetBundle(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
            // Overrides the base's Temporary default. The first read of Persistent asks Android
            // for the app's files directory.
            _LocalDir = localDir ?? VFDownloadDirectory.Persistent;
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
