/*
 * Gives a particle size plus three volume levels and three speed levels, all as read-only floats.
 */
namespace ScriptEngine
{
    public interface IParticleEffect
    {
        float Size { get; }
        float VolumeLittle { get; }
        float VolumeNormal { get; }
        float VolumeMuch { get; }
        float SpeedSlow { get; }
        float SpeedNormal { get; }
        float SpeedFast { get; }
    }
}
