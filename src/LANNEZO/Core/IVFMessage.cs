/*
 * Wraps a single read-only message string.
 */
namespace LANNEZO.Core
{
    public interface IVFMessage
    {
        string Message { get; }
    }
}
