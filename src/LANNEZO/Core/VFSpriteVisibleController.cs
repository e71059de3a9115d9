/*
 * Each frame asks IsVisible and enables or disables both the UISprite and the BoxCollider on the
 * same GameObject to match, so the collider follows the sprite's visibility. The components are
 * looked up once in Start, which also makes the first check before any Update.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// Sprite表示・非表示をコントロールする（ボタン用）
    /// </summary>
    public class VFSpriteVisibleController : MonoBehaviour
    {
        public Func<bool> IsVisible { get; set; }

        UISprite uiSprite;
        BoxCollider boxCollider;

        void Start()
        {
            try {
                OnStart();
            } catch (Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void Update()
        {
            try {
                OnUpdate();
            } catch (Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void OnStart()
        {
            uiSprite = gameObject.GetComponent<UISprite>();
            boxCollider = gameObject.GetComponent<BoxCollider>();
            CheckVisible();
        }

        void OnUpdate()
        {
            CheckVisible();
        }

        private void CheckVisible()
        {
            // Without a delegate, both components are left in their current state.
            if (IsVisible == null) return;

            var visiblelity = IsVisible();
            if (uiSprite != null && uiSprite.enabled != visiblelity)
            {
                uiSprite.enabled = visiblelity;
            }
            // The collider is written every frame, while the sprite is written only when its state
            // differs.
            if (boxCollider != null)
            {
                boxCollider.enabled = visiblelity;
            }
        }
    }
}
