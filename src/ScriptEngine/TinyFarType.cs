/*
 * Two placements: BACK as zero and FRONT as one.
 */
namespace ScriptEngine
{
    public enum TinyFarType
    {
        BACK = 0,
        FRONT = 1
    }
}
