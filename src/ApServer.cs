using LANNEZO.Core;

/// <summary>
/// API server. The address is SiteSettings.ServerUrl + "/ap"; each API is a file under WebRoot or
/// one of the directories below it.
/// </summary>
public class ApServer : AbstractVFServer
{
	private ApServer(){}

	/// <summary>
	/// WebRoot must stay above the directories, which are built on it in textual order.
	/// </summary>
	public static readonly IVFServerDirectory WebRoot = new ApServer();
	public static readonly IVFServerDirectory Common = new VFServerDirectory(WebRoot, "common");
	public static readonly IVFServerDirectory News = new VFServerDirectory(WebRoot, "news");
	public static readonly IVFServerDirectory Route = new VFServerDirectory(WebRoot, "route");
	public static readonly IVFServerDirectory Sequel = new VFServerDirectory(WebRoot, "sequel");
	public static readonly IVFServerDirectory CharaProfile = new VFServerDirectory(WebRoot, "chara_profile");
	public static readonly IVFServerDirectory Doubt2CharaProfile = new VFServerDirectory(WebRoot, "doubt2_chara_profile");
	public static readonly IVFServerDirectory Doubt3CharaProfile = new VFServerDirectory(WebRoot, "doubt3_chara_profile");
	public static readonly IVFServerDirectory WebViewRoot = new VFServerDirectory(WebRoot, "webview");

	protected override string ActualUrl { get { return SiteSettings.ServerUrl + "/ap"; } }
}
