/*
 * Declares the contract that turns a list of text widths into one horizontal center position per
 * piece.
 */
namespace LANNEZO.Core
{
    public interface IVFTextAlignment
    {
        System.Collections.Generic.IList<float?> CalcPositionX(
            float maxWidth,
            System.Collections.Generic.IList<float> textWidth
        );
    }
}
