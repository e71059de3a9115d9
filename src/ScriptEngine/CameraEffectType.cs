/*
 * Camera effects numbered 0 to 14, with NONE at zero. Several come as in and out pairs, such as
 * FADE_IN at 4 and FADE_OUT at 5.
 */
namespace ScriptEngine
{
    public enum CameraEffectType
    {
        NONE = 0,
        FLASH = 1,
        SHUTTER_IN = 2,
        SHUTTER_OUT = 3,
        FADE_IN = 4,
        FADE_OUT = 5,
        WHITE_IN = 6,
        WHITE_OUT = 7,
        WINK_IN = 8,
        WINK_IN_SLOWLY = 9,
        WINK_OUT = 10,
        TWIRL = 11,
        NOISE = 12,
        SEPIA = 13,
        GRAY = 14
    }
}
