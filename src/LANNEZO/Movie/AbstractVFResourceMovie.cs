/*
 * Movie resource base whose IsStreaminAssets is true only when a local directory exists and its
 * path starts with StreamingAssets.
 */
using System;
using LANNEZO.Core;
using LANNEZO.Movie;

namespace LANNEZO.Movie
{
  public abstract class AbstractVFResourceMovie : AbstractVFResource, IVFResourceMovie
  {
    protected AbstractVFResourceMovie()
    {
    }

    public bool IsStreaminAssets
    {
      get { return LocalDir != null && LocalDir.Path.StartsWith(VFResourceDirectory.StreamingAssets.Path); }
    }
  }
}
