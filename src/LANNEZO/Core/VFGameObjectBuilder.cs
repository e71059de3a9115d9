/*
 * Builds a sized NGUI widget from either an atlas sprite or a texture, with an optional trigger
 * collider and controllers for visibility, alpha, flick, drag, pinch and content updates.
 * GameObjectSetting runs after the base controller setup and fills a zero Width or Height from the
 * sprite or texture. It adds the collider only when both sizes are positive. The AddSetting
 * handler added in the constructor then fixes LocalPosition and Position against the final size,
 * before the base class applies them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LANNEZO.Core
{
    public class VFGameObjectBuilder : AbstractVFGameObjectBuilder
    {
        public VFGameObjectBuilder(Action<GameObject> callback = null) : base(callback)
        {
            // Colliders are on by default, so a widget gets one whenever Width and Height both end
            // up positive unless this is turned off.
            HasBoxCollider = true;
            SpriteType = UIBasicSprite.Type.Simple;
            ChangeColor = Color.white;
            Alpha = 1;
            BuilderSetting += GameObjectSetting;

            // Added with += so that settings supplied later join it; assigning AddSetting directly
            // would drop this position adjustment. It runs after GameObjectSetting, so Height and
            // Width here already include sizes taken from the sprite or texture.
            AddSetting += (gameObject) =>
            {
                if (LocalPosition != null) LocalPosition.CalcPosition(Height, Width);
                if (Position != null) Position.CalcPosition(Height, Width);
            };
        }

        /// <summary>
        /// 表示するTexture
        /// </summary>
        /// <value>The texture.</value>
        public IVFTexture Texture { get; set; }

        /// <summary>
        /// 更新起動（表示するTextureを更新したい時に設定）
        /// </summary>
        /// <value>The texture.</value>
        public Func<IVFTexture> UpdateTexture { get; set; }

        /// <summary>
        /// 表示するSprite
        /// </summary>
        /// <value>The sprite.</value>
        public IVFSprite Sprite { get; set; }

        /// <summary>
        /// Spriteの表示タイプ
        /// </summary>
        /// <value>The type of the sprite.</value>
        public UIBasicSprite.Type SpriteType { get; set; }

        /// <summary>
        /// 更新関数（表示するSpriteを更新したい時に設定）
        /// </summary>
        public Func<IVFSprite> UpdateSprite { get; set; }

        /// <summary>
        /// 色変更
        /// </summary>
        /// <value>The color of the change.</value>
        public Color ChangeColor { get; set; }

        /// <summary>
        /// 透明度
        /// </summary>
        /// <value>The alpha.</value>
        public float Alpha { get; set; }

        /// <summary>
        /// クロマキー＋パックした時に設定してください。
        /// </summary>
        /// <value><c>true</c> if is chroma pack; otherwise, <c>false</c>.</value>
        public bool IsChromaPack { get; set; }

        /// <summary>
        /// 横幅
        /// </summary>
        /// <value>The width.</value>
        public int Width { get; set; }

        /// <summary>
        /// 高さ
        /// </summary>
        /// <value>The height.</value>
        public int Height { get; set; }
        
        /// <summary>
        /// リソースがSpriteのみの場合、CaseTipが０でにやにやしているので、
        /// この値falseをセットしてBoxColliderをつけないようにして下さい。
        /// </summary>
        /// <value><c>true</c> if has box collider; otherwise, <c>false</c>.</value>
        public bool HasBoxCollider { get; set; }

        /// <summary>
        /// 表示するかどうか
        /// </summary>
        /// <value>The is visible.</value>
        public Func<bool> IsVisible { get; set; }

        /// <summary>
        /// 更新関数（表示の透明度を更新したい時に設定）
        /// </summary>
        /// <value>The update alpha.</value>
        public Func<float?> UpdateAlpha { get; set; }

        /// <summary>
        /// フリック時に起動
        /// </summary>
        /// <value>The on flick.</value>
        public Action<VFFlickDirection> OnFlick { get; set; }

        /// <summary>
        /// フリックで判定する時の方式を変更したい場合に使用。
        /// 指定しない場合はVFATwoWayPassionFlickType固定
        /// </summary>
        /// <value>The type of the flick.</value>
        public IVFFlickType FlickType { get; set; }

        /// <summary>
        /// フリックしたと判定する値
        /// </summary>
        /// <value>The flick threshold.</value>
        public float FlickThreshold { get; set; }

        /// <summary>
        /// ドラッグ時に起動
        /// </summary>
        /// <value>The on drag.</value>
        public Action<IList<VFPosition>> OnDrag { get; set; }

		public Action<float> OnPinch { get; set; }

        /// <summary>
        /// GameObject固有の処理を追加します。
        /// </summary>
        private void GameObjectSetting(GameObject gameObject)
        {
            // The atlas and name stay null unless a sprite is found, which makes the size-only
            // branch below add a blank UISprite with no atlas.
            UIAtlas uiAtlas = null;
            UISpriteData uiSpriteData = null;
            string spriteName = null;

            //Sprite
            if (Sprite != null)
            {
                // A set Sprite takes precedence; Texture is used only when Sprite is null.
                uiAtlas = Sprite.Atlas.GetUIAtlas();
                uiSpriteData = uiAtlas.GetSprite(Sprite.SpriteName);
                if (uiSpriteData != null)
                {
                    // Zero means the size is taken from the atlas entry; an explicit size is kept.
                    if (Width == 0) Width = uiSpriteData.width;
                    if (Height == 0) Height = uiSpriteData.height;
                    spriteName = Sprite.SpriteName;
                    AddUISprite(gameObject, uiAtlas, spriteName);
                }
                else
                {
                    // A missing sprite only logs. No widget is added, and Width and Height keep
                    // what was set, so a collider may still be added below.
                    Debug.Log("Spriteが見つかりません : " + Sprite.SpriteName);
                }
            }
            // Textureが存在したら設定
            else if (Texture != null)
            {
                Texture texture = Texture.GetTexture();

                if (texture != null)
                {
                    if (Width == 0) Width = texture.width;
                    if (Height == 0) Height = texture.height;
                    AddUITexture(gameObject, texture);
                }
                else
                {
                    Debug.Log("Textureが見つかりません : " + Texture.FileName);
                }
            }
            else if (Width > 0 && Height > 0 && HasBoxCollider)
            {
                // With neither sprite nor texture, a positive size with a collider still gets an
                // empty UISprite of that size, so the widget has dimensions and depth.
                AddUISprite(gameObject, uiAtlas, spriteName);
            }

            //widthとheightが０以上の場合はBoxCollider追加
            if (Width > 0 && Height > 0 && HasBoxCollider)
            {
                // Both sides must be positive; for example, Width 120 and Height 0 with no sprite
                // gives no collider at all.
                VFBuildHelper.AddBoxCollider(gameObject, Width, Height);
            }

            //表示制御
            if (IsVisible != null)
            {
                var controller = gameObject.AddComponent<VFSpriteVisibleController>();
                controller.IsVisible = IsVisible;
            }

            //透明度制御
            if (UpdateAlpha != null)
            {
                var controller = gameObject.AddComponent<VFAlphaController>();
                controller.UpdateAlpha = UpdateAlpha;
            }

            //フリック
            if (OnFlick != null)
            {
                var controller = gameObject.AddComponent<VFFlickController>();
                controller.OnFlick = OnFlick;

                // FlickType replaces the controller's own default only when set. The threshold is
                // always copied, so it is 0 unless FlickThreshold is given.
                if (FlickType != null) controller.FlickType = FlickType;

                controller.Threshold = FlickThreshold;
            }

            //ドラッグ
            if (OnDrag != null)
            {
                var controller = gameObject.AddComponent<VFDragController>();
                controller.OnDrag = OnDrag;
            }

			//ピンチ
			if (OnPinch != null)
			{
				var controller = gameObject.AddComponent<VFPinchController>();
				controller.OnPinch = OnPinch;
			}

            //Sprite実体
            if (UpdateSprite != null)
            {
                // Each update delegate gets its own controller, while the initial image above is
                // still built from Sprite or Texture.
                var controller = gameObject.AddComponent<VFSpriteController>();
                controller.UpdateSprite = UpdateSprite;
            }

            // Texture
            if (UpdateTexture != null)
            {
                var controller = gameObject.AddComponent<VFTextureController>();
                controller.UpdateTexture = UpdateTexture;
            }
        }

        private void AddUISprite(GameObject gameObject, UIAtlas uiAtlas, string spriteName)
        {
            UISprite sprite = gameObject.AddComponent<UISprite>();
            // The atlas is applied only when both are known, so the blank widget case gets
            // dimensions, colour and depth without any image.
            if (uiAtlas != null && spriteName != null)
            {
                sprite.atlas = uiAtlas;
                sprite.spriteName = spriteName;
            }
            // Width and Height are final here, so the widget matches the collider size; Depth
            // comes from the base builder and sets drawing order among widgets.
            sprite.SetDimensions(Width, Height);
            sprite.color = ChangeColor;
            sprite.depth = Depth;
            sprite.type = SpriteType;
            sprite.alpha = Alpha;
            // autoResizeBoxCollider keeps the collider added by AddBoxCollider in step if the
            // widget is resized later.
            sprite.autoResizeBoxCollider = true;

            if (IsChromaPack)
                sprite.shader = Shader.Find("");
        }

        /// <summary>
        /// Applies the same size, colour, depth, type and alpha settings as AddUISprite, using the
        /// builder's current Width and Height.
        /// </summary>
        public void AddUITexture(GameObject gameObject, Texture texture)
        {
            UITexture uiTexture = gameObject.AddComponent<UITexture>();
            uiTexture.mainTexture = texture;
            uiTexture.SetDimensions(Width, Height);
            uiTexture.color = ChangeColor;
            uiTexture.depth = Depth;
            uiTexture.type = SpriteType;
            uiTexture.alpha = Alpha;
            uiTexture.autoResizeBoxCollider = true;

            if (IsChromaPack)
                uiTexture.shader = Shader.Find("");
        }
    }
}
