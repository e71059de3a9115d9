/*
 * Turns a dictionary of names mapped to value getters into one scrollable row per entry, each
 * showing "name = value" and updating its text when the getter's result no longer matches the last
 * one. Create lays the rows out from the top of the scroll view downward. Clicking a row opens a
 * black highlight window as its child, showing the row's text as it was at the click with no
 * height limit. The helper keeps a single destroy hook, so opening a new highlight marks the
 * previous one for removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// DebugDataの<key, Func<value>>ディクショナリをUIに表示するためのクラスです。
    /// 各プロパティはUI表示前に設定してください。
    /// </summary>
    public class VFFieldBuildHelper : IVFDebugDisplayBuildHelper
    {
        // それぞれのラベルの幅と高さ
        private int LabelWidth = VFDebugWindowBuilder.ScrollViewWidth;
        /// <summary>
        /// Row height in pixels. It is also the spacing between rows and the smallest height a
        /// highlight window gets.
        /// </summary>
        private const int LabelHeight = 66;

        // それぞれのラベルのフォントサイズ
        private const int FontSize = 22;

        // 表示したい値
        private IDictionary<string, Func<object>> DisplayData;

        // 古いハイライトを保持しておく
        private Action DesroyOldHighLight;

        /// <summary>
        /// Title of this display; the debug window manager overwrites it each time it collects its
        /// helpers.
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// Members are passed as NameAndDepth to the row, label, highlight window and highlight
        /// label builders.
        /// </summary>
        private enum Depth
        {
            VFPreferenceViewer,
            VFDebugWindow,
            VFDebugLabel,
            VFHighLightWindow,
            VFHighLightLabel,
        }

        // ハイライトウィンドウの親のサイズを更新するためのデリゲート
        private delegate void SetParentTransform(int height);

        /// <summary>
        /// Keeps the dictionary reference, so entries added before Create runs still become rows.
        /// </summary>
        public VFFieldBuildHelper(IDictionary<string, Func<object>> displayData)
        {
            DisplayData = displayData;
        }

        /// <summary>
        /// フィールドに紐づける値を「フィールド名 = 値」という形式で表示するビルダーのリストを返します
        /// </summary>
        public IList<IVFGameObjectBuilder> Create()
        {
            // Starts so the first row's top edge meets the view's top. With a view height of 400,
            // (400 - 66) / 2 = 167, and that row spans 200 down to 134. The next rows are centred
            // at 101, 35, -31 and so on, in the dictionary's enumeration order.
            float labelPositionY = (VFDebugWindowBuilder.ScrollViewHeight - LabelHeight) / 2;

            IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

            // ラベルにフィールドと値のデータを設定
            foreach (var pair in DisplayData)
            {
                builderList.Add(CreateDebugWindowBuilder(pair, labelPositionY));

                // ラベルを下に下げていく
                // 上から並び替え
                labelPositionY -= LabelHeight;
            }

            return builderList;
        }

        /// <summary>
        /// Builds one row: a button whose three states share the background colour, so it doesn't
        /// change on hover or press, with the value label as its child. The GameObject passed to
        /// the constructor callback is kept so the click handler can parent the highlight window to
        /// this row.
        /// </summary>
        private IVFGameObjectBuilder CreateDebugWindowBuilder(KeyValuePair<string, Func<object>> pair
            , float positionY)
        {
            GameObject debugWindow = null;

            var debugWindowBuilder = new VFButtonBuilder((go) => debugWindow = go);
            debugWindowBuilder.NameAndDepth = (Enum)Depth.VFDebugWindow;
            debugWindowBuilder.Sprite = VFDebugAtlas.Rectangle;
            debugWindowBuilder.SpriteType = UIBasicSprite.Type.Sliced;
            debugWindowBuilder.Width = LabelWidth;
            debugWindowBuilder.Height = LabelHeight; 
            debugWindowBuilder.Normal = VFDebugWindowBuilder.BgColor;
            debugWindowBuilder.Hover = VFDebugWindowBuilder.BgColor;
            debugWindowBuilder.Pressed = VFDebugWindowBuilder.BgColor;
            debugWindowBuilder.Children.Add(CreateLabelBuilder(pair));
            debugWindowBuilder.LocalPosition = new VFPosition(0, positionY, 0);

            // The highlight text is taken at click time, so later value changes do not reach an
            // open highlight.
            debugWindowBuilder.OnClick += () =>
            {
                CreateHighLightDebugWindowBuilder(new VFMessage(ConcatWithEqual(pair)))
                                .Create(debugWindow);
            };
            // DragScrolViewを作り処理できるようにする
            debugWindowBuilder.AddSetting += (gameObject) =>
            {
                // UIDragScrollView lets a drag that starts on a row scroll the surrounding view.
                gameObject.AddComponent<UIDragScrollView>();

                var uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.color = VFDebugWindowBuilder.BgColor;
            };

            return debugWindowBuilder;
        }

        /// <summary>
        /// Each label has its own captured UILabel and last value, so rows never share update
        /// state.
        /// </summary>
        private IVFGameObjectBuilder CreateLabelBuilder(KeyValuePair<string, Func<object>> pair)
        {
            UILabel uiLabel = null;
            // Starts as null, so a getter returning null on the first check skips the update,
            // while any other value sets the text.
            object previousValue = null;

            var labelBuilder = new VFLabelBuilder(gameObject => { uiLabel = gameObject.GetComponent<UILabel>(); });

            labelBuilder.NameAndDepth = (Enum)Depth.VFDebugLabel;
            labelBuilder.Message = new VFMessage(ConcatWithEqual(pair));
            labelBuilder.Alignment = NGUIText.Alignment.Left;
            labelBuilder.Effect = UILabel.Effect.None;
            labelBuilder.FontColor = Color.white;
            labelBuilder.FontSize = FontSize;
            labelBuilder.Height = LabelHeight;
            labelBuilder.Width = LabelWidth;

            // ClampContent keeps long text inside the 66-pixel row; the highlight window is where
            // the full text shows.
            labelBuilder.Overflow = UILabel.Overflow.ClampContent;
            // The check is reference equality on object. A getter returning the same instance
            // skips the update, while a boxed number or a newly built string counts as changed on
            // every call, so the text is set again. The getter runs again to build the text and
            // again to store previousValue.
            labelBuilder.Update += () =>
            {
                // 値が変化してない時は更新をしない
                if (previousValue == pair.Value())
                {
                    return;
                }

                uiLabel.text = ConcatWithEqual(pair);
                previousValue = pair.Value();
            };

            return labelBuilder;
        }

        /// <summary>
        /// Builds the highlight for one click. Calling the stored hook first flags the previous
        /// highlight, whichever row it came from; the hook is then replaced by one for this window.
        /// This leaves at most one highlight per helper unflagged. Its IsDestroy callback reports
        /// the flag, and a click on the highlight sets it too.
        /// </summary>
        private IVFGameObjectBuilder CreateHighLightDebugWindowBuilder(IVFMessage value)
        {
            bool isDestroy = false;
            
            // 古いハイライトウィンドウをDestroyする
            if (DesroyOldHighLight != null)
            {
                DesroyOldHighLight();
            }
            
            // 古いハイライトウィンドウをDestroy出来るようにデリゲートを保持
            DesroyOldHighLight = () =>
            {
                isDestroy = true;
            };

            var debugWindowBuilder = new VFButtonBuilder();
            debugWindowBuilder.NameAndDepth = (Enum)Depth.VFHighLightWindow;
            debugWindowBuilder.Sprite = VFDebugAtlas.Rectangle;
            debugWindowBuilder.SpriteType = UIBasicSprite.Type.Sliced;
            debugWindowBuilder.Width = LabelWidth;
            debugWindowBuilder.Normal = Color.black;
            debugWindowBuilder.Hover = Color.black;
            debugWindowBuilder.Pressed = Color.black;
            debugWindowBuilder.OnClick += () =>
            {
                isDestroy = true;
            };
            debugWindowBuilder.IsDestroy += () =>
            {
                return isDestroy;
            };
            debugWindowBuilder.AddSetting += (gameObject) =>
            {
                // DragScrolViewを作り処理できるようにする
                gameObject.AddComponent<UIDragScrollView>();

                // Fits the highlight to its label. The y position (Height - labelHeight) / 2 keeps
                // the top edge where a window of the builder's Height, centred at 0, would have
                // it. The sprite gets the full row width and the given height.
                SetParentTransform setParentTransform = (labelHeight) =>
                {
                    // 親の座標はサイズを設定したあとも変わらないので式から算出する
                    debugWindowBuilder.LocalPosition
                        = new VFPosition(0, (debugWindowBuilder.Height - labelHeight) / 2, 0);

                    var uiSprite = gameObject.GetComponent<UISprite>();
                    uiSprite.SetDimensions(LabelWidth, labelHeight);
                };

                // Highlightした値を表示するウィンドウを子として追加
                CreateHighLightLabelBuilder(value, setParentTransform).Create(gameObject);
            };

            return debugWindowBuilder;
        }

        private IVFGameObjectBuilder CreateHighLightLabelBuilder(IVFMessage value, SetParentTransform setParentTransform)
        {
            // ResizeHeight lets the label grow to its text's height at the fixed row width; the
            // creation callback then fits the parent window to that height.
            return new VFLabelBuilder(gameObject =>
            {
                // デバッグウィンドウのラベルの高さよりハイライトしたラベルの高さが
                // 大きい場合はそれに変更。他は変更しない。
                var uiLabel = gameObject.GetComponent<UILabel>();
                // A 30-pixel label at scale 1 gives 66, while a 150-pixel label gives 150.
                int height = (int)(uiLabel.localSize.y * gameObject.transform.localScale.y);
                int newHeight =  LabelHeight > height ? LabelHeight : height;
                
                setParentTransform(newHeight);
            })
            {
                NameAndDepth = (Enum)Depth.VFHighLightLabel,
                Message = value,
                Alignment = NGUIText.Alignment.Left,
                Effect = UILabel.Effect.None,
                FontColor = Color.white,
                FontSize = FontSize,
                Width = LabelWidth,
                Overflow = UILabel.Overflow.ResizeHeight
            };
        }

        /// <summary>
        /// Key = Valueの形にして返す
        /// Valueの値がnullの場合は"Null"と表示する
        /// </summary>
        private string ConcatWithEqual(KeyValuePair<string,Func<object>> keyValuePair)
        {
            // The getter is called each time; e.g. key "hp" with a getter returning 10 gives "hp =
            // 10".
            return keyValuePair.Key + " = " + (keyValuePair.Value() ?? "Null");
        }
    }
}
