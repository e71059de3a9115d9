/*
 * Pairs a file extension with an extraction routine, and runs the routine only when a path's
 * extension matches. Unzip returns false without extracting when no routine is set or the
 * extension differs. It returns true once the routine returns.
 */
using System;

namespace LANNEZO.Core
{
    public class VFUnzipType : IVFUnzipType
    {
        /// <summary>
        /// None has no routine, so its Unzip always returns false.
        /// </summary>
        public static readonly IVFUnzipType None = new VFUnzipType(null, null);

        public static readonly IVFUnzipType Zip = new VFUnzipType("zip", (path, progress) => ZipFile.UnZip(path, progress));

        Action<string, Action<int, int>> _Unzip;

        string _Extention;

        protected VFUnzipType(string extention, Action<string, Action<int, int>> unzip)
        {
            _Extention = extention;
            _Unzip = unzip;
        }

        public bool Unzip(IVFResource resource, Action<int, int> progress = null)
        {
            return Unzip(resource.PathWithExtention, progress);
        }

        public bool Unzip(string path, Action<int, int> progress = null)
        {
            if (_Unzip == null)
            {
                return false;
            }

            if (!IsZip(path))
            {
                return false;
            }

            _Unzip(path, progress);

            return true;
        }

        bool IsZip(string path)
        {
            // The comparison is exact and case-sensitive, so "ZIP" does not match "zip".
            return VFStringUtil.GetExtention(path) == _Extention;
        }
    }
}
