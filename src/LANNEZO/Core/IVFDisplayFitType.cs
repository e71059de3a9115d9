/*
 * Exposes an int ManualHeight, the float edges Top, Bottom, Left and Right, and the drawn width
 * and height.
 */
namespace LANNEZO.Core
{
    public interface IVFDisplayFitType
    {
        int ManualHeight { get; }
        float Top { get; }
        float Bottom { get; }
        float Left { get; }
        float Right { get; }
        float DrawHeight { get; }
        float DrawWidth { get; }
    }
}
