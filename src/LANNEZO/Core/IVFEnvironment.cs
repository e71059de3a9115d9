/*
 * Exposes one read-only Suffix string for each environment implementation.
 */
namespace LANNEZO.Core
{
    public interface IVFEnvironment
    {
        string Suffix { get; }
    }
}
