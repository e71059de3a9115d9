/*
 * Exposes a single read-only Url string.
 */
namespace LANNEZO.Core
{
    public interface IVFUrl
    {
        string Url { get; }
    }
}
