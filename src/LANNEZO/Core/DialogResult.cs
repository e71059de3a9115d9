/*
 * Two dialog outcomes: OK as the zero default and NG as one.
 */
namespace LANNEZO.Core
{
    public enum DialogResult
    {
        OK = 0,
        NG = 1
    }
}
