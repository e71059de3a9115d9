/*
 * A resource that yields a UIFont.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceFont : IVFResource
    {
        UIFont GetUIFont();
    }
}
