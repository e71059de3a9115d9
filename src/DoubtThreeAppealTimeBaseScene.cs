/*
 * Base scene for the doubt-three appeal screen. It supplies the DAO list, BGM, panels and initial
 * flow. Banner DAOs and the banner panel are added only while fever has not started. When
 * IsStartAnimation is set, Init starts the start animation instead of building the top panel, and
 * PanelList clears the flag and defers creating its panels by three seconds. The full-screen mask
 * is built at zero scale and follows MaskValidFlag through UpdateScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑念３の想い時シーンの共通本体クラス
/// </summary>
public class DoubtThreeAppealTimeBaseScene : AbstractVFScene
{
    private enum Depth
    {
        Mask
    }

    /// <summary>
    /// DAOリスト
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Stays null, so no DAOs are supplied, when fever has started.
            IList<IVFDao> daoList = null;
            if (SessionManager.DoubtThreeAppealTime.FeverStartFlag == false)
            {
                daoList = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.FooterAndroid);
            }
            return daoList;
        }
    }

    /// <summary>
    /// BGM
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.ADTBGM08; }
    }

    /// <summary>
    /// パネルリスト
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());   // ヘッダー
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));   // フッター
            panelList.Add(CreateMaskPanel()); // マスク
            if (SessionManager.DoubtThreeAppealTime.FeverStartFlag == false)
            {
                panelList.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));  // バナー
            }
            // The flag is cleared here, so any later evaluation of PanelList returns the list
            // directly instead of deferring again.
            if (SessionManager.DoubtThreeAppealTime.IsStartAnimation)
            {
                SessionManager.DoubtThreeAppealTime.IsStartAnimation = false;
                VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
                // Returning null gives the scene no panels now; the coroutine creates the same
                // list after the delay.
                return null;
            }
            return panelList;
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void Init()
    {
        DoubtThreeAppealTimeHelper.IsTop = false;
        // The mask starts hidden; the selection flow turns MaskValidFlag on and off later.
        SessionManager.DoubtThreeAppealTime.MaskValidFlag = false;
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }

        if (SessionManager.DoubtThreeAppealTime.IsStartAnimation == true)
        {
            DoubtThreeAppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
        }
        else
        {
            DoubtThreeAppealTimeTopBuildHelper.Create();
        }
    }

    /// <summary>
    /// マスク（４）
    /// </summary>
    private IVFPanelBuilder CreateMaskPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeTotalMask,
            Children =
            {
                CreateMaskBuilder()
            }
        };
    }
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // A zero scale keeps the full-screen mask invisible until MaskValidFlag is set.
        Vector3 scale = Vector3.zero;
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            UpdateScale = () =>
            {
                // UpdateScale returns Vector3.one when the flag is true and Vector3.zero
                // otherwise, writing the result into the captured local first.
                if (SessionManager.DoubtThreeAppealTime.MaskValidFlag)
                {
                    scale = Vector3.one;
                }
                else
                {
                    scale = Vector3.zero;
                }
                return scale;
            }
        };
    }
    /// <summary>
    /// パネルを遅延表示させるためのコルーチンから呼ぶ関数
    /// 設定した時間まで待つ
    /// 開始演出再生可条件フラグがONのときのみパネル一覧を取得させる
    /// </summary>
    private IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
    {
        // Three seconds is longer than the 2.5 second delay the animation helper uses before
        // swapping in the selection panel.
        yield return new WaitForSeconds(3f);
        foreach (IVFPanelBuilder panel in panelList)
        {
            panel.Create();
        }
    }
}
