using LANNEZO.Core;

/// <summary>
/// Download server for images, zips and story files. The address is SiteSettings.ServerUrl +
/// "/src".
/// </summary>
public class SrcServer : AbstractVFServer
{
	private SrcServer(){}

	/// <summary>
	/// Root must stay above the directories, which are built on it in textual order.
	/// </summary>
	private static readonly IVFServerDirectory Root = new SrcServer();
	public static readonly IVFServerDirectory Image = new VFServerDirectory(Root, "image");
	public static readonly IVFServerDirectory Init = new VFServerDirectory(Root, "init");
	public static readonly IVFServerDirectory EventInfo = new VFServerDirectory(Root, "event_info");
	public static readonly IVFServerDirectory OtokoFile = new VFServerDirectory(Root, "otoko_file");
	public static readonly IVFServerDirectory Album = new VFServerDirectory(Root, "album");
	public static readonly IVFServerDirectory Incentive = new VFServerDirectory(Root, "incentive");
	public static readonly IVFServerDirectory Judge = new VFServerDirectory(Root, "judge");
	public static readonly IVFServerDirectory News = new VFServerDirectory(Root, "news");

	/// <summary>
	/// campaign/{campaignId}
	/// </summary>
	public static IVFServerDirectory GetCampaignDirectory(int campaignId)
	{
		return new VFServerDirectory(new VFServerDirectory(Root, "campaign"), campaignId.ToString());
	}

	/// <summary>
	/// episode/{episodeId}
	/// </summary>
	public static IVFServerDirectory GetEpisodeDirectory(int episodeId)
	{
		return new VFServerDirectory(new VFServerDirectory(Root, "episode"), episodeId.ToString());
	}

	/// <summary>
	/// event/{episodeId}
	/// </summary>
	public static IVFServerDirectory GetEventDirectory(int episodeId)
	{
		return new VFServerDirectory(new VFServerDirectory(Root, "event"), episodeId.ToString());
	}

	/// <summary>
	/// script/{seasonId}/{id}
	/// </summary>
	public static IVFServerDirectory GetScriptDirectory(int seasonId, int id)
	{
		return new VFServerDirectory(new VFServerDirectory(new VFServerDirectory(Root, "script"), seasonId.ToString()), id.ToString());
	}

	protected override string ActualUrl { get { return SiteSettings.ServerUrl + "/src"; } }
}
