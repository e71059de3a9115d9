/*
 * Exposes one shared server at SiteSettings.ServerUrl plus "/inquire" for every environment, and a
 * directory under it.
 */
using UnityEngine;

public class InquireServer : LANNEZO.Core.AbstractVFServer
{
	private InquireServer(){}

	public static readonly LANNEZO.Core.IVFServer Instance = new InquireServer();
	/// <summary>
	/// Must stay below Instance: static initializers run in text order, so moving this line up
	/// would pass null.
	/// </summary>
	public static readonly LANNEZO.Core.IVFServerDirectory Root = new LANNEZO.Core.VFServerDirectory((LANNEZO.Core.IVFServerDirectory)Instance, "ggl/cgi-bin");

	protected override string TestUrl { get { return SiteSettings.ServerUrl + "/inquire"; } }
	protected override string StagingUrl { get { return SiteSettings.ServerUrl + "/inquire"; } }
	protected override string ActualUrl { get { return SiteSettings.ServerUrl + "/inquire"; } }
}
