/*
 * Builds and immediately shows a popup that displays one downloaded texture over a full-screen
 * mask, either placed directly on the background or inside a scroll view. Create stores the
 * texture in a static field that the builders read, so it must be set before CreatePanel runs, and
 * each later call replaces it. Closing works through a local flag: the × button's action sets it
 * and the panel's IsDestroy predicate returns it. SessionManager.UserStatus.SubmissionFlag chooses
 * between the two layouts.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントの流れ、ポップアップ
/// </summary>
public static class EventRouteDetailPopupBuildHelper
{
    /// <summary>
    /// 図鑑に表示するテクスチャ
    /// </summary>
    private static DlTexture Texture;

    /// <summary>
    /// スクロールビューの高さ
    /// </summary>
    private static int ScrollViewHeight = 620;

    /// <summary>
    /// パネルを生成する。
    /// </summary>
    public static void Create(DlTexture texture)
    {
        Texture = texture;

        // パネル生成
        CreatePanel().Create();
    }

    /// <summary>
    /// パネル
    /// </summary>
    /// <returns></returns>
    private static IVFPanelBuilder CreatePanel()
    {
        // The flag is captured by both panelCloseAction and the IsDestroy lambda; each CreatePanel
        // call makes a new flag, so every popup has its own.
        bool isPanelDestroy = false;
        Action panelCloseAction = () =>
        {
            isPanelDestroy = true;
        };

        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.StoryMapAlbum,
            IsDestroy = () => isPanelDestroy,
            Children =
            {
                CreateMaskBuilder(),
                CreateBackgroundBuilder(panelCloseAction),
            },
        };
    }

    /// <summary>
    /// 背景画像。
    /// </summary>
    /// <param name="panelCloseAction">パネルを閉じるアクション。“×”ボタンのタップで実行する</param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action panelCloseAction)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.Sprite = StoryMapAtlas.CharDetailBackground;
        builder.NameAndDepth = Depth.Background;

        // アニメーション
        builder.Animation = new PopupAnimation();

        // With SubmissionFlag set, the texture sits directly on the background, which is raised 10
        // units; otherwise the background stays at y 0 and the texture goes into a 400 by 620
        // scroll view.
        if (SessionManager.UserStatus.SubmissionFlag)
        {
            builder.LocalPosition = new VFPosition(-2, 10f);
            builder.Children.Add(CreateCharaDetailBuilder());
        }
        else
        {
            builder.LocalPosition = new VFPosition(-2, 0f);

            // ScrollView生成
            builder.Children.Add(CreateScrollView());
        }

        // ×ボタン
        builder.Children.Add(CreateCloseButtonBuilder(panelCloseAction));

        return builder;
    }

    /// <summary>
    /// ×ボタン生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(0f, -353f, 0f);
        builder.NameAndDepth = Depth.CloseButton;

        builder.SE = ResourceSE.SE_02;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate()
        {
            // Only sets the shared flag read by IsDestroy; nothing is destroyed inside this
            // handler.
            panelCloseAction();
        };

        return builder;
    }
    /// <summary>
    /// キャラ詳細を生成する
    /// </summary>
    /// <returns>生成したキャラ詳細</returns>
    private static IVFGameObjectBuilder CreateCharaDetailBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.LocalPosition = new VFPosition(-2, 0f);
        builder.NameAndDepth = Depth.DetailTexture;
        builder.Texture = Texture;

        return builder;
    }
    /// <summary>
    /// マスク画像。
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);

        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        // A sliced sprite stretched to ScreenUtil's mask size keeps its border slices unscaled
        // while covering the area under the popup, which sits at a higher depth.
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;

        return builder;
    }

    /// <summary>
    /// ScrollViewの生成
    /// </summary>
    /// <returns>生成したScrollView</returns>
    private static IVFPanelBuilder CreateScrollView()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapAlbumDetail;
        builder.Width = 400;
        builder.Height = ScrollViewHeight;
        builder.LocalPosition = new VFPosition(-2, 0f, 0f);

        // NGUI disables dragging when the texture fits within the 620-high view; when it is
        // taller, Momentum keeps it scrolling briefly after release.
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.Children.Add(CreateScrollTexture());

        return builder;
    }

    /// <summary>
    /// 図鑑テクスチャ生成
    /// </summary>
    /// <returns>生成したイラスト</returns>
    private static IVFGameObjectBuilder CreateScrollTexture()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        // Depth comes from ShopDepth.Icon, not this helper's Depth enum.
        builder.NameAndDepth = ShopDepth.Icon;
        builder.Texture = Texture;
        builder.LocalPosition = new VFPosition(0f, 0f);

        return builder;
    }

    /// <summary>
    /// パネル内の各要素の深さを管理する列挙型
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Draw order of the popup's children, from the mask at 0 up to the detail texture at 3.
        /// </summary>
        Mask = 0,
        Background = 1,
        CloseButton = 2,
        DetailTexture = 3
    }
}
