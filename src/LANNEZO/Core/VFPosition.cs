/*
 * Holds a 3D position that is either set directly or derived from an anchor type and a sprite's
 * size. X, Y and Z are kept as nullable backing values that read as 0 when unset, which lets the
 * sprite path tell whether coordinates were given by hand. Anchored positions are computed from
 * the edges in VFSettingManager.Config.Scale, offset inward by half the sprite's width or height.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFPosition
    {
        public VFPosition() { }

        public VFPosition(float x, float y, float z = 0)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// PointType must be assigned before SpriteData, because the SpriteData setter computes the
        /// position at once and CalcPosition does nothing while PointType is null. A null sprite
        /// leaves X and Y unset.
        /// </summary>
        public VFPosition(VFPositionType pointType, UISpriteData uiSpriteData = null, float z = 0)
        {
            this.PointType = pointType;
            this.SpriteData = uiSpriteData;
            this.Z = z;
        }

        public Vector3 Position
        {
            get { return new Vector3(X, Y, Z); }
        }

        public float X
        {
            get
            {
                float? temp = this._X;
                return temp.HasValue ? temp.Value : 0f;
            }
            set { this._X = value; }
        }

        private float? _X { get; set; }

        public float Y
        {
            get
            {
                float? temp = this._Y;
                return temp.HasValue ? temp.Value : 0f;
            }
            set { this._Y = value; }
        }

        private float? _Y { get; set; }

        public float Z
        {
            get
            {
                float? temp = this._Z;
                return temp.HasValue ? temp.Value : 0f;
            }
            set { this._Z = value; }
        }

        private float? _Z { get; set; }

        /// <summary>
        /// Write-only. Assigning it triggers the anchor calculation, and the sprite object itself
        /// is not stored.
        /// </summary>
        private UISpriteData SpriteData
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (_X != null && _Y != null)
                {
                    // Manual point specification is preferred over automatic placement.
                    return;
                }

                CalcPosition(value.height, value.width);
            }
        }

        private float? Width { get; set; }

        private float? Height { get; set; }

        private VFPositionType? PointType { get; set; }

        /// <summary>
        /// Can be called again to recompute for a new size. When PointType is null, the size is
        /// stored but X and Y keep their current values.
        /// </summary>
        public void CalcPosition(float height, float width)
        {
            this.Height = height;
            this.Width = width;

            CalcPosition();
        }

        private void CalcPosition()
        {
            if (this.PointType == null)
            {
                return;
            }

            CalcPositionX();
            CalcPositionY();
        }

        private void CalcPositionX()
        {
            switch (PointType)
            {
                case VFPositionType.TopLeft:
                case VFPositionType.Left:
                case VFPositionType.BottomLeft:
                    // With Scale.Left at -320 and a width of 100, X becomes -270, half the width
                    // in from the left edge.
                    X = VFSettingManager.Config.Scale.Left + Width.Value / 2;
                    break;
                case VFPositionType.TopRight:
                case VFPositionType.Right:
                case VFPositionType.BottomRight:
                    X = VFSettingManager.Config.Scale.Right - Width.Value / 2;
                    break;
                case VFPositionType.Top:
                case VFPositionType.Center:
                case VFPositionType.Bottom:
                    X = 0;
                    break;
            }
        }

        private void CalcPositionY()
        {
            switch (PointType)
            {
                case VFPositionType.TopLeft:
                case VFPositionType.Top:
                case VFPositionType.TopRight:
                    // With Scale.Top at 480 and a height of 60, Y becomes 450, half the height
                    // below the top edge.
                    Y = VFSettingManager.Config.Scale.Top - Height.Value / 2;
                    break;
                case VFPositionType.BottomLeft:
                case VFPositionType.Bottom:
                case VFPositionType.BottomRight:
                    Y = VFSettingManager.Config.Scale.Bottom + Height.Value / 2;
                    break;
                case VFPositionType.Left:
                case VFPositionType.Center:
                case VFPositionType.Right:
                    Y = 0;
                    break;
            }
        }
    }
}
