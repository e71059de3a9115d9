namespace LANNEZO.Core
{
    /// <summary>
    /// A sound effect; it only plays.
    /// </summary>
    public interface IVFResourceSE : IVFResourceAudio
    {
    }
}
