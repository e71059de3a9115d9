/*
 * Builds an NGUI panel that takes its depth from the builder and clips its contents with soft
 * edges when both Width and Height are set.
 */
using UnityEngine;
using System;

namespace LANNEZO.Core
{
    public class VFPanelBuilder : AbstractVFGameObjectBuilder, IVFGameObjectBuilder, IVFPanelBuilder
    {
        public VFPanelBuilder(Action<GameObject> callback = null) : base(callback)
        {
            BuilderSetting += PanelSetting;
        }

        public float? Width { get; set; }

        public float? Height { get; set; }

        public float SoftnessX { get; set; }

        public float SoftnessY { get; set; }

        public float OffsetX { get; set; }

        public float OffsetY { get; set; }

        public float CenterX { get; set; }

        public float CenterY { get; set; }

        private void PanelSetting(GameObject gameObject)
        {
            var panel = gameObject.AddComponent<UIPanel>();
            panel.depth = Depth;
            if (Width.HasValue && Height.HasValue)
            {
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                // The clip region is (CenterX, CenterY, Width, Height). For example, Width 400 and
                // Height 300 at centre (0, 0) clip to a 400 by 300 area around the panel's origin.
                // If either size is null there is no clipping at all.
                panel.baseClipRegion = new Vector4(CenterX, CenterY, Width.Value, Height.Value);
                panel.clipSoftness = new Vector2(SoftnessX, SoftnessY);
                panel.clipOffset = new Vector2(OffsetX, OffsetY);
            }
        }
    }
}
