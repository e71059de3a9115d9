/*
 * Text effects BIG and VIBRATION, with NONE at zero.
 */
namespace ScriptEngine
{
    public enum TextEffectType
    {
        NONE = 0,
        BIG = 1,
        VIBRATION = 2
    }
}
