/*
 * Two switch kinds: DEFAULT as zero and END as one.
 */
namespace ScriptEngine
{
    public enum SwitchType
    {
        DEFAULT = 0,
        END = 1
    }
}
