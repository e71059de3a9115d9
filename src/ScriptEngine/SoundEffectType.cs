/*
 * Sound fades numbered 1 to 3, with NONE at zero.
 */
namespace ScriptEngine
{
    public enum SoundEffectType
    {
        NONE = 0,
        FADE_IN = 1,
        FADE_OUT = 2,
        FADE_CROSS = 3
    }
}
