/*
 * Gives web view callbacks access to the builder's destroy and reload actions.
 */
using System;

namespace LANNEZO.WebView
{
    public class VFWebViewOperation
    {
        public Action Destroy { get; set; }
        public ReloadDelegate Reload { get; set; }
    }
}
