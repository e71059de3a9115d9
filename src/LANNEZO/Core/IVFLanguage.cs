namespace LANNEZO.Core
{
    /// <summary>
    /// A language; the instances are compared by reference.
    /// </summary>
    public interface IVFLanguage
    {
    }
}
