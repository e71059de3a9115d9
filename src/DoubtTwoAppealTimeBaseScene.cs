/*
 * Sets up the appeal-time base scene: its DAO list, BGM, panels and a full-screen input mask, plus
 * the choice in Init between the start animation and the top screen. In fever mode
 * (FeverStartFlag) no DAO list and no banner are given. PanelList and Init both read
 * IsStartAnimation, and PanelList clears it. Which branch Init takes therefore depends on whether
 * it runs before PanelList is read. When the start animation runs, PanelList returns null and
 * builds its own panels three seconds later, after the 2.5 second helper swap in the animation
 * helper.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


/// <summary>
/// アピールタイムの親シーン
/// </summary>
public class DoubtTwoAppealTimeBaseScene : AbstractVFScene
{
    /// <summary>
    /// Mask is the only member, so the mask object gets ordinal 0.
    /// </summary>
    private enum Depth
    {
        Mask,          // マスク
    }

    /// <summary>
    /// 起動時にダオを呼び出す
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Null is returned in fever mode, so no DAO is requested then.
            IList<IVFDao> daoList = null;
            if (!SessionManager.DoubtTwoAppealTime.FeverStartFlag)
            {
                daoList = BannerBuildHelper.GetDaoList(AddDaoList,
                    new[] { BannerType.FooterAndroid });
            }
            return daoList;
        }
    }

    /// <summary>
    /// BGMをここで変更できる
    /// </summary>
    public override IVFResourceBGM BGM
    {
        // The scene always uses ResourceBGM.D2BGM08.
        get { return ResourceBGM.D2BGM08; }
    }

    /// <summary>
    /// 大前提として他シーンと同じように設定できるのでパネル一覧を渡している
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            //PanelBuilderのリスト
            List<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                CreateMaskPanel(),
            };

            // The footer banner is added last, so it is created after the mask.
            if (!SessionManager.DoubtTwoAppealTime.FeverStartFlag)
            {
                panelList.Add(BannerBuildHelper.CreateBannerPanel(
                    new[] { BannerType.FooterAndroid }));
            }

            //TopPanel描画処理
            if (SessionManager.DoubtTwoAppealTime.IsStartAnimation)
            {//アピールタイムの開始アニメーションを行う
                // The flag is cleared as it is read, so later reads get the list right away.
                SessionManager.DoubtTwoAppealTime.IsStartAnimation = false;

                //アニメーションの為の遅延
                VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
                // With null returned the scene builds no panels itself; the coroutine creates them
                // after three seconds.
                return null;
            }
            else
            {
                return panelList;
            }
        }
    }

    /// <summary>
    /// 再会前に呼ばれる
    /// </summary>
    public override void Init()
    {
        //フラグ初期化
        DoubtTwoAppealTimeHelper.IsTop = false;
        //ボタン押下抑制フラグの無効化
        SessionManager.DoubtTwoAppealTime.MaskValidFlag = false;

        //ストーリーから戻ってきた場合はフラグを戻す
        //NextStoryManager.StartDoubtTwoAfterAppealTimeをコールしているようなシーンから呼ばれた場合
        if (SessionManager.Story.IsFromBetweenStory)
        {
            // Resetting the flag keeps a later entry from being taken as a return from a story.
            SessionManager.Story.IsFromBetweenStory = false;
        }
        
        //アピールタイム開始時のみここから切り替え実行
        if (SessionManager.DoubtTwoAppealTime.IsStartAnimation)
        {
            // This branch builds the animations and schedules the selection helper, instead of
            // building the top screen.
            DoubtTwoAppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
        }
        else
        {
            DoubtTwoAppealTimeTopBuildHelper.Create();
        }
    }

    #region NecessarySetting(必須設定)

    /// <summary>
    /// マスクの設定
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateMaskPanel()
    {
        // The mask gets its own panel depth, AppealTimeTotalMask, set apart from the scene's other
        // panels.
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeTotalMask,
            Children =
            {
                CreateMaskBuilder(),
            },
        };
    }

    /// <summary>
    /// アピールタイムでのマスク
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // The lambda below captures this local, so the value it returns is updated in place on
        // each call.
        Vector3 scale = Vector3.zero;
        // The object is sized to the whole display and starts at scale zero, so at first it blocks
        // nothing.
        VFGameObjectBuilder builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };
        // Each UpdateScale call maps MaskValidFlag to a scale: true gives one, covering the
        // screen, and false gives zero.
        builder.UpdateScale += () =>
            {
                if (SessionManager.DoubtTwoAppealTime.MaskValidFlag)
                {//選択支を押した時などに系の入力を受け付けなくする
                    scale = Vector3.one; //マスク てっぱん
                }
                else
                {
                    scale = Vector3.zero;
                }
                return scale;
            };
        return builder;
    }
    /// <summary>
    /// パネル描画の遅延を作る
    /// </summary>
    /// <param name="panelList">パネル一覧</param>
    /// <returns></returns>
    private System.Collections.IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
    {
        //開始アニメーションの実行時間分待つ
        yield return new WaitForSeconds(3f);

        // Panels are created in list order: header, footer, mask, then the banner when it was
        // added.
        foreach (IVFPanelBuilder panel in panelList)
        {
            panel.Create();
        }
    }
    #endregion NecessarySetting(必須設定)
}
