namespace LANNEZO.Core
{
    /// <summary>
    /// A Dao that a scene lists; the scene manager executes it and moves on when it reports true.
    /// </summary>
    public interface IVFDao : IVFAsyncTask
    {
    }
}
