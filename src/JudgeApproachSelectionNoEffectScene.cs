/*
 * Builds a choice screen from two DAO results: one record of shared background, theme and lineup
 * images, and a list of choices. Every choice but the last becomes an approach icon in a
 * two-by-two grid, and the last becomes a separate button toward the top right. Clicking either
 * kind writes the choice id into the session and resumes the story. Create depends on both DAO
 * callbacks having filled their fields before PanelList is read.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeApproachSelectionNoEffectScene : AbstractVFScene
{
    public JudgeApproachSelectionNoEffectScene() { }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Both DAOs read the same resource, and their callbacks only store results, which
            // Create consumes later.
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new JudgeApproachSelectionDao(ResourceSqlite.JudgeApproachSelection, DaoCallback));
            daoList.Add(new JudgeApproachSelectionChoiceDao(ResourceSqlite.JudgeApproachSelection, DaoCallback2));
            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
           {
               HeaderBuildHelper.CreateCommonHeaderPanel(),
               FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState),
               Create()
           };
        }
    }

    private enum Depth
    {
        Base,
        ThemeImage,
        ApproachIcon,
        CharalineupImage,
        BackToPrologueButton,
    }

    private List<VFPosition> IconPositionList;

    public IVFPanelBuilder Create()
    {
        // Only the choice list is checked here, but the image builders below also read
        // ApproachSelectionDto.
        if (ApproachSelectionChoiceDtoList == null)
        {
            return null;
        }
        // Slots fill row by row: index 0 is top left, 1 top right, 2 bottom left and 3 bottom
        // right. The list is rebuilt on each call.
        IconPositionList = new List<VFPosition>()
        {
            new VFPosition(-114, 55, 0),
            new VFPosition(118, 55, 0),
            new VFPosition(-114, -37, 0),
            new VFPosition(118, -37, 0),
        };

        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackgroundBuilder() }
        };

        panel.Children.Add(CreateThemeBuilder());
        panel.Children.Add(CreateCharaLineupBuilder());
        var iconBuilderList = CreateApproachIconBuilderList(ApproachSelectionChoiceDtoList);

        foreach (var builder in iconBuilderList)
        {
            panel.Children.Add(builder);
        }

        // The last entry is the back-to-prologue choice, so at least one entry is required. For
        // example, with 5 entries, indices 0 to 3 become icons and index 4 becomes this button.
        var favoriteId = ApproachSelectionChoiceDtoList.Count - 1;

        panel.Children.Add(
            CreateBackToPrologueButtonBuilder(ApproachSelectionChoiceDtoList[favoriteId]));

        return panel;
    }

    private JudgeApproachSelectionDto ApproachSelectionDto;
    private void DaoCallback(JudgeApproachSelectionDto dto)
    {
        ApproachSelectionDto = dto;
    }

    private IList<JudgeApproachSelectionChoiceDto> ApproachSelectionChoiceDtoList;
    private void DaoCallback2(IList<JudgeApproachSelectionChoiceDto> dtoList)
    {
        ApproachSelectionChoiceDtoList = dtoList;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Texture = ApproachSelectionDto.BackgroundImageFile,
            LocalPosition = new VFPosition(0, 0, 0)
        };
    }

    private IVFGameObjectBuilder CreateThemeBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ThemeImage,
            LocalPosition = new VFPosition(0, 198, 0),
            Texture = ApproachSelectionDto.ThemeImageFile
        };
    }

    private IVFGameObjectBuilder CreateCharaLineupBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharalineupImage,
            LocalPosition = new VFPosition(0, -237, 0),
            Texture = ApproachSelectionDto.CharalineupImageFile
        };
    }

    private List<IVFGameObjectBuilder> CreateApproachIconBuilderList(IList<JudgeApproachSelectionChoiceDto> dtoList)
    {
        var builderList = new List<IVFGameObjectBuilder>();

        // The icon count excludes the last entry, and each icon takes a slot from
        // IconPositionList. That means at most four icons, so five entries, fit.
        var iconNum = dtoList.Count - 1;

        for (int i = 0; i < iconNum; i++)
        {
            builderList.Add(CreateApproachIconBuilder(dtoList[i], iconNum, i));
        }
        return builderList;
    }

    private IVFGameObjectBuilder CreateApproachIconBuilder(JudgeApproachSelectionChoiceDto dto, int charaNum, int charaIndex)
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.ApproachIcon,
            Texture = dto.ChoiceButtonFileName,
            LocalPosition = IconPositionList[charaIndex],
            SE = ResourceSE.SE_01
        };

        // Both session fields get the same ChoiceId before the story continues, so the next story
        // step sees this selection.
        button.OnClick += () =>
       {
        SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
        SessionManager.Story.ChoiceNumber = dto.ChoiceId;
        StoryManager.ContinueStory();
       };
        return button;
    }

    private IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(JudgeApproachSelectionChoiceDto dto)
    {
        // This button uses Position rather than LocalPosition, unlike the icons; (194, 324) places
        // it toward the upper right.
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.BackToPrologueButton,
            Texture = dto.ChoiceButtonFileName,
            Position = new VFPosition(194, 324, 0),
            SE = ResourceSE.SE_01
        };

        // It uses the same handler as the icons, so this choice is recorded like any other before
        // the story continues.
        button.OnClick += () =>
       {
        SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
        SessionManager.Story.ChoiceNumber = dto.ChoiceId;
        StoryManager.ContinueStory();
       };
        return button;
    }
}
