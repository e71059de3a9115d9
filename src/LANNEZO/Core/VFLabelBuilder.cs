using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// Builds an NGUI label, optionally with live text updates and a typewriter reveal.
    /// </summary>
    public class VFLabelBuilder : AbstractVFGameObjectBuilder
    {
        public VFLabelBuilder(Action<GameObject> callback = null) : base(callback)
        {
            BuilderSetting += LabelSetting;
            Font = VFSettingManager.Config.DefaultFont;
            FontSize = 16;
            Height = 100;
            Width = 100;
            Style = FontStyle.Normal;
            FontColor = Color.black;
            Effect = UILabel.Effect.None;
            EffectColor = Color.white;
            MaxLine = 0;
            Alignment = NGUIText.Alignment.Center;
            Overflow = UILabel.Overflow.ClampContent;
        }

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
        /// 文字
        /// </summary>
        /// <value>The message.</value>
        public IVFMessage Message { get; set; }

        /// <summary>
        /// フォント
        /// </summary>
        /// <value>The font.</value>
        public IVFResourceFont Font { get; set; }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        /// <value>The size of the font.</value>
        public int FontSize { get; set; }

        /// <summary>
        /// フォントの太さ
        /// </summary>
        /// <value>The style.</value>
        public FontStyle Style { get; set; }

        /// <summary>
        /// フォントの色
        /// </summary>
        /// <value>The color of the font.</value>
        public Color FontColor { get; set; }

        /// <summary>
        /// 文字にエフェクトをかける
        /// </summary>
        /// <value>The effect.</value>
        public UILabel.Effect Effect { get; set; }

        /// <summary>
        /// 文字のエフェクト色
        /// </summary>
        /// <value>The color of the effect.</value>
        public Color EffectColor { get; set; }

        /// <summary>
        /// 最大行
        /// </summary>
        /// <value>The max line.</value>
        public int MaxLine { get; set; }

        /// <summary>
        /// 文字の間隔X
        /// </summary>
        /// <value>The spacing x.</value>
        public int SpacingX { get; set; }

        /// <summary>
        /// 文字の間隔Y
        /// </summary>
        /// <value>The spacing y.</value>
        public int SpacingY { get; set; }

        /// <summary>
        /// 文字のエリア範囲内に収まらない場合の処理
        /// </summary>
        /// <value>The overflow.</value>
        public UILabel.Overflow Overflow { get; set; }

        /// <summary>
        /// 文字の揃え
        /// </summary>
        /// <value>The alignment.</value>
        public NGUIText.Alignment Alignment { get; set; }

        /// <summary>
        /// 文字送り速度
        /// </summary>
        /// <value>The characters per second.</value>
        public int CharactersPerSecond { get; set; }

        /// <summary>
        /// 文字送り後の処理
        /// </summary>
        /// <value>The on finished.</value>
        public EventDelegate.Callback OnFinished { get; set; }

        /// <summary>
        /// 更新時に再度表示したい文字列に差し替えます
        /// </summary>
        /// <value>The update text.</value>
        public Func<IVFMessage> UpdateText { get; set; }

        /// <summary>
        /// [FFFFFF]のようなタグ付けのための文字を作成する。<br />
        /// 例えば、文字の色の変更は次のように書く。<br />
        /// 文章を青く→[0000FF]文章<br />
        /// </summary>
        /// <returns>The label with color tag.</returns>
        /// <param name="message">Message.</param>
        public string ConcatWithColorTag(IVFMessage message, Color color)
        {
            string colorStr = "[" + VFStringUtil.ColorToString(color) + "]"; // アプリ初期値
            // A null message gives an empty string, not a lone color tag.
            return message == null ? string.Empty : colorStr + message.Message;
        }

        private void LabelSetting(GameObject gameObject)
        {
            // 表示サイズを倍率で上げる
            int mag = VFSettingManager.Config.LabelMagnification;//label倍率
            if (_restorePending)
            {
                if (Width == _builtWidth) Width = _baseWidth;
                if (Height == _builtHeight) Height = _baseHeight;
            }
            _baseWidth = Width;
            _baseHeight = Height;
            // Mutates the builder's own size for this build (AddSetting reads it so); the next
            // Create first restores the size set before this one.
            Height *= mag;
            Width *= mag;

            UILabel uiLabel = gameObject.AddComponent<UILabel>();
            // FontColor is carried as an inline tag rather than the label tint.
            uiLabel.text = ConcatWithColorTag(Message, FontColor);

            uiLabel.depth = Depth;
            uiLabel.bitmapFont = Font.GetUIFont();
            // A white tint leaves the tag color as it is, since NGUI multiplies the two.
            uiLabel.color = Color.white;
            uiLabel.fontSize = FontSize * mag;
            uiLabel.fontStyle = Style;
            uiLabel.effectStyle = Effect;
            uiLabel.effectColor = EffectColor;
            uiLabel.maxLineCount = MaxLine;
            uiLabel.overflowMethod = Overflow;
            uiLabel.alignment = Alignment;
            uiLabel.spacingX = SpacingX * mag;
            uiLabel.spacingY = SpacingY * mag;

            if (Width != 0)
            {
                uiLabel.width = Width;
            }
            if (Overflow == UILabel.Overflow.ResizeFreely)
            {
                // drawingDimensions is left, bottom, right, top, so these read back the size NGUI
                // actually laid out.
                Width = (int)(uiLabel.drawingDimensions.z - uiLabel.drawingDimensions.x);
            }

            if (Height != 0)
            {
                uiLabel.height = Height;
            }
            if (Overflow == UILabel.Overflow.ResizeFreely || Overflow == UILabel.Overflow.ResizeHeight)
            {
                Height = (int)(uiLabel.drawingDimensions.w - uiLabel.drawingDimensions.y);
            }

            // The controller is added only when UpdateText is set, and it receives the builder
            // itself.
            if (UpdateText != null)
            {
                var controller = gameObject.AddComponent<VFLabelController>();
                controller.LabelBuilder = this;
            }

            // 文字送りようにする
            if (CharactersPerSecond != 0)
            {
                // Zero means no typewriter effect and the text appears at once.
                var typeWriter = gameObject.AddComponent<TypewriterEffect>();
                typeWriter.charsPerSecond = CharactersPerSecond;
                // Keeps the label invisible until the end of this frame, then sets alpha to 1
                // whatever it was before.
                uiLabel.StartCoroutine(SetLabelVisiblity(uiLabel));
                if (OnFinished != null)
                {
                    // Set replaces any delegates already on onFinished.
                    EventDelegate.Set(typeWriter.onFinished, OnFinished);
                }
            }

            // 表示サイズを実倍率に戻す
            LocalScale /= mag;

            //位置をサイズで補正
            if (LocalPosition != null) LocalPosition.CalcPosition(Height / mag, Width / mag);
            // Sizes are divided by mag again so positions use the on-screen size.
            if (Position != null) Position.CalcPosition(Height / mag, Width / mag);
            _builtWidth = Width;
            _builtHeight = Height;
            _restorePending = true;
        }

        // Size as set before the last build, and as that build left it.
        private bool _restorePending;
        private int _baseWidth, _baseHeight, _builtWidth, _builtHeight;

        /// <summary>
        /// Runs on the label's own component, so Unity stops it if that object is destroyed or
        /// disabled.
        /// </summary>
        private IEnumerator SetLabelVisiblity(UILabel uiLabel)
        {
            uiLabel.alpha = 0f;
            yield return new WaitForEndOfFrame();
            uiLabel.alpha = 1f;
        }
    }
}
