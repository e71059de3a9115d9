/*
 * Extends IVFResource with a texture directory and TextureExtention string.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public interface IVFResourceLwf : IVFResource
    {
        IVFLocalDirectory TextureDir { get; }
        string TextureExtention { get; }
    }
}
