/*
 * Plain data holder for an episode's end info: popup image, incentive banner and links,
 * early-clear limit, date and bonus, a score, rank S to C hurdle values for Motedo and Milume, and
 * two early-clear flags.
 */
using LANNEZO.Core;

public class EndInfoDto
{
  public int EpisodeId { get; set; }

  public IVFTexture ReleaseHurdlePopupImage { get; set; }
 
  public IVFTexture IncentiveBanner { get; set; }
 
  public int IncentiveCampaignId { get; set; }
   
  public string UrlScheme { get; set; }
   
  public string BannerLinkUrl { get; set; }
 
  public int EarlyClearLimit { get; set; }
 
  public string EarlyClearLimitDate { get; set; }
 
  public int EarlyClearBonus { get; set; }
 
  public int IncentiveBonus { get; set; }

  public int MilumeScore { get; set; }
  
  public int SRankHurdleMotedo { get; set; }
  public int ARankHurdleMotedo { get; set; }
  public int BRankHurdleMotedo { get; set; }
  public int CRankHurdleMotedo { get; set; }
  
  public int SRankHurdleMilume { get; set; }
  public int ARankHurdleMilume { get; set; }
  public int BRankHurdleMilume { get; set; }
  public int CRankHurdleMilume { get; set; }

  /// <summary>
  /// Two independent booleans; nothing in this class stops both from being true at once.
  /// </summary>
  public bool EarlyClearAcquiredFlag { get; set; }
  public bool EarlyClearTermEndFlag { get; set; }
}
