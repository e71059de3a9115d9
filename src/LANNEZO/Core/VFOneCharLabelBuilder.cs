using System;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// This builder only attaches a controller and passes itself; the label properties here take
    /// effect only through that controller.
    /// </summary>
    public class VFOneCharLabelBuilder : VFGameObjectBuilder
    {
        public VFOneCharLabelBuilder(Action<GameObject> callback = null) : base(callback)
        {  
            BuilderSetting += LabelSetting;
            // No collider by default. With Height left at 0 the base also adds no blank sprite,
            // since both sizes must be positive.
            HasBoxCollider = false;
            FontSize = 16;
            Style = FontStyle.Normal;
            FontColor = Color.black;
            Effect = UILabel.Effect.Shadow;
            EffectColor = Color.white;
            MaxLine = 0;
            Alignment = VFTextAlignment.Left;
            // Uses UVF's alignment and overflow types, not NGUI's enums as the other label
            // builders do.
            Overflow = VFOverflow.ResizeHeight;
            Width = 100;
            LocalPosition = new VFPosition(0,0,0);
        }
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
        /// 文字のエリア範囲内に収まらない場合の処理
        /// </summary>
        /// <value>The overflow.</value>
        public IVFOverflow Overflow { get; set; }

        /// <summary>
        /// 文字の揃え
        /// </summary>
        /// <value>The alignment.</value>
        public IVFTextAlignment Alignment { get; set; }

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

        private void LabelSetting(GameObject gameObject)
        {
            var controller = gameObject.AddComponent<VFOneCharaLabelController>();
            // The controller keeps a reference to this builder, not copies of its values.
            controller.Builder = this;            
        }
    }
}
