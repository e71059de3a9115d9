/*
 * DEFAULT, HORIZONTAL and VERTICAL, valued 0, 1 and 2.
 */
namespace ScriptEngine
{
    public enum DirectionType
    {
        DEFAULT = 0,
        HORIZONTAL = 1,
        VERTICAL = 2
    }
}
