/*
 * Gives every resource its file operations from two abstract inputs, Name and LocalDir, plus an
 * optional ServerDir. The local path, the path with extension, the file URL and the server URL are
 * each computed on first read and then cached. Reading, existence checks, copying, deleting and
 * saving all work on the path that keeps the extension. Asset bundle membership and download
 * status are read from LocalDir.
 */
using System.IO;

namespace LANNEZO.Core {
    public abstract class AbstractVFResource : IVFResource {
        /// <summary>
        /// Cache for Path; it stays null, and is rebuilt on the next read, for as long as LocalDir
        /// is null.
        /// </summary>
        private string _Path;
        #region IVFResource

        public string FileName {
            get {
                return Name;
            }
        }

        protected abstract IVFLocalDirectory LocalDir {
            get;
        }

        protected abstract string Name {
            get;
        }

        private string _PathWithExtention;
        public string Path {
            get {
                if (_Path == null) {
                    if (LocalDir != null) {
                        // Name goes through VFStringUtil.CutExtention here, while
                        // PathWithExtention uses Name unchanged. Once set, the value is never
                        // recomputed.
                        _Path = LocalDir.GetPath(VFStringUtil.CutExtention(Name));
                    }
                }
                return _Path;
            }
        }

        public string PathWithExtention {
            get {
                if (_PathWithExtention == null) {
                    if (LocalDir != null) {
                        _PathWithExtention = LocalDir.GetPath(Name);
                    }
                }
                return _PathWithExtention;
            }
        }

        string _WWWPath;
        public string WWWPath {
            get {
                if (_WWWPath == null) {
                    if (LocalDir != null) {
                        _WWWPath = "file://" + PathWithExtention;
                    }
                }
                return _WWWPath;
            }
        }

        string _Url;
        public string Url {
            get {
                if (_Url == null) {
                    // Stays null unless a subclass overrides ServerDir, because the base getter
                    // returns null.
                    if (ServerDir != null) {
                        _Url = ServerDir.GetPath(Name);
                    }
                }
                return _Url;
            }
        }

        public bool IsAssetBundle {
            get {
                // True when the LocalDir object itself implements IVFAssetBundle, which lets a
                // bundle act as the directory of the resources inside it.
                return LocalDir is IVFAssetBundle;
            }
        }

        public IVFAssetBundle AssetBundle {
            get {
                if (IsAssetBundle) {
                    return (IVFAssetBundle)LocalDir;
                } else {
                    return null;
                }
            }
        }

        public byte[] Bytes {
            get {
                byte[] bytes = null;
                // Reads the whole file into one array sized from the stream length. Errors inside
                // the try, from allocating or reading, are rethrown as VFResourceNotFoundException
                // for this resource.
                using (var fs = new FileStream(PathWithExtention, FileMode.Open)) {
                    try {
                        bytes = new byte[fs.Length];
                        fs.Read(bytes, 0, (int)fs.Length);
                    } catch {
                        throw new VFResourceNotFoundException(this);
                    }
                }
                return bytes;
            }
        }

        public bool IsExist {
            get {
                return File.Exists(PathWithExtention);
            }
        }

        public void Copy(IVFResource target) {
            // A missing source is not an error; the call simply does nothing.
            if (!IsExist) {
                return;
            }
            // File.Copy without the overwrite flag throws if the destination exists, so an
            // existing target is deleted first.
            if (target.IsExist) {
                target.Delete();
            }
            File.Copy(PathWithExtention, target.PathWithExtention);
        }

        public void Delete() {
            File.Delete(PathWithExtention);
        }

        public bool CanSave(byte[] bytes) {
            // The comparison is strict, so a payload exactly equal to the free size counts as not
            // fitting.
            return bytes.Length < LocalDir.FreeSize;
        }

        public void Save(byte[] bytes) {
            // File.Create truncates an existing file, so a save replaces any earlier contents.
            using (var fs = File.Create(PathWithExtention)) {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        protected virtual IVFServerDirectory ServerDir {
            get {
                return null;
            }
        }

        public virtual bool IsDownload {
            get {
                // Delegates to LocalDir, so resources under VFDownloadDirectory report true and
                // those under VFResourceDirectory report false.
                return LocalDir.IsDownload;
            }
        }

        #endregion
    }
}
