namespace LANNEZO.Core
{
    /// <summary>
    /// This is the exception is thrown while the interface is not correctly supported by UVF.
    /// </summary>
    public class VFUnsupportedException : AbstractVFException
    {
        public VFUnsupportedException(string target)
        {
            // Logs on construction; a null target leaves just the prefix in the message.
            VFDebug.LogError("未対応 : " + target);
        }
    }
}
