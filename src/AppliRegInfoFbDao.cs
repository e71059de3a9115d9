/// <summary>
/// Requests WebCgi.AppliRegInfoFb and copies its status code and new first and last names into an
/// AppliRegInfoFbDto for the callback. The constructor passes null as the base's second argument,
/// the place where BannerDao hands over its error delegate.
/// </summary>
public class AppliRegInfoFbDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<AppliRegInfoFbDto>
{
	public AppliRegInfoFbDao(System.Action<AppliRegInfoFbDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.AppliRegInfoFb;
		}
	}

	/// <summary>
	/// Missing keys fall back to status zero and empty names.
	/// </summary>
	protected override AppliRegInfoFbDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		AppliRegInfoFbDto resultARIFD = new AppliRegInfoFbDto();
		resultARIFD.FbStatusCode = result.GetInt(JsonKey.fb_status_code, 0);
		resultARIFD.NewFirstName = result.GetString(JsonKey.new_first_name, string.Empty);
		resultARIFD.NewLastName = result.GetString(JsonKey.new_last_name, string.Empty);
		return resultARIFD;
	}

	private enum JsonKey
	{
		fb_status_code,
		new_first_name,
		new_last_name
	}
}
