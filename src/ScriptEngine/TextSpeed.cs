/*
 * Three manual speeds (0 to 2), then three auto speeds (3 to 5), followed by SKIP and AUTO_BACK.
 */
namespace ScriptEngine
{
    public enum TextSpeed
    {
        MANUAL_LOW = 0,
        MANUAL_NORMAL = 1,
        MANUAL_HIGH = 2,
        AUTO_LOW = 3,
        AUTO_NORMAL = 4,
        AUTO_HIGH = 5,
        SKIP = 6,
        AUTO_BACK = 7
    }
}
