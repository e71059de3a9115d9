/*
 * Plays a movie requested through SessionManager.Movie over a single background panel, then moves
 * to another scene. Init reads the requested file and next scene, and falls back to a fixed
 * default file and MyPage when either is null or empty. It then clears both fields, so a later
 * entry starts from the defaults. MovieForDownloadFlag selects download or local playback; both
 * finish paths run the stored CallBack once, clear it and move on.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class CommonMovieScene : AbstractVFScene
{
	public CommonMovieScene()
	{
	}

	private static readonly IVFTexture BackGround = new CommonMovieScene.BackGroundTexture();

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
			NameAndDepth = CommonMovieScene.Depth.Background,
			Texture = CommonMovieScene.BackGround
		};
	}

	public override void Init()
	{
		string nextSceneName;
		if (!string.IsNullOrEmpty(SessionManager.Movie.MovieName))
		{
			nextSceneName = SessionManager.Movie.MovieName;
		}
		else
		{
			nextSceneName = "Liar!_OP_tate_novollogo.mp4";
		}
		string nextScene;
		if (!string.IsNullOrEmpty(SessionManager.Movie.NextSceneName))
		{
			nextScene = SessionManager.Movie.NextSceneName;
		}
		else
		{
			nextScene = Scene.Name.MyPage.ToString();
		}
		// Read before the name fields are cleared. SkipFlag itself is not reset, so it carries
		// into the next movie unless the caller changes it.
		bool skipFlag = SessionManager.Movie.SkipFlag;
		SessionManager.Movie.MovieName = null;
		SessionManager.Movie.NextSceneName = null;
		if (SessionManager.Movie.MovieForDownloadFlag)
		{
			// The completion delegate ignores its bool argument. CallBack is cleared even when it
			// was null, so a callback set for this movie does not fire again for a later one.
			MovieHelper.CreateMovieForDownload(nextSceneName, skipFlag, delegate (bool dic)
			{
				if (SessionManager.Movie.CallBack != null)
				{
					SessionManager.Movie.CallBack();
				}
				SessionManager.Movie.CallBack = null;
				Scene.Move(nextScene);
			});
			return;
		}
			MovieHelper.CreateMovieForLocal(nextSceneName, skipFlag, delegate (bool dic)
		{
				if (SessionManager.Movie.CallBack != null)
				{
					SessionManager.Movie.CallBack();
				}
				SessionManager.Movie.CallBack = null;
				Scene.Move(nextScene);
			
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
