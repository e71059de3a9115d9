/*
 * Each frame asks UpdateSprite for a sprite description. When one is returned, it gets the
 * sprite's atlas through VFAtlasManager and sets that atlas and the sprite name on the UISprite of
 * the same GameObject. It then sizes the sprite to the sprite data's width and height.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFSpriteController : MonoBehaviour
    {
        public Func<IVFSprite> UpdateSprite { get; set; }

        IVFSprite sprite;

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
            // With no delegate, or a null result, the UISprite keeps its current settings.
            if (UpdateSprite == null) return;
            sprite = UpdateSprite();

            if (sprite != null) {
                SetSprite(VFAtlasManager.GetUIAtlas(sprite.Atlas));
            }
        }

        /// <summary>
        /// SpriteControllerにSpriteを設定する
        /// </summary>
        /// <param name="uiAtlas"></param>
        void SetSprite(UIAtlas uiAtlas)
        {
            var data = uiAtlas.GetSprite(sprite.SpriteName);

            UISprite uiSprite = gameObject.GetComponent<UISprite>();

            if (uiAtlas != null) {
                uiSprite.atlas = uiAtlas;
                uiSprite.spriteName = sprite.SpriteName;
            }

            uiSprite.SetDimensions(data.width, data.height);
        }
    }
}
