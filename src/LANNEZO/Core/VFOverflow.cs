/*
 * Lays out a run of character labels inside a draw area and produces a VFPosition for each label.
 * GetLineCharWidthList splits the labels into lines of widths, and CalcPositionY centres those
 * lines vertically. The supplied alignment turns each line's widths into x positions, and
 * CreatePositionList pairs them into VFPosition objects. ClampContent also stops adding lines once
 * their height would exceed the draw area, while ResizeHeight limits lines only by maxLine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public abstract class VFOverflow : IVFOverflow
    {
        public static readonly VFOverflow ClampContent = new ClampContentType();
        public static readonly VFOverflow ResizeHeight = new ResizeHeightType();

        protected VFOverflow()
        {
        }

        public abstract IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea,
            IVFTextAlignment textAlignment, int maxLine);

        protected IList<VFPosition> PositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea,
            IVFTextAlignment textAlignment, int maxLine, bool isResizeHeight)
        {
            List<VFPosition> takePositionList = new List<VFPosition>();
            // Every line is spaced by the first label's height, so textLabel must contain at least
            // one label.
            float charHeight = textLabel[0].LabelSize.y;
            IList<float?> charsPositionX = new List<float?>();

            IList<IList<float>> lineCharWidthList =
                GetLineCharWidthList(textLabel, drawArea, maxLine, isResizeHeight);
            IList<float> charPositionYByEachLines = CalcPositionY(lineCharWidthList.Count, charHeight);
            var lineNum = 0;
            foreach (IList<float> lineCharWidth in lineCharWidthList)
            {
                charsPositionX = textAlignment.CalcPositionX(drawArea.x, lineCharWidth);
                takePositionList.AddRange(CreatePositionList(charsPositionX, charPositionYByEachLines[lineNum],
                    lineNum));
                lineNum++;
            }

            // Pads with nulls until the list is at least as long as textLabel, which covers labels
            // dropped when lines ran out.
            while (takePositionList.Count < textLabel.Count)
            {
                takePositionList.Add(null);
            }

            return takePositionList;
        }

        private IList<VFPosition> CreatePositionList(IList<float?> charsPositionX, float positionY, int lineCount)
        {
            IList<VFPosition> ret = new List<VFPosition>();

            foreach (float? charPositionX in charsPositionX)
            {
                if (charPositionX.HasValue)
                {
                    ret.Add(new VFPosition(charPositionX.Value, positionY));
                }
                else
                {
                    ret.Add(null);
                }
            }

            return ret;
        }

        // Calculate position charasters by each lines.
        private IList<float> CalcPositionY(int lineCount, float charHeight)
        {
            IList<float> charPositionYByEachLines = new List<float>();
            // Lines are centred on y = 0, with y increasing upward. For 3 lines of height 20 the
            // top is 20, so the rows sit at 20, 0 and -20.
            var topPositionY = (lineCount - 1) * charHeight / 2f;
            for (var lineNum = 0; lineNum < lineCount; lineNum++)
            {
                var lineChars = topPositionY - lineNum * charHeight;
                charPositionYByEachLines.Add(lineChars);
            }

            return charPositionYByEachLines;
        }

        // Calculate and return the width of the line each.
        private IList<IList<float>> GetLineCharWidthList(IList<VFTextLabelDto> textLabel, Vector2 drawArea,
            int maxLine, bool isResizeHeight)
        {
            IList<IList<float>> ans = new List<IList<float>>();
            IList<float> lineWidth = new List<float>();
            var nowCursolPosX = 0f;
            var taken = 1;
            var currentWidth = 0f;

            // In ClampContent mode, a single line taller than the area gives one empty line, so no
            // label gets a position.
            if (!isResizeHeight)
            {
                if (textLabel[0].LabelSize.y > drawArea.y)
                {
                    ans.Add(lineWidth);
                    return ans;
                }
            }

            foreach (VFTextLabelDto label in textLabel)
            {
                float nextCursolPosX = nowCursolPosX + label.LabelSize.x;
                // A line breaks when the next label would pass the right edge or the label is a
                // newline. taken counts lines, including the one about to start. With a width of
                // 100 and three labels of width 40, the third would reach 120, so it opens a
                // second line and the widths become [40, 40] and [40].
                if (nextCursolPosX > drawArea.x || label.LabelChar == '\n')
                {
                    taken++;

                    // A maxLine of 0 means there is no line limit.
                    if (taken > maxLine && maxLine != 0)
                    {
                        // Already over max line.
                        break;
                    }

                    if (!isResizeHeight)
                    {
                        // Uses the current label's height with the new line count. With height 20,
                        // an area 50 tall allows 2 lines, because a third would need 60.
                        if (taken * label.LabelSize.y > drawArea.y)
                        {
                            // Already over drawArea height.
                            break;
                        }
                    }


                    ans.Add(lineWidth);
                    // A newline label starts the new line with width 0, and a wrapped ordinary
                    // label starts it with its own width. Either way, each placed label adds
                    // exactly one width entry.
                    if (label.LabelChar == '\n')
                    {
                        nextCursolPosX = 0;
                        currentWidth = 0;
                    }
                    else
                    {
                        nextCursolPosX = label.LabelSize.x;
                        currentWidth = label.LabelSize.x;
                    }

                    nowCursolPosX = nextCursolPosX;
                    lineWidth = new List<float>();
                    lineWidth.Add(currentWidth);
                }
                else
                {
                    nowCursolPosX += label.LabelSize.x;
                    lineWidth.Add(label.LabelSize.x);
                }
            }

            // The loop never adds the line in progress, so it is appended here, both after the
            // last label and after an early break.
            ans.Add(lineWidth);
            return ans;
        }

        private class ClampContentType : VFOverflow
        {
            public override IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea,
                IVFTextAlignment textAlignment, int maxLine)
            {
                return PositionList(textLabel, drawArea, textAlignment, maxLine, false);
            }
        }

        private class ResizeHeightType : VFOverflow
        {
            public override IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea,
                IVFTextAlignment textAlignment, int maxLine)
            {
                return PositionList(textLabel, drawArea, textAlignment, maxLine, true);
            }
        }
    }
}
