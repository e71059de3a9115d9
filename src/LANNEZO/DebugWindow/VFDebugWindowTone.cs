/*
 * Defines named colour palettes for the debug window. The abstract class declares nine colours: a
 * normal and a pressed shade for each of four button kinds, plus a label shadow. Three private
 * nested subclasses supply fixed values. Each palette is exposed once as a static readonly
 * instance, and the debug window manager uses Pastel when no tone is set.
 */
using UnityEngine;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// Every palette shown here returns static readonly fields from its getters, so repeated reads
    /// give identical values.
    /// </summary>
    public abstract class VFDebugWindowTone
    {
        /// <summary>
        /// The three instances are built when the class is first initialised; comparing a tone with
        /// these fields by reference tells which shown palette is in use.
        /// </summary>
        public static readonly VFDebugWindowTone Pastel = new PastelColor();
        public static readonly VFDebugWindowTone Cyan = new CyanColor();
        public static readonly VFDebugWindowTone MonoTone = new MonoToneColor();

        /// <summary>
        /// In every palette shown, the pressed shade has no red, green or blue channel higher than
        /// its normal shade, so pressing darkens or keeps a channel.
        /// </summary>
        public abstract Color DebugButtonColor { get; }
        public abstract Color DebugButtonPressedColor { get; }
        public abstract Color ColliderButtonColor { get; }
        public abstract Color ColliderButtonPressedColor { get; }
        public abstract Color UpdateButtonColor { get; }
        public abstract Color UpdateButtonPressedColor { get; }
        public abstract Color BackButtonColor { get; }
        public abstract Color BackButtonPressedColor { get; }
        /// <summary>
        /// In every palette shown, the shadow is the only colour whose alpha is not 0.9.
        /// </summary>
        public abstract Color LabelShadowColor { get; }

        /// <summary>
        /// Light palette in which every pressed shade is its normal shade with 0.1 taken off red,
        /// green and blue, e.g. debug (0.65, 0.8, 0.9) becomes (0.55, 0.7, 0.8).
        /// </summary>
        private class PastelColor : VFDebugWindowTone
        {
            private static readonly Color _DebugButtonColor = new Color(0.65f, 0.8f, 0.9f, 0.9f);
            private static readonly Color _DebugButtonPressedColor = new Color(0.55f, 0.7f, 0.8f, 0.9f);
            private static readonly Color _ColliderButtonColor = new Color(0.9f, 0.65f, 0.8f, 0.9f);
            private static readonly Color _ColliderButtonPressedColor = new Color(0.8f, 0.55f, 0.7f, 0.9f);
            private static readonly Color _UpdateButtonColor = new Color(0.9f, 0.75f, 0.5f, 0.9f);
            private static readonly Color _UpdateButtonPressedColor = new Color(0.8f, 0.65f, 0.4f, 0.9f);
            private static readonly Color _BackButtonColor = new Color(0.8f, 0.9f, 0.65f, 0.9f);
            private static readonly Color _BackButtonPressedColor = new Color(0.7f, 0.8f, 0.55f, 0.9f);
            /// <summary>
            /// Half-transparent black, lighter than the 0.7 alpha shadows of the other two
            /// palettes.
            /// </summary>
            private static readonly Color _LabelShadowColor = new Color(0f, 0f, 0f, 0.5f);

            /// <summary>
            /// The overrides only return the fields above, so changing a palette means editing
            /// those fields, not the getters.
            /// </summary>
            public override Color DebugButtonColor { get { return _DebugButtonColor; } }
            public override Color DebugButtonPressedColor { get { return _DebugButtonPressedColor; } }
            public override Color ColliderButtonColor { get { return _ColliderButtonColor; } }
            public override Color ColliderButtonPressedColor { get { return _ColliderButtonPressedColor; } }
            public override Color UpdateButtonColor { get { return _UpdateButtonColor; } }
            public override Color UpdateButtonPressedColor { get { return _UpdateButtonPressedColor; } }
            public override Color BackButtonColor { get { return _BackButtonColor; } }
            public override Color BackButtonPressedColor { get { return _BackButtonPressedColor; } }
            public override Color LabelShadowColor { get { return _LabelShadowColor; } }
        }

        /// <summary>
        /// Palette in which green always equals blue. Shades are reused across buttons: the
        /// collider pressed colour equals the debug normal colour, the update pressed colour equals
        /// the collider normal colour, and back uses the same pair as debug.
        /// </summary>
        private class CyanColor : VFDebugWindowTone
        {
            private static readonly Color _DebugButtonColor = new Color(0f, 0.5f, 0.5f, 0.9f);
            private static readonly Color _DebugButtonPressedColor = new Color(0f, 0.4f, 0.4f, 0.9f);
            /// <summary>
            /// The collider and update normal shades, (0.2, 0.7, 0.7) and (0.4, 0.8, 0.8), are
            /// lighter than the (0, 0.5, 0.5) used by debug and back, which tells these buttons
            /// apart.
            /// </summary>
            private static readonly Color _ColliderButtonColor = new Color(0.2f, 0.7f, 0.7f, 0.9f);
            private static readonly Color _ColliderButtonPressedColor = new Color(0f, 0.5f, 0.5f, 0.9f);
            private static readonly Color _UpdateButtonColor = new Color(0.4f, 0.8f, 0.8f, 0.9f);
            private static readonly Color _UpdateButtonPressedColor = new Color(0.2f, 0.7f, 0.7f, 0.9f);
            private static readonly Color _BackButtonColor = new Color(0f, 0.5f, 0.5f, 0.9f);
            private static readonly Color _BackButtonPressedColor = new Color(0f, 0.4f, 0.4f, 0.9f);
            /// <summary>
            /// Shadow tinted dark cyan rather than black, at 0.7 alpha.
            /// </summary>
            private static readonly Color _LabelShadowColor = new Color(0f, 0.2f, 0.2f, 0.7f);

            public override Color DebugButtonColor { get { return _DebugButtonColor; } }
            public override Color DebugButtonPressedColor { get { return _DebugButtonPressedColor; } }
            public override Color ColliderButtonColor { get { return _ColliderButtonColor; } }
            public override Color ColliderButtonPressedColor { get { return _ColliderButtonPressedColor; } }
            public override Color UpdateButtonColor { get { return _UpdateButtonColor; } }
            public override Color UpdateButtonPressedColor { get { return _UpdateButtonPressedColor; } }
            public override Color BackButtonColor { get { return _BackButtonColor; } }
            public override Color BackButtonPressedColor { get { return _BackButtonPressedColor; } }
            public override Color LabelShadowColor { get { return _LabelShadowColor; } }
        }

        /// <summary>
        /// Grey palette with red, green and blue equal in every colour. Normal button greys rise
        /// from 0.2 for debug through 0.4 and 0.6 to 0.8 for back, and each pressed grey is 0.1
        /// darker, e.g. update goes from 0.6 to 0.5.
        /// </summary>
        private class MonoToneColor : VFDebugWindowTone
        {
            private static readonly Color _DebugButtonColor = new Color(0.2f, 0.2f, 0.2f, 0.9f);
            private static readonly Color _DebugButtonPressedColor = new Color(0.1f, 0.1f, 0.1f, 0.9f);
            private static readonly Color _ColliderButtonColor = new Color(0.4f, 0.4f, 0.4f, 0.9f);
            private static readonly Color _ColliderButtonPressedColor = new Color(0.3f, 0.3f, 0.3f, 0.9f);
            private static readonly Color _UpdateButtonColor = new Color(0.6f, 0.6f, 0.6f, 0.9f);
            private static readonly Color _UpdateButtonPressedColor = new Color(0.5f, 0.5f, 0.5f, 0.9f);
            private static readonly Color _BackButtonColor = new Color(0.8f, 0.8f, 0.8f, 0.9f);
            private static readonly Color _BackButtonPressedColor = new Color(0.7f, 0.7f, 0.7f, 0.9f);
            /// <summary>
            /// Black shadow at 0.7 alpha, more opaque than Pastel's 0.5.
            /// </summary>
            private static readonly Color _LabelShadowColor = new Color(0f, 0f, 0f, 0.7f);

            public override Color DebugButtonColor { get { return _DebugButtonColor; } }
            public override Color DebugButtonPressedColor { get { return _DebugButtonPressedColor; } }
            public override Color ColliderButtonColor { get { return _ColliderButtonColor; } }
            public override Color ColliderButtonPressedColor { get { return _ColliderButtonPressedColor; } }
            public override Color UpdateButtonColor { get { return _UpdateButtonColor; } }
            public override Color UpdateButtonPressedColor { get { return _UpdateButtonPressedColor; } }
            public override Color BackButtonColor { get { return _BackButtonColor; } }
            public override Color BackButtonPressedColor { get { return _BackButtonPressedColor; } }
            public override Color LabelShadowColor { get { return _LabelShadowColor; } }
        }
    }
}
