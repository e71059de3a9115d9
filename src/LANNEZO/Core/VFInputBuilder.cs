using UnityEngine;
using System;

namespace LANNEZO.Core
{
    /// <summary>
    /// Label, collider and input settings run in subscription order, and the last two fetch the
    /// UILabel the first one adds, so the order must stay.
    /// </summary>
    public class VFInputBuilder : AbstractVFGameObjectBuilder
    {
        public VFInputBuilder(Action<GameObject> callback = null) : base(callback)
        {
            BuilderSetting += LabelSetting;
            BuilderSetting += ColliderSetting;
            BuilderSetting += InputSetting;
            Font = VFSettingManager.Config.DefaultFont;
            FontSize = 16;
            Height = 100;
            Width = 100;
            Style = FontStyle.Normal;
            FontColor = Color.black;
            Effect = UILabel.Effect.None;
            EffectColor = Color.white;
            // 0 means no line limit in NGUI.
            MaxLine = 0;
            Alignment = NGUIText.Alignment.Center;
            Overflow = UILabel.Overflow.ClampContent;
            InputType = UIInput.InputType.Standard;
            OnReturnKey = UIInput.OnReturnKey.Submit;
            // By default input is limited to five characters.
            CharacterLimit = 5;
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
        /// 入力タイプ
        /// </summary>
        public UIInput.InputType InputType { get; set; }

        /// <summary>
        /// 改行キー押下時
        /// </summary>
        public UIInput.OnReturnKey OnReturnKey { get; set; }

        /// <summary>
        /// 文字数
        /// </summary>
        public int CharacterLimit { get; set; }

        /// <summary>
        /// 点滅している縦棒の色
        /// </summary>
        public Color? CaretColor { get; set; }

        /// <summary>
        /// 選択しているものの色
        /// </summary>
        public Color? SelectionColor { get; set; }

        /// <summary>
        /// 確定時に起動
        /// </summary>
        /// <value>The on submit.</value>
        public Action<IVFMessage> OnSubmit { get; set; }

        /// <summary>
        /// 変更があった時に起動
        /// </summary>
        /// <value>The on change.</value>
        public Action<IVFMessage> OnChange { get; set; }

        // Values as set before the last build, and as that build left them.
        private bool _restorePending;
        private int _baseWidth, _baseHeight, _builtWidth, _builtHeight;
        private Vector3 _baseScale, _builtScale;




        /// <summary>
        /// ラベル固有の処理を追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        private void LabelSetting(GameObject gameObject)
        {
            // 表示サイズを倍率で上げる
            int mag = VFSettingManager.Config.LabelMagnification;//label倍率
            if (_restorePending)
            {
                if (Width == _builtWidth) Width = _baseWidth;
                if (Height == _builtHeight) Height = _baseHeight;
                if (LocalScale == _builtScale) LocalScale = _baseScale;
            }
            _baseWidth = Width;
            _baseHeight = Height;
            _baseScale = LocalScale;
            // These scale the builder's own properties; the next Create first restores the values
            // set before this one, so with mag 2, Width 100 becomes 200 on every call.
            Height *= mag;
            Width *= mag;

            UILabel uiLabel = gameObject.AddComponent<UILabel>();
            uiLabel.text = Message == null ? null : Message.Message;
            uiLabel.depth = Depth;
            // Font must be set; the constructor fills it from config.
            uiLabel.bitmapFont = Font.GetUIFont();
            // The label renders mag times larger and LocalScale later shrinks it by mag, e.g. 16
            // at mag 2 draws as 32 at scale 0.5.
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
                // drawingDimensions is left, bottom, right, top, so z minus x is the width NGUI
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

            // 表示サイズを実倍率に戻す
            LocalScale /= mag;

            //位置をサイズで補正
            if (LocalPosition != null) LocalPosition.CalcPosition(Height / mag, Width / mag);
            // Sizes are divided by mag again so positions use the on-screen size, e.g. Height 200
            // at mag 2 corrects by 100.
            if (Position != null) Position.CalcPosition(Height / mag, Width / mag);
        }

        /// <summary>
        /// Collider固有の処理を追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        private void ColliderSetting(GameObject gameObject)
        {
            UILabel uiLabel = gameObject.GetComponent<UILabel>();
            // Fallback estimate for an unset width: 4 characters at FontSize 16 gives 64.
            if (Width == 0)
                Width = uiLabel.text.Length * FontSize;
            if (Height == 0)
                Height = FontSize;

            VFBuildHelper.AddBoxCollider(gameObject, Width, Height);
            _builtWidth = Width;
            _builtHeight = Height;
            _builtScale = LocalScale;
            _restorePending = true;
        }
        private void InputSetting(GameObject gameObject)
        {
            UILabel uiLabel = gameObject.GetComponent<UILabel>();
            UIInput uiInput = gameObject.AddComponent<UIInput>();
            uiInput.label = uiLabel;
            // The input starts with the label's current text.
            uiInput.value = uiLabel.text;
            uiInput.inputType = InputType;

            uiInput.onReturnKey = OnReturnKey;
            uiInput.characterLimit = CharacterLimit;
            uiInput.activeTextColor = FontColor;

            if (CaretColor != null) uiInput.caretColor = CaretColor.Value;
            if (SelectionColor != null) uiInput.selectionColor = SelectionColor.Value;

            // Label and active input text share FontColor.
            uiLabel.color = FontColor;

            var inputController = gameObject.AddComponent<VFInputController>();
            // The controller gets this builder itself, so its callbacks are read from here.
            inputController.InputBuilder = this;
        }
    }
}
