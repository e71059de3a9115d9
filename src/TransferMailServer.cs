using UnityEngine;

public class TransferMailServer : LANNEZO.Core.AbstractVFServer
{
	private TransferMailServer(){}
	public static readonly LANNEZO.Core.IVFServer WebRoot = new TransferMailServer();

	/// <summary>
	/// All three environments return the same address, so switching between test, staging and live
	/// never changes where mail-transfer requests go.
	/// </summary>
	protected override string TestUrl { get { return "https://mailreg.game-server.example/doubt_en"; } }
	protected override string StagingUrl { get { return "https://mailreg.game-server.example/doubt_en"; } }
	protected override string ActualUrl { get { return "https://mailreg.game-server.example/doubt_en"; } }
}
