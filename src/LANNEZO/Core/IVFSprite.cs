/*
 * Names a sprite together with the atlas resource that owns it.
 */
namespace LANNEZO.Core
{
    public interface IVFSprite
    {
        IVFResourceAtlas Atlas { get; }
        string SpriteName { get; }
    }
}
