/*
 * Extends IVFResource with a single read-only IsStreaminAssets flag.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
    public interface IVFResourceMovie : IVFResource
    {
        bool IsStreaminAssets { get; }
    }
}
