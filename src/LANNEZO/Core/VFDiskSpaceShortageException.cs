/*
 * Exception for insufficient storage; constructing it writes an error log entry through VFDebug.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// ディスク容量不足の例外
    /// </summary>
    public class VFDiskSpaceShortageException : AbstractVFException
    {
        public VFDiskSpaceShortageException()
        {
            VFDebug.LogError("DiskSpace is shortage.");
        }
    }
}
