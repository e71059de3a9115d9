/*
 * Scene for the appeal-time event. It supplies the header, footer, a full-screen mask and, while
 * fever has not started, a banner. Init shows either the opening animation or the top screen. When
 * IsEventStartAnimation is set, PanelList clears it, returns null and creates the same panels 1.5
 * s later. Init reads the same flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeBaseScene : AbstractVFScene
{
    enum Depth
    {
        Mask = 0,
    }

    /// <summary>
    /// Returns null while fever has started. Otherwise the banner DAOs are added to AddDaoList.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = null;
            if (!SessionManager.EventAppealTime.EventFeverStartFlag)
            {
                daoList = BannerBuildHelper.GetDaoList(AddDaoList, new BannerType[] { BannerType.FooterAndroid });
            }
            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM08;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();

            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());

            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,
                                                              FooterBuildHelper.AllButtonsEnableState));

            // 全体マスク用
            panelList.Add(CreateMaskPanel());

            // バナー表示
            if (!SessionManager.EventAppealTime.EventFeverStartFlag)
            {
                panelList.Add(BannerBuildHelper.CreateBannerPanel(new BannerType[] { BannerType.FooterAndroid }));
            }
            if (SessionManager.EventAppealTime.IsEventStartAnimation)
            {
                SessionManager.EventAppealTime.IsEventStartAnimation = false;

                VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
                return null;
            }
            else
            {
                return panelList;
            }
        }
    }


    public override void Init()
    {
        EventAppealTimeHelper.IsEventTop = false;

        // The mask starts hidden. The animation helper also turns it off when the selection
        // teardown begins.
        SessionManager.EventAppealTime.EventMaskValidFlag = false;
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }

        if (SessionManager.EventAppealTime.IsEventStartAnimation)
        {
            EventAppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
        }
        else
        {
            EventAppealTimeTopBuildHelper.Create();
        }
    }

    private IVFPanelBuilder CreateMaskPanel()
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth =  PanelDepth.AppealTimeTotalMask,
            Children = { CreateMaskBuilder() },
        };
    }

    /// <summary>
    /// The mask starts at scale zero and is sized to the display. Each UpdateScale returns one
    /// while EventMaskValidFlag is true and zero otherwise, so it covers the screen only while that
    /// flag is set.
    /// </summary>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        Vector3 scale = Vector3.zero;
        VFGameObjectBuilder mask = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };

        mask.UpdateScale += () =>
        {
            if (SessionManager.EventAppealTime.EventMaskValidFlag)
            {
                scale = Vector3.one;
            }
            else
            {
                scale = Vector3.zero;
            }
            return scale;
        };
        return mask;
    }

    /// <summary>
    /// Waits 1.5 s, then creates the panels in list order.
    /// </summary>
    IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
    {
        yield return new WaitForSeconds(1.5f);
        foreach (IVFPanelBuilder panel in panelList)
        {
            panel.Create();
        }
    }
}
