/*
 * A resource that yields a UIAtlas, or one of its sprites looked up by name.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceAtlas : IVFResource
    {
        UIAtlas GetUIAtlas();
        IVFSprite GetSprite(string spriteName);
    }
}
