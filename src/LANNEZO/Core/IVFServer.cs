namespace LANNEZO.Core
{
    /// <summary>
    /// The root directory of a server.
    /// </summary>
    public interface IVFServer : IVFServerDirectory
    {
    }
}
