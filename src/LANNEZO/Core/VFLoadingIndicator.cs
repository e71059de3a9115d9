/*
 * Tracks a single loading indicator in the static Panel field. Show asks the configured builder to
 * create it and keeps the object handed back, and Hide destroys that object and clears the field.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public static class VFLoadingIndicator
    {
        static GameObject Panel;

        public static bool IsDisplay
        {
            get { return Panel != null; }
        }
        
        public static void Show()
        {
            if (Panel != null)
            {
                return;
            }
            
            IVFPanelBuilder builder = VFSettingManager.Builder.LoadingIndicator;
            if (builder == null)
            {
                return;
            }
            
            // IsDisplay turns true only once this callback stores the object.
            builder.Create(delegate(GameObject gameObject)
            {
                Panel = gameObject;
            });
        }

        public static void Hide()
        {
            if (Panel == null)
            {
                return;
            }
            
            UnityEngine.Object.Destroy(Panel);
            Panel = null;
        }
    }
}
