/*
 * Describes a movie by name with an optional local and server directory. Three constructors cover
 * local plus server, local only and server only. The base classes read these directories;
 * IsStreaminAssets depends only on the local one.
 */
using LANNEZO.Core;

namespace LANNEZO.Movie
{
  /// <summary>
  /// ムービーリソース作成クラス
  /// </summary>
  public class VFResourceMovie : AbstractVFResourceMovie
  {
    private IVFServerDirectory _ServerDir;

    private IVFLocalDirectory _LocalDir;

    private string _Name;

    /// <summary>
    /// Only the name is checked here; either directory may be null.
    /// </summary>
    public VFResourceMovie(string movieName, IVFLocalDirectory localDir, IVFServerDirectory serverDir)
    {
      if (movieName == null)
      {
        throw new VFArgumentNullException("movieName");
      }
      _Name = movieName;
      _LocalDir = localDir;
      _ServerDir = serverDir;
    }

    /// <summary>
    /// Local-only movie: the server directory stays null.
    /// </summary>
    public VFResourceMovie(string movieName, IVFLocalDirectory localDir)
    {
      if (movieName == null)
      {
        throw new VFArgumentNullException("movieName");
      }
      if (localDir == null)
      {
        throw new VFArgumentNullException("localDir");
      }
      _Name = movieName;
      _LocalDir = localDir;
    }

    /// <summary>
    /// Server-only movie: LocalDir stays null, so IsStreaminAssets is false.
    /// </summary>
    public VFResourceMovie(string movieName, IVFServerDirectory serverDir)
    {
      if (movieName == null)
      {
        throw new VFArgumentNullException("movieName");
      }
      if (serverDir == null)
      {
        throw new VFArgumentNullException("serverDir");
      }
      _Name = movieName;
      _ServerDir = serverDir;
    }

    protected override IVFServerDirectory ServerDir
    {
      get { return _ServerDir; }
    }

    protected override IVFLocalDirectory LocalDir
    {
      get { return _LocalDir; }
    }

    protected override string Name
    {
      get { return _Name; }
    }
  }
}
