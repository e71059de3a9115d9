using System.Collections.Generic;

namespace LANNEZO.Core
{
    /// <summary>
    /// A builder that a scene's PanelList holds; the scene controller creates one per frame.
    /// </summary>
    public interface IVFPanelBuilder : IVFGameObjectBuilder
    {
        List<IVFGameObjectBuilder> Children { get; }
    }
}
