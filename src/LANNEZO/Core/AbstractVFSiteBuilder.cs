/*
 * Base for site builders; each one must supply the panel builder used as the loading indicator.
 */
using LANNEZO.Core;

namespace LANNEZO.Core {
    public abstract class  AbstractVFSiteBuilder : IVFSiteBuilder {

        protected AbstractVFSiteBuilder() {
        }

        public abstract IVFPanelBuilder LoadingIndicator {
            get;
        }
    }
}
