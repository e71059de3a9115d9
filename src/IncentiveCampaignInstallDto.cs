/// <summary>
/// This is one install-step image. SortNumber orders entries within InstallImageList.
/// </summary>
public class IncentiveCampaignInstallDto
{
	/// <summary>
	/// 表示順
	/// </summary>
	public int SortNumber { get; set; }
	/// <summary>
	/// 広告段差画像
	/// </summary>
	public string InstallImages { get; set; }
}
