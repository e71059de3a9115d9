/*
 * Defines the debug atlas, named DebugAtlas, and its single rectangle sprite, which the debug
 * window draws with.
 */
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFDebugAtlas : AbstractVFResourceAtlas
    {
        class Sprite : VFSprite
        {
            public Sprite(string name) : base(ResourceAtlas, name)
            {
            }
        }

        #region static

        private const string AtlasName = "DebugAtlas";

        /// <summary>
        /// This must stay above Rectangle. Static fields initialize in text order, and the Sprite
        /// constructor reads ResourceAtlas.
        /// </summary>
        private static readonly IVFResourceAtlas ResourceAtlas = new VFDebugAtlas();

        public static readonly IVFSprite Rectangle = new Sprite("debug_rect");

        #endregion

        protected override string Name
        {
            get { return AtlasName; }
        }
    }
}
