/*
 * Represents a downloadable asset bundle as a resource that also acts as a directory. File names
 * are resolved through its LocalDir, free space is measured at its own Path, and loading the Unity
 * AssetBundle is handed to VFAssetBundleManager.
 */
using UnityEngine;

namespace LANNEZO.Core {
    public abstract class  AbstractVFAssetBundle : AbstractVFResource, IVFDirectory, IVFAssetBundle {
        protected AbstractVFAssetBundle() {
        }

        /// <summary>
        /// Resolves fileName in LocalDir, the directory that holds the bundle, not under the
        /// bundle's own Path.
        /// </summary>
        public string GetPath(string fileName) {
            return LocalDir.GetPath(fileName);
        }

        #region IVFLocalDirectory implementation

        public long FreeSize {
            get {
                return VFDeviceInfo.GetFreeSpace(Path);
            }
        }

        #endregion
        #region AbstractVFResource implementation

        protected override IVFLocalDirectory LocalDir {
            get {
                return VFDownloadDirectory.Temporary;
            }
        }

        #endregion

        public AssetBundle GetAssetBundle() {
            return VFAssetBundleManager.GetAssetBundle(this);
        }
    }
}
