/*
 * Particle kinds numbered 1 to 6, with NONE at zero.
 */
namespace ScriptEngine
{
    public enum ParticleType
    {
        NONE = 0,
        DROP = 1,
        SMOKE = 2,
        RAIN = 3,
        FIRE = 4,
        SPARK = 5,
        FOG = 6
    }
}
