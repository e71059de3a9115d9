/*
 * Atlas for LWF sprites, stored under a UVF.Lwf folder in the atlas resource directory, and the
 * source of the shared Dummy sprite used as an LWF's render-order anchor.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
  public class LwfAtlas : AbstractVFResourceAtlas
  {
    private const string _Name = "VFLwfAtlas";

    /// <summary>
    /// Static initializers run in textual order, so this must stay above Dummy; otherwise the
    /// Sprite constructor would receive a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new LwfAtlas();

    /// <summary>
    /// The placeholder sprite that VFLwfBuilder attaches to each LWF object.
    /// </summary>
    public static readonly IVFSprite Dummy = new Sprite("dummy");

    private static readonly IVFLocalDirectory _LocalDir = new VFResourceDirectory(VFResourceDirectory.Atlas, "UVF.Lwf");

    protected override IVFLocalDirectory LocalDir
    {
      get { return _LocalDir; }
    }

    protected override string Name
    {
      get { return _Name; }
    }

    private class Sprite : VFSprite
    {
      public Sprite(string name) : base(ResourceAtlas, name)
      {

      }
    }
  }
}
