using System.Collections.Generic;

namespace LANNEZO.Core
{
    public interface IVFTextAlignment
    {
        /// <summary>
        /// Returns one nullable X position for each text width, so null entries can occur.
        /// </summary>
        IList<float?> CalcPositionX(float maxWidth, IList<float> textWidth);
    }
}
