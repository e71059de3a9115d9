/*
 * Sound channels BGM, SE and VOICE, numbered 0 to 2.
 */
namespace ScriptEngine
{
    public enum SoundSourceType
    {
        BGM = 0,
        SE = 1,
        VOICE = 2
    }
}
