using LANNEZO.Core;

/// <summary>
/// Error-notice server. The address is SiteSettings.ServerUrl + "/chatwork"; the API is the
/// server root itself.
/// </summary>
public class ChatWorkServer : AbstractVFServer
{
	private ChatWorkServer(){}

	public static readonly IVFServerDirectory API = new ChatWorkServer();

	protected override string ActualUrl { get { return SiteSettings.ServerUrl + "/chatwork"; } }
}
