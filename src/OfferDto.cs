using System.Collections.Generic;
using LANNEZO.Core;


/// <summary>
/// OfferType and OfferTimingType are raw ints compared with the OfferAnimationBuildHelper enums
/// (type 1 purchase, 2 love-part exchange; timing 1 my page, 2 read end). The count of
/// OfferAnimationImageList decides when the offer panel is built.
/// </summary>
public class OfferDto
{
    /// <summary>
    /// オファーID
    /// </summary>
    public int OfferId { get; set; }

    /// <summary>
    /// ポップアップ背景画像リソース
    /// </summary>
    public IVFTexture PopupBackgroundFileName { get; set; }

    /// <summary>
    /// オファー種別
    /// </summary>
    public int OfferType { get; set; }

    /// <summary>
    /// オファータイミング種別
    /// </summary>
    public int OfferTimingType { get; set; }

    /// <summary>
    /// 表示期限表示フラグ
    /// </summary>
    public bool TimeLimitDisplayFlag { get; set; }

    /// <summary>
    /// 表示回数確認フラグ
    /// </summary>
    public bool LimitCheckFlag { get; set; }

    /// <summary>
    /// オファー演出左画像リソース
    /// </summary>
    public IVFTexture OfferAnimationImageFileNameLeft { get; set; }

    /// <summary>
    /// オファー演出右画像リソース
    /// </summary>
    public IVFTexture OfferAnimationImageFileNameRight { get; set; }

    /// <summary>
    /// オファー演出センター画像リソース
    /// </summary>
    public IVFTexture OfferAnimationImageFileNameCenter { get; set; }

    /// <summary>
    /// オファー演出に使用する画像リスト
    /// </summary>
    public List<IVFTexture> OfferAnimationImageList { get; set; }

    /// <summary>
    /// オファー商品一覧アイテム
    /// </summary>
    public List<OfferItemDto> OfferItemDtoList { get; set; }

    /// <summary>
    /// ラブエピ商品一覧アイテム
    /// </summary>
    public List<OfferEpisodeDto> OfferEpisodeDtoList { get; set; }
}
