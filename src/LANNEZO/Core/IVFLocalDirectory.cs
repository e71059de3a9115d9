/*
 * Adds a download flag and a free size, held as a long, to a directory.
 */
namespace LANNEZO.Core
{
    public interface IVFLocalDirectory : IVFDirectory
    {
        bool IsDownload { get; }
        long FreeSize { get; }
    }
}
