/*
 * Calls UpdateDelegate once per frame when it is set, sending any exception it throws to the
 * configured error handler instead of letting it escape Update.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFUpdateController : MonoBehaviour
    {
        public Action UpdateDelegate { get; set; }

        void Update()
        {
            try {
                OnUpdate();
            } catch (Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void OnUpdate()
        {
            if (UpdateDelegate != null) {
                UpdateDelegate();
            }
        }
    }
}
