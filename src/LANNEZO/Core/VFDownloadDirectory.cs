/*
 * Local directories for downloaded files, which always report IsDownload as true. There are two
 * roots: the Unity temporary cache path, built when the type initializes, and the Android files
 * directory, resolved on first use. Other directories are children created with a parent and a
 * name.
 */
using UnityEngine;

namespace LANNEZO.Core {
    public class VFDownloadDirectory : AbstractVFLocalDirectory {
        public VFDownloadDirectory(VFDownloadDirectory parent, string name) {
            if (parent == null) {
                throw new VFArgumentNullException("parent");
            }
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Parent = parent;
            _Name = name;
        }

        private static VFDownloadDirectory _Persistent;

        /// <summary>
        /// Root constructor: the name is an absolute path and there is no parent.
        /// </summary>
        private VFDownloadDirectory(string name) {
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
        }

        public static readonly VFDownloadDirectory
            Temporary = new VFDownloadDirectory(Application.temporaryCachePath);

        public static VFDownloadDirectory Persistent {
            get {
                if (_Persistent == null) {
                    // Asks the current Android activity for getFilesDir through the JNI bridge, so
                    // this getter needs an Android runtime. The using blocks dispose the Java
                    // proxies, and the resulting path is cached for later reads.
                    using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (var activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
                    using (var file = activity.Call<AndroidJavaObject>("getFilesDir"))
                    {
                        var filePath = file.Call<string>("getAbsolutePath");
                        _Persistent = new VFDownloadDirectory(filePath);
                    }
                }
                return _Persistent;
            }
        }

        private IVFLocalDirectory _Parent;
        protected override IVFLocalDirectory Parent {
            get {
                return _Parent;
            }
        }

        private string _Name;
        protected override string Name {
            get {
                return _Name;
            }
        }

        /// <summary>
        /// Sealed as true, so the parent walk in the base class is never used for this type.
        /// </summary>
        public sealed override bool IsDownload {
            get {
                return true;
            }
        }
    }
}
