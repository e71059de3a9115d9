/*
 * Each frame asks UpdateTexture for a texture source. When one is returned, its texture is
 * assigned to the UITexture on the same GameObject and the widget is sized to the texture's width
 * and height in pixels. Errors go to the configured error handler.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFTextureController : MonoBehaviour
    {
        public Func<IVFTexture> UpdateTexture { get; set; }

        IVFTexture texture;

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
            if (UpdateTexture == null) return;
            texture = UpdateTexture();

            if (texture != null) {
                SetTexture();
            }
        }

        void SetTexture()
        {
            VFDebug.LogMethodStart();
            var tex = texture.GetTexture();

            var uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.mainTexture = texture.GetTexture();
            uiTexture.SetDimensions(tex.width, tex.height);
            VFDebug.LogMethodEnd();
        }
    }
}
