/*
 * Turns a list of text labels, a draw area, an alignment and a maximum line count into a list of
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFOverflow
    {
        IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine);
    }
}
