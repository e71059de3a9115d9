/*
 * Device effects: NONE at zero or VIBRATION at one.
 */
namespace ScriptEngine
{
    public enum DeviceEffectType
    {
        NONE = 0,
        VIBRATION = 1
    }
}
