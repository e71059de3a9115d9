/*
 * Contract for extracting an archive, given a resource or a file path, with optional (done, total)
 * progress reporting.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFUnzipType
    {
        bool Unzip(IVFResource resource, Action<int, int> progress = null);

        bool Unzip(string path, Action<int, int> progress = null);
    }
}
