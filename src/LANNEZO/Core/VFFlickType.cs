/*
 * Classifies a swipe into a VFFlickDirection from its start and end points, using one of four
 * shared strategies exposed as static fields. The public GetDirection reduces the two points to an
 * x and y displacement, ignoring z, and passes them to the subclass override. Each override either
 * calls the shared JudgeLeftRight and JudgeTopBottom helpers or tests angle sectors itself. A
 * displacement at or below the threshold gives Center, and positive y counts as Top.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public abstract class VFFlickType : IVFFlickType
    {
        /// <summary>
        /// The subclasses hold no fields, so these four instances can be shared by every caller.
        /// </summary>
        public static readonly IVFFlickType LeftRight = new LeftRightType();
        public static readonly IVFFlickType TopBottom = new TopBottomType();
        public static readonly IVFFlickType FourWay = new FourWayType();
        public static readonly IVFFlickType EightWay = new EightWayType();

        protected VFFlickType()
        {
        }

        public VFFlickDirection GetDirection(Vector3 startPosition, Vector3 endPosition, float threshold)
        {
            var directionX = endPosition.x - startPosition.x;
            var directionY = endPosition.y - startPosition.y;

            return GetDirection(directionX, directionY, threshold);
        }

        protected abstract VFFlickDirection GetDirection(float directionX, float directionY, float threshold);

        /// <summary>
        /// A distance equal to the threshold still counts as Center. With threshold 20, a dx of 20
        /// gives Center, while 20.5 gives Right.
        /// </summary>
        protected VFFlickDirection JudgeLeftRight(float directionX, float threshold)
        {
            var distance = Mathf.Abs(directionX);
            if (distance <= threshold)
            {
                return VFFlickDirection.Center;
            }

            if (0 < directionX)
            {
                return VFFlickDirection.Right;
            }

            return VFFlickDirection.Left;
        }

        protected VFFlickDirection JudgeTopBottom(float directionY, float threshold)
        {
            var distance = Mathf.Abs(directionY);
            if (distance <= threshold)
            {
                return VFFlickDirection.Center;
            }

            if (0 < directionY)
            {
                return VFFlickDirection.Top;
            }

            return VFFlickDirection.Bottom;
        }

        private class LeftRightType : VFFlickType
        {
            protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold)
            {
                return JudgeLeftRight(directionX, threshold);
            }
        }

        private class TopBottomType : VFFlickType
        {
            protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold)
            {
                return JudgeTopBottom(directionY, threshold);
            }
        }

        private class FourWayType : VFFlickType
        {
            /// <summary>
            /// Only the larger axis is tested against the threshold. With dx 30, dy -40 and
            /// threshold 20, |dy| is larger, so the result is Bottom. With threshold 50 the same
            /// swipe gives Center, even though its straight-line length is 50.
            /// </summary>
            protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold)
            {
                // If the horizontal swipe distance is longer than the vertical swipe distances, or equivalently.
                if (Mathf.Abs(directionX) >= Mathf.Abs(directionY))
                {
                    return JudgeLeftRight(directionX, threshold);
                }

                return JudgeTopBottom(directionY, threshold);
            }
        }

        private class EightWayType : VFFlickType
        {
            /// <summary>
            /// Unlike FourWay, the threshold here applies to the straight-line length of the swipe
            /// rather than to one axis.
            /// </summary>
            protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold)
            {
                // Calculation the distance
                var distance = Mathf.Sqrt(Mathf.Pow(directionX, 2) + Mathf.Pow(directionY, 2));

                // A result of not satisfy the threshold.
                if (distance <= threshold)
                {
                    return VFFlickDirection.Center;
                }

                // Calculate direction.
                var angle = Mathf.Atan2(directionY, directionX) * Mathf.Rad2Deg;

                // Atan2 returns values in (-180, 180], so adding 360 to negative angles maps every
                // angle into [0, 360) before the sector tests.
                if (angle < 0) angle += 360;

                // Judge standards
                if (angle <= 22.5 || 337.5 < angle)
                {
                    // Each direction owns a 45 degree sector centred on its axis, and each sector
                    // includes its upper boundary. dx 10, dy 10 gives exactly 45 and returns
                    // TopRight. dx -10, dy -1 gives about -174.3, which is shifted to 185.7 and
                    // returns Left.
                    return VFFlickDirection.Right;
                }

                if (22.5 < angle && angle <= 67.5)
                {
                    return VFFlickDirection.TopRight;
                }

                if (67.5 < angle && angle <= 112.5)
                {
                    return VFFlickDirection.Top;
                }

                if (112.5 < angle && angle <= 157.5)
                {
                    return VFFlickDirection.TopLeft;
                }

                if (157.5 < angle && angle <= 202.5)
                {
                    return VFFlickDirection.Left;
                }

                if (202.5 < angle && angle <= 247.5)
                {
                    return VFFlickDirection.BottomLeft;
                }

                if (247.5 < angle && angle <= 292.5)
                {
                    return VFFlickDirection.Bottom;
                }

                // The only angles left are those above 292.5 up to 337.5.
                return VFFlickDirection.BottomRight;
            }
        }
    }
}
