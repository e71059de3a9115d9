/*
 * Computes the horizontal center of each text piece laid side by side on a line whose area spans
 * maxWidth and is centered at x = 0. Each nested subclass supplies only the x where the line's
 * left edge starts, and CalcPositionX walks the widths from there. The three shared static
 * instances are the entry points. An empty width list gives an empty result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public abstract class VFTextAlignment : IVFTextAlignment
    {
        class LeftType : VFTextAlignment
        {
            protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
            {
                return -maxWidth / 2f;
            }
        }

        class CenterType : VFTextAlignment
        {
            protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
            {
                var lineWidth = CalcTextLineWidth(textWidth);

                return -lineWidth / 2f;
            }
        }

        class RightType : VFTextAlignment
        {
            protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
            {
                var lineWidth = CalcTextLineWidth(textWidth);

                // The line ends exactly at the right edge, maxWidth / 2, so it starts one line
                // width left of that.
                return maxWidth / 2f - lineWidth;
            }
        }

        public static readonly IVFTextAlignment Left = new LeftType();
        public static readonly IVFTextAlignment Center = new CenterType();
        public static readonly IVFTextAlignment Right = new RightType();

        public IList<float?> CalcPositionX(float maxWidth, IList<float> textWidth)
        {
            var result = new List<float?>();
            var posX = CalcStartX(maxWidth, textWidth);

            var prevWidth = 0f;

            foreach (var width in textWidth)
            {
                // Each step moves from the previous piece's center to this one's: half the
                // previous width plus half this width. For Center with widths [10, 20], the start
                // is -15, so the centers are -10, then 5.
                posX += (width + prevWidth) / 2;
                result.Add(posX);

                prevWidth = width;
            }

            return result;
        }

        protected abstract float? CalcStartX(float maxWidth, IList<float> textWidth);

        static float CalcTextLineWidth(IList<float> textWidth)
        {
            var result = 0f;

            foreach (var width in textWidth)
            {
                result += width;
            }

            return result;
        }
    }
}
