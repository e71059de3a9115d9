using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// How the base screen (Config.BaseWidth x Config.BaseHeight) is fitted to the device screen.
    /// The UI space is centred on 0, so the edges are half the drawn sizes.
    /// </summary>
    public abstract class VFDisplayFitType : IVFDisplayFitType
    {
        /// <summary>
        /// The whole base screen stays visible; the longer side of the device shows more.
        /// </summary>
        public static readonly IVFDisplayFitType FitAspectRatio = new FitAspectRatioType();

        /// <summary>
        /// The base width fills the device width.
        /// </summary>
        public static readonly IVFDisplayFitType FitWidth = new FitWidthType();

        protected VFDisplayFitType()
        {
        }

        public abstract int ManualHeight { get; }

        public float Top { get { return DrawHeight / 2; } }

        public float Bottom { get { return -DrawHeight / 2; } }

        public float Left { get { return -DrawWidth / 2; } }

        public float Right { get { return DrawWidth / 2; } }

        public float DrawHeight { get { return ManualHeight; } }

        public float DrawWidth { get { return ManualHeight * ScreenAspect; } }

        protected static float ScreenAspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// The height that shows the base width across the device width.
        /// </summary>
        protected static int WidthFitHeight
        {
            get { return Mathf.RoundToInt(VFSettingManager.Config.BaseWidth / ScreenAspect); }
        }

        private class FitAspectRatioType : VFDisplayFitType
        {
            public override int ManualHeight
            {
                get { return Mathf.Max(VFSettingManager.Config.BaseHeight, WidthFitHeight); }
            }
        }

        private class FitWidthType : VFDisplayFitType
        {
            public override int ManualHeight
            {
                get { return WidthFitHeight; }
            }
        }
    }
}
