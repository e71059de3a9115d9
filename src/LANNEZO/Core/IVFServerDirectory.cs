namespace LANNEZO.Core
{
    /// <summary>
    /// A directory on a server; its Path is a URL.
    /// </summary>
    public interface IVFServerDirectory : IVFDirectory
    {
    }
}
