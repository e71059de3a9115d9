/*
 * A VFResource carrying a version that DownloadHelper compares with the stored file version.
 */
using LANNEZO.Core;
using VF.Session;

public class DownloadResource : VFResource
{
	public DownloadResource(string fileName, IVFLocalDirectory directry, IVFServerDirectory src, int version = 0) : base(fileName, directry, src)
	{
		Version = version;
	}

	public int Version
	{
		private set;
		get;
	}
}
