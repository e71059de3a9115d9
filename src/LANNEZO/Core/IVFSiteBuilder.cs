/*
 * Supplies the panel builder that serves as the loading indicator.
 */
namespace LANNEZO.Core
{
    public interface IVFSiteBuilder
    {
        IVFPanelBuilder LoadingIndicator { get; }
    }
}
