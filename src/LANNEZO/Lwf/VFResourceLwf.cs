/*
 * Names an LWF resource and where it lives. It defaults to an Lwf directory under Root, and
 * textures are looked up in that same directory with a .png extension.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
  /// <summary>
  /// LWF管理クラス
  /// </summary>
  public class VFResourceLwf : AbstractVFResource, IVFResourceLwf
  {
    public static readonly VFResourceDirectory Lwf = new VFResourceDirectory(VFResourceDirectory.Root, "Lwf");

    private const string _TextureExtention = ".png";

    private string _Name;

    private IVFLocalDirectory _LocalDir;

    /// <summary>
    /// A null name throws; a null localDir falls back to the shared Lwf directory.
    /// </summary>
    public VFResourceLwf(string name, IVFLocalDirectory localDir = null)
    {
      if (name == null)
      {
        throw new VFArgumentNullException("name");
      }
      _Name = name;
      _LocalDir = localDir ?? Lwf;
    }

    protected override string Name
    {
      get { return _Name; }
    }

    protected override IVFLocalDirectory LocalDir
    {
      get { return _LocalDir; }
    }

    /// <summary>
    /// Returns the resource's own directory, so textures must sit beside the LWF data.
    /// </summary>
    public IVFLocalDirectory TextureDir
    {
      get { return _LocalDir; }
    }

    public string TextureExtention
    {
      get { return _TextureExtention; }
    }
  }
}
