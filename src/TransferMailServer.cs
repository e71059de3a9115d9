/*
 * Exposes one shared server, WebRoot, at SiteSettings.ServerUrl plus "/mailreg"; test, staging and
 * actual URLs are the same and are reread on each access.
 */
using UnityEngine;

public class TransferMailServer : LANNEZO.Core.AbstractVFServer
{
	private TransferMailServer(){}
	public static readonly LANNEZO.Core.IVFServer WebRoot = new TransferMailServer();

	protected override string TestUrl { get { return SiteSettings.ServerUrl + "/mailreg"; } }
	protected override string StagingUrl { get { return SiteSettings.ServerUrl + "/mailreg"; } }
	protected override string ActualUrl { get { return SiteSettings.ServerUrl + "/mailreg"; } }
}
