using System;

namespace LANNEZO.Core
{
    public interface IVFUnzipType
    {
        /// <summary>
        /// Both overloads take an optional two-int progress callback and return a bool.
        /// </summary>
        bool Unzip(IVFResource resource, Action<int, int> progress = null);
        bool Unzip(string path, Action<int, int> progress = null);
    }
}
