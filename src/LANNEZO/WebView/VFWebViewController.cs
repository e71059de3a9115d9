/*
 * Disables the scene manager's back key while the object hosting the web view exists, and
 * re-enables it when that object is destroyed; an exception from either change goes to the
 * configured error handler instead of propagating.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.WebView
{
    public class VFWebViewController : MonoBehaviour
    {
        void Awake()
        {
            try
            {
                VFSceneManager.IsBackKeyEnabled = false;
            }
            catch (Exception e)
            {
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        void OnDestroy()
        {
            try
            {
                VFSceneManager.IsBackKeyEnabled = true;
            }
            catch (Exception e)
            {
                VFSettingManager.Delegate.HandleError(e);
            }
        }
    }
}
