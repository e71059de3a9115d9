/*
 * Scene that lists the endings a player can choose. The Dao callback stores the fetched
 * EndSelectDto, and PanelList then builds two panels: a background panel with the backdrop, title
 * and explanation images, and a control panel with one row per EndList entry. A released row opens
 * EndSelectPopupBuildHelper's confirmation, whose OK starts that ending's story through
 * StoryManager; rows that are not released are shown as disabled buttons.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EndSelectScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        TopImage,
        Parent,
        Explain,
        EndExplain,
        Button,
        Clear
    }

    /// <summary>
    /// Set only by the Dao callback. An empty answer leaves it null, and PanelList then builds only
    /// the background, without the title, the explanation and the ending rows.
    /// </summary>
    private EndSelectDto Dto;

    protected override IVFDao Dao
    {
        // Each read creates a new EndSelectDao, and its callback overwrites Dto with whatever that
        // request returns.
        get { return new EndSelectDao(delegate(EndSelectDto dto) { Dto = dto; }); }
    }

    /// <summary>
    /// Builds new panel builders on every read, using Dto as it is at that moment.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get 
        { 
            return new List<IVFPanelBuilder>() 
            { 
                CreateBackgroundPanelBuilder(), 
                CreateObjectPanelBuilder() 
            }; 
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children =
                {
                    CreateBackgroundBuilder(),
                    Dto == null ? null : CreateExplainImageBuilder(),
                }
      };
    }

    private IVFPanelBuilder CreateObjectPanelBuilder()
    {
        // 生成
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;
        if (Dto == null)
        {
            return builder;
        }
        // Rows follow EndList order, and the index i sets each row's Y position.
        for (int i = 0; i<Dto.EndList.Count; i++)
        {
            builder.Children.Add(CreateParentObjectBuilder(i, Dto.EndList[i]));
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = AchievementTexture.Background,
            Children =
                {
                    Dto == null ? null : CreateTopImageuilder()
                }
        };
    }

    private IVFGameObjectBuilder CreateTopImageuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TopImage,
            Texture = Dto.TopImage,
            Position = new VFPosition(0, 358, 0)
        };
    }

    private IVFGameObjectBuilder CreateExplainImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Explain,
            Texture = Dto.ExplainImage,
            Position = new VFPosition(2, 226, 0)
        };
    }

    private IVFGameObjectBuilder CreateParentObjectBuilder(int indexNum, EndDto endDto)
    {
        // Rows start at y 120 and step down by 132: index 0 at 120, index 1 at -12, index 2 at
        // -144.
        float iPositionFirts = 120f; 
        float nPositionSkip = 132f;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Parent;
        builder.Position = new VFPosition(1, iPositionFirts - nPositionSkip * indexNum, 0);
        builder.Children.Add(CreateButtonBuilder(endDto));
        // The button, the explanation image at local (-1, -55) and, for a cleared ending, the
        // clear mark at local (146, 24) are all children of the row.
        builder.Children.Add(CreateEndExplainBuilder(endDto.EndExplainImage));
        if (endDto.IsClear) { builder.Children.Add(CreateClearBuilder()); }
        return builder;
    }
    
    private IVFGameObjectBuilder CreateButtonBuilder(EndDto endDto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Texture = endDto.ButtonImage;
        builder.SE = ResourceSE.SE_01;
        // Only released endings get a click handler.
        if (endDto.IsRelease)
        {
	        builder.OnClick += delegate()
	        {
	        	// Built when clicked, with EndName put into the Message.EndSelect.Message format;
	        	// the delegate captures this row's endDto, so each button starts its own StoryId.
	        	IVFMessage message = new VFMessage(string.Format(Message.EndSelect.Message, endDto.EndName));
				EndSelectPopupBuildHelper.Create(message, delegate(){ StoryManager.SelectStoryStart(endDto.StoryId); });
	        };
        }
        else { builder.IsEnabled += (() => false); } // 非起動中状態
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private IVFGameObjectBuilder CreateEndExplainBuilder(IVFTexture endExplainImage)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EndExplain,
            Texture = endExplainImage,
            LocalPosition = new VFPosition(-1, -55, 0)
        };
    }

    private IVFGameObjectBuilder CreateClearBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Clear,
            Texture = AchievementTexture.Clear,
            LocalPosition = new VFPosition(146, 24, 0)
        };
    }
}
