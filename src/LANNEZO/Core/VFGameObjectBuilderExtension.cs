using System;

namespace LANNEZO.Core
{
    public static class VFGameObjectBuilderExtension
    {
        /// <summary>
        /// Runs setting on the builder and returns the same builder, so it can be set up within an
        /// expression; calls can be chained.
        /// </summary>
        public static T Do<T>(this T builder, Action<T> setting) where T : IVFGameObjectBuilder
        {
            setting(builder);
            return builder;
        }
    }
}
