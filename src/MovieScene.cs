/*
 * Plays the bundled opening movie from local storage over a background panel, then moves to the
 * Start scene. Playback is skippable except on the first launch, while UserPrefs.InitFlag is still
 * set.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class MovieScene : AbstractVFScene
{
	private const string MovieName = "Liar!_OP_tate_novollogo.mp4";

	public MovieScene()
	{
	}

	private static readonly IVFTexture BackGround = new MovieScene.BackGroundTexture();

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			return new List<IVFPanelBuilder>
			{
				this.CreateBackgroundPanel()
			};
		}
	}

	private IVFPanelBuilder CreateBackgroundPanel()
	{
		return new VFPanelBuilder(null)
		{
			NameAndDepth = PanelDepth.Background,
			Children = 
			{
				this.CreateBackgroundBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = MovieScene.Depth.Background,
			Texture = MovieScene.BackGround
		};
	}

	public override void Init()
	{
		bool skipFlag = true;
		// The first-launch branch runs once. It schedules the post-install local push and clears
		// InitFlag, so later launches get a skippable movie.
		if (UserPrefs.InitFlag)
		{
			LocalPushHelper.SetInstallAfterPush();
			UserPrefs.InitFlag = false;
			skipFlag = false;
		}
		MovieHelper.CreateMovieForLocal("Liar!_OP_tate_novollogo.mp4", skipFlag, delegate (bool dic)
		{
			Scene.Start.Move();
		});
	}

	private class BackGroundTexture : AbstractVFTexture
	{
		public BackGroundTexture()
		{
		}

		protected override string Name
		{
			get
			{
				return "OutsideMask";
			}
		}
	}

	private enum Depth
	{
		Background
	}
}
