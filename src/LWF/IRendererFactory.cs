/*
 * Builds renderers for bitmaps, extended bitmaps, texts and particles, one per LWF object id. It
 * also brackets drawing with BeginRender and EndRender, sets blend and mask modes, and tears down
 * through Destruct.
 */
namespace LWF
{
    public interface IRendererFactory
    {
        Renderer ConstructBitmap(LWF lwf, int objId, Bitmap bitmap);
        Renderer ConstructBitmapEx(LWF lwf, int objId, BitmapEx bitmapEx);
        /// <summary>
        /// Text construction returns the narrower TextRenderer type, while the other constructors
        /// return Renderer.
        /// </summary>
        TextRenderer ConstructText(LWF lwf, int objId, Text text);
        Renderer ConstructParticle(LWF lwf, int objId, Particle particle);
        void Init(LWF lwf);
        void BeginRender(LWF lwf);
        void EndRender(LWF lwf);
        void Destruct();
        void SetBlendMode(int blendMode);
        void SetMaskMode(int maskMode);
    }
}
