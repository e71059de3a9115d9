/*
 * Builds the status popup in two stages around a server fetch. Create resets the shared static
 * flags, saves the event episode id and builds the mask panel at once, which holds the background
 * panel and the close button. It then runs the doubt-part DAO, whose callback hands the list to
 * DoubtThreeStatusPopupDoubtPartBuildHelper. The callback also builds the parts panel under the
 * GameObject that the background panel's AddSetting stored. The public static flags are shared
 * with the parts helper: IsPopupMaskPanelDestroy closes every panel that checks it, while
 * IsUpdatePartsDestroy rebuilds only the parts.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
///     ステータスポップアップ
/// </summary>
public static class DoubtThreeStatusPopupBuildHelper
{
    /// <summary>
    ///     マスク削除フラグ
    /// </summary>
    public static bool IsPopupMaskPanelDestroy;

    /// <summary>
    ///     疑惑パーツマスク削除フラグ
    /// </summary>
    public static bool IsUpdatePartsDestroy;

    /// <summary>
    ///     間接話数保存
    /// </summary>
    public static int ReservedEventEpisodeId;

    /// <summary>
    ///     パーツ取得状況
    /// </summary>
    private static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;

    /// <summary>
    ///     親GameObject
    /// </summary>
    public static GameObject PopupBasePanelGameObject = null;

    /// <summary>
    ///     階層
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        CloseButton
    }

    /// <summary>
    ///     生成
    /// </summary>
    public static void Create()
    {
        //Status
        PopupBasePanelGameObject = null;
        //マスク削除Flag
        IsPopupMaskPanelDestroy = false;
        IsUpdatePartsDestroy = false;
        //現在の間接値
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // The current episode is saved only in the event season; the close button writes it
            // back under the same season check.
            ReservedEventEpisodeId = SessionManager.Story.EpisodeId;
        }

        //マスクだけ生成
        CreatePopupMaskPanelBuilder().Create();

        //DAO取得
        new StatusPopupDoubtPartDao(DaoCallBack).Execute();
    }

    /// <summary>
    ///     DAOから帰ってきたら
    /// </summary>
    /// <param name="dtoList">疑惑パーツ取得状況</param>
    private static void DaoCallBack(IList<StatusPopupDoubtPartStatusDto> dtoList)
    {
        //Status
        DoubtThreeStatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;

        //残りを生成
        CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
    }

    /// <summary>
    ///     マスク生成
    /// </summary>
    private static IVFPanelBuilder CreatePopupMaskPanelBuilder()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        //Status
        panel.NameAndDepth = PanelDepth.PopupMask;
        panel.Children.Add(CreateCommonMask());
        panel.Children.Add(CreatePopupBasePanelBuilder());

        // The mask panel and its background child stay until the close button sets this flag.
        panel.IsDestroy += () => IsPopupMaskPanelDestroy;
        //Status
        panel.AfterDestroy += () =>
        {
            return;
        };
        return panel;
    }

    /// <summary>
    ///     背景生成
    /// </summary>
    private static IVFPanelBuilder CreatePopupBasePanelBuilder()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.StatusPopup;
        panel.Children.Add(CreatePopupBackgroundBuilder());
        panel.Children.Add(CreateCloseButton());

        //parentGameObjectを保存
        panel.AddSetting += gameObject =>
        {
            // Both helpers keep the same parent, under which the parts panels here and the parts
            // helper's scroll view are built.
            PopupBasePanelGameObject = gameObject;
            StatusPopupBuildHelper.PopupBasePanelGameObject = gameObject;
        };
        panel.Animation = new PopupAnimation();
        return panel;
    }

    /// <summary>
    ///     背景
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            Position = new VFPosition(0.0f, -13.5f, 0.0f),
            Texture = DoubtThreeStatusPopupTexture.BgPopUpStatus,
            NameAndDepth = Depth.PopupBackground,
            HasBoxCollider = false
        };
    }

    /// <summary>
    ///     共通マスク生成
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0.0f, 0.0f, 0.0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    ///     Closeボタン生成
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateCloseButton()
    {
        VFButtonBuilder closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.Position = new VFPosition(5.0f, -370.0f, 0.0f);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.OnClick += () =>
        {
            //Status
            //ステータスを閉じる時にもとの話数に戻しておく
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                // If the season is no longer Event at click time, the saved id is not written
                // back.
                SessionManager.Story.EpisodeId = ReservedEventEpisodeId;
            }

            // This one flag is read by the mask panel, the parts panel and the parts scroll view,
            // so all three close together.
            IsPopupMaskPanelDestroy = true;
        };

        return closeButton;
    }

    /// <summary>
    ///     疑惑パーツ表示生成
    /// </summary>
    private static IVFPanelBuilder CreateUpdatePartsPanelBuilder()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.StatusPopupUpdateParts;
        //こっちは非同期で動くからマスク削除のFlagの初期化もここでやる
        DoubtThreeStatusPopupDoubtPartBuildHelper.Create();
        panel.IsDestroy += () => IsPopupMaskPanelDestroy || IsUpdatePartsDestroy;
        panel.AfterDestroy += () =>
        {
            if (IsUpdatePartsDestroy)
            {
                // Clearing the flag before rebuilding keeps the new panel's IsDestroy from firing
                // straight away. The rebuild re-runs the scroll view with the stored list.
                IsUpdatePartsDestroy = false;
                CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
            }

            IsPopupMaskPanelDestroy = false;
        };

        return panel;
    }
}
