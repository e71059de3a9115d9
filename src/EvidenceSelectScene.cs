/*
 * Sets up the evidence selection scene with the story header panel, the story footer panel and a
 * background panel whose creation also builds the evidence box. The background music is chosen by
 * the current season.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EvidenceSelectScene : AbstractVFScene
{
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateStoryHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EvidenceSelectSceneState),
                CreateBackgroundPanel()
            };
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            // Any season other than DoubtTwo and DoubtThree falls back to BGM07.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                return ResourceBGM.D2BGM07;
            }
            else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
            {
                return ResourceBGM.ADTBGM07;
            }
            else
            {
                return ResourceBGM.BGM07;
            }
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        // This call runs as a side effect each time PanelList is read. The returned panel itself
        // has no children.
        EvidenceBoxBuildHelper.CreateSelectScene();

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background
        };
    }
}
