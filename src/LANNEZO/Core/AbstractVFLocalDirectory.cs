/*
 * Base for local directories that adds two things: a download flag inherited through the parent
 * chain, and free disk space at the directory's Path.
 */
namespace LANNEZO.Core {
    public abstract class AbstractVFLocalDirectory : AbstractVFDirectory<IVFLocalDirectory>, IVFLocalDirectory {
        protected AbstractVFLocalDirectory() {
        }

        public virtual bool IsDownload {
            get {
                // Asks each parent in turn up the chain; a directory with no parent reports false.
                if (Parent != null) {
                    return Parent.IsDownload;
                }
                return false;
            }
        }

        public long FreeSize {
            get {
                return VFDeviceInfo.GetFreeSpace(Path);
            }
        }
    }
}
