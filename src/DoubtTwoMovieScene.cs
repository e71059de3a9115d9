/*
 * Plays a bundled opening movie over a static background texture and moves to the DoubtTwoStart
 * scene when the movie's completion callback runs.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class DoubtTwoMovieScene : AbstractVFScene
{

    enum Depth
    {
        Background,
    }
    private const string MovieName = "doubt2_op.mp4";

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                CreateBackgroundPanel(),
            };
        }
    }

    /// <summary>
    /// The texture is identified only by the name "OutsideMask" returned from the overridden Name.
    /// </summary>
    private static readonly IVFTexture BackGround = new BackGroundTexture();

    private class BackGroundTexture : AbstractVFTexture
    {
        protected override string Name
        {
            get { return "OutsideMask"; }
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder{NameAndDepth = PanelDepth.Background, Children = { CreateBackgroundBuilder() }};
    }
    
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder { NameAndDepth = Depth.Background, Texture = BackGround};
    }

    public override void Init()
    {
        // The callback's dictionary argument is ignored, and the next scene is entered regardless
        // of its contents.
        MovieHelper.CreateMovieForLocal(MovieName, false, dic =>
        {
            Scene.DoubtTwoStart.Move();
        });
    }
}
