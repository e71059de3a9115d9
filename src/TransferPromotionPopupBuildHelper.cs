/*
 * Shows a popup urging the player to register for data transfer, with a register button and a
 * later button. Each popup gets its own local isExist flag. Both buttons call the close action
 * that clears it, the panel's IsDestroy predicate then removes the panel, and after that the
 * optional callback runs. Passing a callback marks the popup as shown from My Page. The register
 * button reports that in an analytics event before opening the transfer selection popup, and the
 * flag is reset once the panel is destroyed.
 */
using Fabric.Answers;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// データ引き継ぎ促しポップアップ作成
/// </summary>
public static class TransferPromotionPopupBuildHelper
{
    /// <summary>
    /// 階層の深さ。
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスク。
        /// </summary>
        Mask,
        /// <summary>
        /// 背景。
        /// </summary>
        Background,
        /// <summary>
        /// キャラ（ナイト右）。
        /// </summary>
        CharmKnigtRight,
        /// <summary>
        /// ボタン。
        /// </summary>
        Button,
    }

    /// <summary>
    /// データ引き継ぎ促しの表示箇所
    /// </summary>
    private enum TransferDisplayPoint
    {
        /// <summary>
        /// トップ画面
        /// </summary>
        Top,
        /// <summary>
        /// マイページ
        /// </summary>
        MyPage
    }

    /// <summary>
    /// Static, so it describes whichever popup was created last; Create sets it when a callback is
    /// given, and AfterDestroy clears it.
    /// </summary>
    private static bool IsMypagePopup = false;

    /// <summary>
    /// データ引き継ぎポップアップを作成する
    /// </summary>
    public static void Create(System.Action afterClosePopup = null)
    {
        // A null callback means the top screen; the flag is then left as it is, so it stays false
        // unless another popup created with a callback has not yet been destroyed.
        if (afterClosePopup != null)
        {
            IsMypagePopup = true;
        }
        CreatePanel(afterClosePopup).Create(null);
    }

    /// <summary>
    /// パネルを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup = null)
    {
        // この機能を使ってるページから直接的にポップアップを消させる
        bool isExist = true;
        // Shared by both buttons; it only flips isExist, and the panel is removed when its
        // IsDestroy predicate is next checked.
        System.Action close = () => { isExist = false; };

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close));

        // 親が消えたら、あるいは自分が外部から消されたら、ポップアップを消去する
        builder.IsDestroy += () => isExist == false;

        // Runs after removal, whichever button closed the popup: it calls the caller's callback,
        // if any, then clears IsMypagePopup.
        builder.AfterDestroy += () =>
        {
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }
            IsMypagePopup = false;
        };
        
        return builder;
    }

    /// <summary>
    /// マスクを作成する
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// 背景を作成する
    /// </summary>
    private static VFGameObjectBuilder CreateBackground(System.Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgTransferPromotionPopup,
            LocalPosition = new VFPosition(1, -24.5f, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCharmKnigtRight(),
                CreateRegisterButton(close),
                CreateLaterButton(close)
            }
        };
    }

    /// <summary>
    /// キャラ（ナイト右）を作成する
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtRight()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
            LocalPosition = new VFPosition(146.5f, 213f, 0f),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// 引き継ぎ登録ボタンを作成する
    /// </summary>
    private static VFButtonBuilder CreateRegisterButton(System.Action closeEvent)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = PopUpAtlas.TransferPromotionButtonYes;
        builder.LocalPosition = new VFPosition(-69, -180.5f, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // アナリティクスイベント発行
            string AnalyticsInfo = "TransferPromotion";
            Dictionary<string, object> AnalyticsAttributes = new Dictionary<string, object>();
            // Enum.GetName yields "MyPage" or "Top" as the DisplayPoint value.
            AnalyticsAttributes.Add("DisplayPoint", IsMypagePopup
                                                    ? System.Enum.GetName(typeof(TransferDisplayPoint), TransferDisplayPoint.MyPage)
                                                    : System.Enum.GetName(typeof(TransferDisplayPoint), TransferDisplayPoint.Top));
            Answers.LogCustom(AnalyticsInfo, AnalyticsAttributes);

            // 作成する
            closeEvent();
            // The promotion popup is closed before the transfer selection popup is built.
            TrasferSelectionBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// 引き継ぎ登録しないボタンを作成を作成する
    /// </summary>
    private static VFButtonBuilder CreateLaterButton(System.Action closeEvent)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = PopUpAtlas.TransferPromotionButtonNo;
        builder.LocalPosition = new VFPosition(74, -180.5f, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // The later button only closes; the callback passed to Create still runs from
        // AfterDestroy.
        builder.OnClick += closeEvent;

        return builder;
    }
}
