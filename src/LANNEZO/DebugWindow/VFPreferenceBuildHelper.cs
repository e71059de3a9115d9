/*
 * Builds a debug-window page that lists every key/value pair from AbstractVFPrefs.CacheArray,
 * sorted by key, one row per pair stacked downward, plus an invisible watcher object. Create fills
 * PrefsCacheArray first, then builds the rows and the watcher. On each frame the watcher's Update
 * moves the Status field through Idle, Destroy and ReCreate whenever the number of cached pairs
 * changes. Rows read that same Status to destroy themselves. ChildrenCount goes up when a row
 * background is created and down in its AfterDestroy, and it tells the watcher when rebuilding may
 * start. Clicking a row opens a black highlight window under it showing the full text, with the
 * label growing to fit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// <see cref="AbstractVFPrefs"/> に存在する <see cref="AbstractVFPrefs.CacheArray"/> を表示する <see cref="IVFGameObjectBuilder"/> を 生成するクラス
    /// </summary>
    public class VFPreferenceBuildHelper : IVFDebugDisplayBuildHelper
    {
        #region 列挙型
        /// <summary>
        /// States of the rebuild cycle: Idle watches for a change in the number of pairs, Destroy
        /// waits until every row has gone, and ReCreate builds the rows again and returns to Idle.
        /// </summary>
        private enum Status
        {
            Idle,
            Destroy,
            ReCreate
        }

        /// <summary>
        /// Each member is passed as NameAndDepth to one kind of object built here; declaration
        /// order gives values from 0 for the watcher up to 4 for the highlight label.
        /// </summary>
        private enum Depth
        {
            VFPreferenceViewer,
            VFDebugWindow,
            VFDebugLabel,
            VFHighLightWindow,
            VFHighLightLabel
        }
        #endregion
        #region 宣言
        private const string _Name = "プリファレンス";

        /// <summary>
        /// Height of one row in pixels; it is also the step between rows and the minimum height of
        /// a highlight window.
        /// </summary>
        private const int LabelHeight = 66;

        private const int FontSize = 22;

        /// <summary>
        /// Sorted snapshot that the rows index into; null until Create runs, and replaced whenever
        /// the watcher sees a different count.
        /// </summary>
        private KeyValuePair<string, string>[] PrefsCacheArray;

        /// <summary>
        /// Flags the currently open highlight window for destruction; replaced each time a new
        /// highlight is built.
        /// </summary>
        private System.Action DesroyOldHighLight;

        private Status CurrentStatus;

        /// <summary>
        /// Number of row backgrounds currently alive; the Destroy state waits for this to reach
        /// zero.
        /// </summary>
        private int ChildrenCount;

        /// <summary>
        /// Rows, labels and highlights all take the full scroll view width.
        /// </summary>
        private int LabelWidth = VFDebugWindowBuilder.ScrollViewWidth;
        #endregion
        #region プロパティ
        #endregion
        #region プロパティオーバーライド
        public string Name
        {
            get { return _Name; }
        }
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFPreferenceBuildHelper()
        {
        }
        #endregion
        #region メソッド
        #endregion
        #region メソッドオーバーライド
        public IList<IVFGameObjectBuilder> Create()
        {
            // Must be set before CreatePreferenceBuilderList, which iterates this array.
            PrefsCacheArray = GetPrefsCache();

            // The rows come first in the list and the watcher last; Status is reset to Idle before
            // the watcher is built, so its first Update only compares counts.
            List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

            // プリファレンス作成
            builderList.AddRange(this.CreatePreferenceBuilderList());

            // 更新チェッカー
            CurrentStatus = Status.Idle;

            // 更新監視
            builderList.Add(this.CreateWatcherObject());

            return builderList;
        }
        #endregion

        #region 更新監視
        /// <summary>
        /// <see cref="Status"/> を監視し、更新を行う <see cref="IVFGameObjectBuilder"/> を生成
        /// </summary>
        /// <returns><see cref="IVFGameObjectBuilder"/></returns>
        private IVFGameObjectBuilder CreateWatcherObject()
        {
            VFGameObjectBuilder builder = new VFGameObjectBuilder();
            builder.NameAndDepth = Depth.VFPreferenceViewer;
            builder.UpdatePosition += () =>
            {
                // Parent is the object the watcher was created under; it must carry a UIPanel,
                // whose clipOffset.y becomes the watcher's y so it moves with the scrolled
                // content.
                UIPanel panel = builder.Parent.GetComponent<UIPanel>();
                return new VFPosition(0, panel.clipOffset.y, 0);
            };

            builder.Update += () =>
            {
                switch (CurrentStatus)
                {
                    // Only a change in the number of pairs starts a rebuild; a changed value at an
                    // existing position is picked up by each row label's own Update instead.
                    // Example: the snapshot holds 5 pairs and the store now holds 6, so the
                    // snapshot is replaced and the state moves to Destroy.
                    case Status.Idle:
                        // 追加削除監視
                        if (PrefsCacheArray != null && PrefsCacheArray.Length != this.GetPrefsCache().Length)
                        {
                            PrefsCacheArray = GetPrefsCache();
                            CurrentStatus = Status.Destroy;
                        }
                        break;

                    // While the state is Destroy, every row's IsDestroy returns true; this case
                    // only waits, checking again on each Update.
                    case Status.Destroy:
                        // 破壊し終わるまで待機
                        if (ChildrenCount <= 0)
                        {
                            // Needs every row's AfterDestroy to have
                            // run.
                            CurrentStatus = Status.ReCreate;
                        }
                        break;

                    // Rows are rebuilt from the new snapshot and created directly under the
                    // watcher's parent, then the cycle returns to Idle within the same Update.
                    case Status.ReCreate:
                        // 再生成
                        foreach (IVFGameObjectBuilder childBuilder in this.CreatePreferenceBuilderList())
                        {
                            childBuilder.Create(builder.Parent);
                        }
                        CurrentStatus = Status.Idle;
                        break;
                }
            };

            return builder;
        }
        /// <summary>
        /// プリファレンスの <see cref="IVFGameObjectBuilder"/> コレクションを生成
        /// </summary>
        /// <returns><see cref="IVFGameObjectBuilder"/> コレクション</returns>
        private IList<IVFGameObjectBuilder> CreatePreferenceBuilderList()
        {
            // Rows start at the top of the scroll view and each one is 66 lower than the last.
            // Example: if ScrollViewHeight were 600, the first row centre is at (600 - 66) / 2 =
            // 267, then 201, 135 and so on. The index ties each label to its slot in the snapshot.
            int index = 0;
            float positionY = (VFDebugWindowBuilder.ScrollViewHeight - LabelHeight) / 2;

            IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

            // An empty snapshot yields an empty list; a null one throws, which is why Create sets
            // it first.
            foreach (KeyValuePair<string, string> keyValuePair in this.PrefsCacheArray)
            {
                list.Add(this.CreateLabelBackgroundBuilder(keyValuePair, index, positionY));

                positionY -= LabelHeight;
                index++;
            }

            return list;
        }
        private KeyValuePair<string, string>[] GetPrefsCache()
        {
            // Array.Sort reorders the array instance it is given, so the array returned by
            // CacheArray is itself left sorted by key.
            var cacheArray = AbstractVFPrefs.CacheArray;

            Array.Sort(cacheArray, delegate(KeyValuePair<string, string> keyValuePair, KeyValuePair<string, string> nextKeyValuePair)
            {
                // string.CompareTo uses a culture-sensitive comparison; a null key in the first
                // argument throws.
                return keyValuePair.Key.CompareTo(nextKeyValuePair.Key);
            });

            return cacheArray;
        }
        /// <summary>
        /// ラベルを含む背景の <see cref="IVFGameObjectBuilder"/> を生成
        /// </summary>
        /// <returns>ラベルを含む背景の <see cref="IVFGameObjectBuilder"/></returns>
        private IVFGameObjectBuilder CreateLabelBackgroundBuilder(KeyValuePair<string, string> keyValuePair, int index, float positionY)
        {
            // Filled by the creation callback with the row's GameObject, so a click can attach the
            // highlight to it.
            GameObject labelBackground = null;

            VFButtonBuilder builder = new VFButtonBuilder(delegate(GameObject gameObject)
            {
                labelBackground = gameObject;
                // Counted here on creation and uncounted in AfterDestroy; the watcher's Destroy
                // state relies on these two staying paired.
                ChildrenCount++;
            });
            builder.NameAndDepth = Depth.VFDebugWindow;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = LabelWidth;
            builder.Height = LabelHeight;
            // All three button states share the window background colour, so a row does not change
            // colour on hover or press.
            builder.Normal = VFDebugWindowBuilder.BgColor;
            builder.Hover = VFDebugWindowBuilder.BgColor;
            builder.Pressed = VFDebugWindowBuilder.BgColor;

            // The label is a child of the background and has the same width and height.
            builder.Children.Add(this.CreateLabelBuilder(keyValuePair, index));

            builder.LocalPosition = new VFPosition(0, positionY, 0);

            builder.OnClick += () =>
            {
                // The highlight text is built from the pair captured when this row was built, not
                // from the live PrefsCacheArray entry that the row label follows.
                this.CreateHighLightDebugWindowBuilder(new VFMessage(this.ConcatWithEqual(keyValuePair))).Create(labelBackground);
            };
            builder.AddSetting += delegate(GameObject gameObject)
            {
                // ドラッグのイベントを付加
                gameObject.AddComponent<UIDragScrollView>();
            };

            // Every row answers true while the watcher is in Destroy, so all rows go together.
            builder.IsDestroy += () =>
            {
                return CurrentStatus == Status.Destroy;
            };

            builder.AfterDestroy += () =>
            {
                ChildrenCount--;
            };

            return builder;
        }
        /// <summary>
        /// ラベルの <see cref="IVFGameObjectBuilder"/> を生成
        /// </summary>
        /// <param name="keyValuePair"><see cref="KeyValuePair{TKey,TValue}"/></param>
        /// <param name="index">インデックス</param>
        /// <returns>ラベルの <see cref="IVFGameObjectBuilder"/></returns>
        private IVFGameObjectBuilder CreateLabelBuilder(KeyValuePair<string, string> keyValuePair, int index)
        {
            // uiLabel and cacheValue are captured by this row's closures and keep their values
            // across Update calls.
            UILabel uiLabel = null;

            string cacheValue = null;

            VFLabelBuilder builder = new VFLabelBuilder(delegate(GameObject gameObject)
            {
                uiLabel = gameObject.GetComponent<UILabel>();
            });
            builder.NameAndDepth = Depth.VFDebugLabel;
            builder.Message = new VFMessage(this.ConcatWithEqual(keyValuePair));
            builder.Alignment = NGUIText.Alignment.Left;
            builder.Effect = UILabel.Effect.None;
            builder.FontColor = Color.white;
            builder.FontSize = FontSize;
            builder.Height = LabelHeight;
            builder.Width = LabelWidth;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.Update += delegate()
            {
                // The label follows whatever pair now sits at its index, so rows refresh without a
                // rebuild when a value changes. An index past the end of a shortened snapshot is
                // skipped until the watcher rebuilds the rows.
                if (this.PrefsCacheArray == null || index >= this.PrefsCacheArray.Length)
                    return;

                // cacheValue starts null, so the first Update with a non-null value writes the
                // text; after that the label is touched only when the value differs.
                if (PrefsCacheArray[index].Value == cacheValue)
                    return;

                uiLabel.text = this.ConcatWithEqual(PrefsCacheArray[index]);

                cacheValue = PrefsCacheArray[index].Value;
            };

            return builder;
        }
        #endregion

        #region ハイライトウィンドウ
        /// <summary>
        /// ハイライトウィンドウの <see cref="IVFGameObjectBuilder"/> を生成
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>ハイライトウィンドウの <see cref="IVFGameObjectBuilder"/></returns>
        private IVFGameObjectBuilder CreateHighLightDebugWindowBuilder(IVFMessage value)
        {
            // Captured by the closures below; once it is true, IsDestroy reports this highlight
            // for destruction.
            bool isDestroy = false;

            // Opening a new highlight first flags the previous one, then installs this one's flag
            // setter in its place.
            if (DesroyOldHighLight != null)
                DesroyOldHighLight();

            DesroyOldHighLight = delegate
            {
                isDestroy = true;
            };

            VFButtonBuilder builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.VFHighLightWindow;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = LabelWidth;
            builder.Height = LabelHeight;
            // Black in all three states sets the highlight apart from the rows.
            builder.Normal = Color.black;
            builder.Hover = Color.black;
            builder.Pressed = Color.black;

            builder.OnClick += () =>
            {
                // Clicking the highlight closes it.
                isDestroy = true;
            };

            builder.IsDestroy += () =>
            {
                return isDestroy;
            };

            builder.AddSetting += (GameObject gameObject) =>
            {
                // ドラッグのイベントを付加
                gameObject.AddComponent<UIDragScrollView>();

                // Given the final label height, this moves the window so its top edge lines up
                // with the row's top edge and resizes the sprite to that height. Example: a label
                // height of 120 gives y = (66 - 120) / 2 = -27, so the 120-high window spans from
                // 33 down to -87 around the row centre, while the row spans 33 to -33.
                SetParentTransform setParentTransform = delegate(int labelHeight)
                {
                    builder.LocalPosition = new VFPosition(0, (builder.Height - labelHeight) / 2, 0);

                    UISprite sprite = gameObject.GetComponent<UISprite>();
                    sprite.SetDimensions(LabelWidth, labelHeight);
                };

                // The label is created as a child of the window during the window's setup, and the
                // label's creation callback calls back into setParentTransform.
                this.CreateHighLightLabelBuilder(value, setParentTransform).Create(gameObject);
            };

            return builder;
        }
        /// <summary>
        /// ハイライトウィンドウ内に表示される値の <see cref="IVFGameObjectBuilder"/> を生成
        /// </summary>
        /// <param name="value">表示する値</param>
        /// <param name="setParentTransform"><see cref="SetParentTransform"/></param>
        /// <returns>ハイライトウィンドウ内に表示される値の <see cref="IVFGameObjectBuilder"/></returns>
        private IVFGameObjectBuilder CreateHighLightLabelBuilder(IVFMessage value, SetParentTransform setParentTransform)
        {
            VFLabelBuilder builder = new VFLabelBuilder(delegate(GameObject gameObject)
            {
                // ラベルの サイズを取得
                UILabel uiLabel = gameObject.GetComponent<UILabel>();
                // Height on screen: NGUI's local size times the vertical scale.
                int labelCacheHeight = (int)(uiLabel.localSize.y * gameObject.transform.localScale.y);

                // Never shorter than one row: a one-line label 30 high still gives a window 66
                // high.
                int height = LabelHeight > labelCacheHeight ? LabelHeight : labelCacheHeight;

                setParentTransform.Invoke(height);
            });
            builder.NameAndDepth = Depth.VFHighLightLabel;
            builder.Message = value;
            builder.Alignment = NGUIText.Alignment.Left;
            builder.Effect = UILabel.Effect.None;
            builder.FontColor = Color.white;
            builder.FontSize = FontSize;
            builder.Width = LabelWidth;
            // ResizeHeight lets the label grow for long text instead of clamping it, which is why
            // no Height is set here.
            builder.Overflow = UILabel.Overflow.ResizeHeight;

            return builder;
        }
        #endregion

        private string ConcatWithEqual(KeyValuePair<string, string> keyValuePair)
        {
            // Example: key "volume" and value "0.5" give "volume = 0.5".
            return keyValuePair.Key + " = " + keyValuePair.Value;
        }

        /// <summary>
        /// Callback from the highlight label to its window, carrying the height the window should
        /// take.
        /// </summary>
        private delegate void SetParentTransform(int height);
    }
}
