using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// ドラムスクロール を作るヘルパー.
/// </summary>
public static class DrumScrollBuildHelper
{

    #region Members

    /// <summary>
    /// スクロールの回転の最大角度.
    /// </summary>
    private const float MAX_ANGLE = 105f;

    /// <summary>
    /// スクロールの回転の最小角度.
    /// </summary>
    private const float MIN_ANGLE = -105f;

    #endregion

    #region Enumerations

    /// <summary>
    /// 選択肢のBuilder.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// 選択肢の背景のぼかし.
        /// </summary>
        LabelBase,

        /// <summary>
        /// 選択肢の文字.
        /// </summary>
        Label,
    }

    #endregion

    #region Variables

    /// <summary>
    /// スクロールビュー.
    /// </summary>
    public static GameObject scroll;

    #endregion


    #region Methods

    /// <summary>
    /// VFGameObjectBuilder を作成して返す.
    /// </summary>
    /// <param name="choiceList">選択肢の文言リスト</param>
    /// <param name="position">位置</param>
    /// <param name="onCenter">中央に移動後に呼ぶ処理</param>
    /// <returns>ドラムスクロールの VFGameObjectBuilder </returns>
    public static IVFGameObjectBuilder Create(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {

        // 選択肢が、空だったら、null を返して、 終了
        if (choiceList.Count == 0)
        {
            // An empty list yields null rather than a builder, so callers must check the result
            // before adding it to a parent.
            return null;
        }

        // 選択肢の Builder
        IVFGameObjectBuilder builder = CreateDrumScrollBuilder(choiceList, position, onCenter);
        return builder;
    }

    /// <summary>
    /// ドラムスクロール の VFGameObjectBuilder を作成して返す.
    /// </summary>
    /// <param name="choiceList">選択肢の文言リスト</param>
    /// <param name="position">位置</param>
    /// <param name="onCenter">中央に移動後に呼ぶ処理</param>
    /// <returns>選択肢の VFGameObjectBuilder </returns>
    private static IVFGameObjectBuilder CreateDrumScrollBuilder(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {

        // 選択しているかラベルのインデックス
        int ChoiceIndex = 0;

        // ラベルのオブジェクトリスト
        List<GameObject> ChoiceObjectList = new List<GameObject>();

        // CenterOnChild
        UICenterOnChild centerOnChild = null;

        // 選択肢の ラベルの Builder の リストのコールバック
        Action<GameObject> callback = (gameObject =>
        {
            // Each row base adds itself here when built. IndexOf in onCenter and the loop in
            // setTextBold treat a row's position in this list as its choice index, so the list
            // must fill in the same order as choiceList.
            ChoiceObjectList.Add(gameObject);
        });

        // ScrollView
        VFScrollViewBuilder builder = new VFScrollViewBuilder(gameObject =>
        {
            // The static field is overwritten by each drum scroll that gets built, so it always
            // refers to the most recently built one.
            scroll = gameObject;
            // 初期の位置を設定
            setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);

            // CenterOnChild を取得
            centerOnChild = gameObject.GetComponent<UICenterOnChild>();
            // Sets the spring strength used when UICenterOnChild snaps the nearest row to the
            // centre.
            centerOnChild.springStrength = 20f;
            // Center に移動した時の処理
            centerOnChild.onCenter = delegate(GameObject centerObject)
            {
                // 現在のインデックスを 取得
                int index = ChoiceObjectList.IndexOf(centerObject);

                // 現在のインデックスと 同じだったら 終了
                if (ChoiceIndex == index)
                {
                    // Re-centring the same row does not call onCenter again. If the centred object
                    // is not in the list, IndexOf returns -1, which is then passed to onCenter,
                    // and no row is bolded.
                    return;
                }

                // 現在のインデックスを更新
                ChoiceIndex = index;

                // 中央に移動後に処理
                onCenter(ChoiceIndex);

                // Bold にする
                setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);
            };

        });

        // 初同期化
        onCenter(ChoiceIndex);

        // The onCenter(0) call above runs while the builder is being assembled, before any
        // GameObject exists, so the caller starts with the first choice selected.
        builder.NameAndDepth = PanelDepth.StorySelectionChoiceScrollView;
        builder.Name = "DrumScroll";
        // The 140-high viewport shows about 2.7 rows, because rows are spaced 52 apart (140 / 52).
        builder.Width = 480;
        builder.Height = 140;
        builder.LocalPosition = position;
        builder.Softness = new Vector2(4, 20);
        // Dragging stays enabled even when all rows fit. For example, two rows span 52 + 70 = 122,
        // which fits inside 140.
        builder.DisableDragIfFits = false;
        builder.Movement = UIScrollView.Movement.Vertical;
        // The constructor action above fetches UICenterOnChild with GetComponent, so it finds the
        // component only if it has been added by then.
        builder.AddSetting += gameObject => {
            // 中央移動のスクリプト追加
            gameObject.AddComponent<UICenterOnChild>();
             
        };

        int i = 0;
        // 選択肢ラベルの Builder を生成
        foreach (IVFMessage text in choiceList)
        {
            // The first row (i = 0) gets no base sprite. Every later row uses the sliced
            // ChoicePanelBase.
            bool isBaseSpriteExist = i != 0;
            // 選択肢のラベルの Builder をスクロールビューの子供に追加
            builder.Children.Add(CreateDrumLabelBaseBuilder(text, i, isBaseSpriteExist,callback));

            i++;
        }

        return builder;
    }

    /// <summary>
    /// ドラムスクロールのラベルの土台を作成して、返す.
    /// </summary>
    /// <param name="text">表示する文言</param>
    /// <param name="index">インデックス</param>
    /// <param name="isBaseSpriteExist">土台のスプライト</param>
    /// <param name="callback">コールバック</param>
    /// <returns>VFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateDrumLabelBaseBuilder(IVFMessage text, int index, bool isBaseSpriteExist, Action<GameObject> callback)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject => {
            // 土台のオブジェクトをコールバックで渡す
            callback(gameObject);
        });

        if (isBaseSpriteExist)
        {
            builder.Sprite = StorySelectionAtlas.ChoicePanelBase;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }

        builder.Width = 480;
        builder.Height = 70;
        // Rows step down 52 units each: index 0 at y=0, 1 at -52, 2 at -104. With 70-high rows,
        // neighbours overlap by 18.
        builder.LocalPosition = new VFPosition(0, -52 * index);
        builder.NameAndDepth = Depth.LabelBase;

        // UIDragScrollView on each row lets dragging a row move the parent scroll view.
        builder.AddSetting += gameObject => {
            // ドラック可能スクリプト追加
            gameObject.AddComponent<UIDragScrollView>();
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            // The collider is resized to the row's 480x70, so the drag hit area matches the row.
            collider.size = new Vector3(builder.Width, builder.Height, 1);
        };

        // The label is the row's first child, which setTextBold reads with GetChild(0).
        builder.Children.Add(CreateDrumLabelBuilder(text));

        return builder;
    }

    /// <summary>
    /// ドラムスクロールのラベルを作成して、返す.
    /// </summary>
    /// <param name="text">ラベルの文字</param>
    /// <returns>VFLabelBuilder</returns>
    private static IVFGameObjectBuilder CreateDrumLabelBuilder(IVFMessage text)
    {
        // ScrollView
        UIScrollView scrollView = null;
        // Panel の Clip,Offset
        Vector2 offset = Vector2.zero;
        // Label
        UILabel label = null;

        // The parent scroll view, the label and the starting clipOffset are captured once, when
        // the label is built.
        VFLabelBuilder builder = new VFLabelBuilder(gameObject => {
            scrollView = gameObject.GetComponentInParent<UIScrollView>();
            label = gameObject.GetComponent<UILabel>();
            // ScrollView の clipOffset を取得
            offset = scrollView.panel.clipOffset;
        });
        builder.Message = text;
        // The GameObject is named after the message text.
        builder.Name = text.Message;
        builder.Depth = 1;
        builder.Width = 480;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(0, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        // Runs on every update, but recomputes only when the clip offset has changed since the
        // last recorded value. Until the first scroll movement, labels keep their default rotation
        // and alpha.
        builder.Update += () => {

            // 前回から ビューポートが動いていないかったら 処理をスキップ
            if (scrollView.panel.clipOffset == offset)
            {
                return;
            }

            Vector3[] corners = scrollView.panel.worldCorners;
            // In NGUI, worldCorners[0] is bottom-left and [2] is top-right, so their midpoint is
            // the viewport centre in world space.
            Vector3 center = (corners[2] + corners[0]) * 0.5f;

            // 見えてる選択肢ラベルと中央の選択肢ラベルとのY座標の差分
            float diffY = label.transform.position.y - center.y;

            // 回転角度と透明度をワールド座標で決定
            label.transform.rotation = calcAngle(diffY);
            // Both rotation and alpha come from the same world-space distance, so a label tilts
            // further and fades more the farther it is from the centre.
            label.alpha = calcAlpha(diffY);

            // 前回の offset を 取得
            offset = scrollView.panel.clipOffset;
        };
        return builder;
    }


    /// <summary>
    /// 回転角度を求める.
    /// </summary>
    /// <param name="diffY">中央の選択肢ラベルとのY座標の差分</param>
    /// <returns>回転角度</returns>
    private static Quaternion calcAngle(float diffY)
    {
        // 差分で回転の角度を出し、最大値 105度,最小値 -105度 とする。
        float angle = diffY * MAX_ANGLE / 0.25f;
        // The angle is diffY times 420 (105 / 0.25), clamped to ±105. For example, diffY 0.1 gives
        // 42 degrees, and diffY 0.3 gives 126, which clamps to 105.
        Vector3 vector = new Vector3(Mathf.Clamp(angle, MIN_ANGLE, MAX_ANGLE), 0, 0);
        // スクロールする選択肢ラベルの回転角度を計算し変更
        return Quaternion.Euler(vector);
    }

    /// <summary>
    /// 透明度を求める.
    /// </summary>
    /// <param name="diffY">中央の選択肢ラベルとのY座標の差分</param>
    /// <returns>透明度</returns>
    private static float calcAlpha(float diffY)
    {
        // 透明度
        float alpha = 1 - (Mathf.Abs(diffY) / 0.25f);
        // Alpha is 1 at the centre, 0.6 at diffY 0.1 and 0 at 0.25. Beyond 0.25 it goes negative,
        // and the value is returned unchanged.
        return alpha;
    }

    /// <summary>
    /// 選択しているかラベルを太文字にすると、
    /// 太文字ではないラベルを 戻す 処理.
    /// </summary>
    /// <param name="objectList">ラベルのオブジェクトリスト</param>
    /// <param name="choiceList">ラベルの文字リスト</param>
    /// <param name="index">選択しているかラベルのインデックス</param>
    private static void setTextBold(List<GameObject> objectList, IList<IVFMessage> choiceList, int index)
    {

        GameObject label = null;

        // choiceList is read with the same index as objectList, so it must hold at least as many
        // entries as rows have been built.
        for (int i = 0; i < objectList.Count; i++)
        {

            // ラベルのオブジェクトを取得
            label = objectList[i].transform.GetChild(0).gameObject;

            // UILabel の 取得
            UILabel text = label.GetComponent<UILabel>();

            // The "[b]" prefix is NGUI bold markup for the selected row. Every other row gets
            // plain text, which removes bold from the previously selected row.
            if (i == index)
            {
                // 太文字を付け加える
                text.text = "[b]" + choiceList[i].Message;
            }
            else
            {
                // 文言のみを設定
                text.text = choiceList[i].Message;
            }

            // 色を黒にする
            text.color = Color.black;

        }
    }

    /// <summary>
    /// ドラムスクロールのコールバック.
    /// </summary>
    /// <param name="index">インデックス</param>
    public delegate void DrumScrollOnCenter(int index);

    private delegate float DiffYDelegate();

    #endregion
}
