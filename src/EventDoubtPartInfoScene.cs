/*
 * Shows the doubt-part info screen: a header, a footer, and a base panel whose background holds a
 * start button and a label with the allowed miss count. The Dao's callback stores the loaded
 * EventDoubtPartInfoDto in Dto, and the label reads it when PanelList is built, so Dto must be set
 * by then. Pressing the button sets the story choice to 1 and continues the story.
 */
using System.Collections.Generic;

using UnityEngine;
using LANNEZO.Core;

public class EventDoubtPartInfoScene : AbstractVFScene
{
    private EventDoubtPartInfoDto Dto;

    protected override IVFDao Dao
    {
        // Each read of this property makes a new Dao, and whichever one delivers its data
        // overwrites Dto.
        get { return new EventDoubtPartInfoDao(dto => { Dto = dto; }); }
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                CreateBasePanelBuilder(),
            };
        }
    }

    private IVFPanelBuilder CreateBasePanelBuilder()
    {
        Debug.Log("SessionManager.Story.IsFromBetweenStory : " + SessionManager.Story.IsFromBetweenStory);
        // PanelList builds a new list on every read, so this log line and the reset of
        // IsFromBetweenStory repeat each time it is read.
        SessionManager.Story.IsFromBetweenStory = false;

        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Base,
            Children =
            {
                CreateBackgroundBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Background,
            Texture = EventDoubtPartInfoTexture.BackGround,
            LocalPosition = new VFPosition(0, 9),
            Children = 
            {
                CreateGoDoubtButtonBuilder(),
                CreateAllowableMissCountLabelBuilder(),
            }
        };
    }

    private VFButtonBuilder CreateGoDoubtButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.GoDoubtButton,
            Texture = EventDoubtPartInfoTexture.DoubtPartStartButton,
            SE = ResourceSE.SE_01,
            LocalPosition = new VFPosition(4, -302),
            OnClick = () =>
            {
                // イベント本文に進む
                SessionManager.Story.ChoiceNumber = 1;
                StoryManager.ContinueStory(null);
            }
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private enum Depth
    {
        Background,
        GoDoubtButton,
        AllowableMissCount,
    }
    
    private IVFGameObjectBuilder CreateAllowableMissCountLabelBuilder()
    {
        // ShrinkContent makes NGUI shrink the text to fit the 60 by 40 box, so a long count stays
        // inside it.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.AllowableMissCount,
            Message = StringUtil.GetBoldAndFormatNumberMessage(Dto.MissCountLimit),
            FontSize = 36,
            Height = 40,
            Width = 60,
            LocalPosition = new VFPosition(63, 207),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
            FontColor = StringUtil.HexToColor("#bb8113"),
        };
    }
}
