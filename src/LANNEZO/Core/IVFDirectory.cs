/*
 * Gives a directory's path and builds a further path from a file name.
 */
namespace LANNEZO.Core
{
    public interface IVFDirectory
    {
        string Path { get; }
        string GetPath(string fileName);
    }
}
