/*
 * Maps the incentive_campaign array of the response into a list of IncentiveCampaignDto. GetResult
 * walks the array and skips elements that are not objects. CreateIncentiveList copies each
 * campaign's fields, and GetInstallList converts that campaign's nested install_images array. The
 * outer list is never null, but InstallImageList is null whenever the nested array is absent or
 * empty.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using System;


/// <summary>
/// インセンティブキャンペーン起動
/// </summary>
public class IncentiveCampaignDao : AbstractVFHttpConnectDicDao<IList<IncentiveCampaignDto>>
{
    #region 列挙体
    /// <summary>
    /// インセンティブキャンペーン起動
    /// </summary>
    enum JsonKey
    {
        /// <summary>
        /// インセンティブキャンペーン管理
        /// </summary>
        incentive_campaign,
        /// <summary>
        /// インセンティブキャンペーンマスターid
        /// </summary>
        m_incentive_campaign_id,
        /// <summary>
        /// 獲得地点マスターid
        /// </summary>
        m_incentive_conversion_point_id,
        /// <summary>
        /// インセンティブコンテンツマスターid
        /// </summary>
        m_incentive_contents_id,
        /// <summary>
        /// アプリinstallid
        /// </summary>
        contents_id,
        /// <summary>
        /// タイトル
        /// </summary>
        subject,
        /// <summary>
        /// 内容
        /// </summary>
        body,
        /// <summary>
        /// アイコン名
        /// </summary>
        icon_file_name,
        /// <summary>
        /// 支払いコインの数
        /// </summary>
        coin_count,
        /// <summary>
        /// 支払いメダルの数
        /// </summary>
        ticket_count,
        /// <summary>
        /// アプリストアのURL
        /// </summary>
        store_url,
        /// <summary>
        /// URLスキーム
        /// </summary>
        url_scheme,
        /// <summary>
        /// 紹介ムービー名
        /// </summary>
        movie_file_name,
        /// <summary>
        /// 認証に成功したか
        /// </summary>
        completed_flag,
        /// <summary>
        /// 詳細画面　タイトル
        /// </summary>
        detail_title,
        /// <summary>
        /// 詳細画面　ファイル名
        /// </summary>
        detail_file_name,
        /// <summary>
        /// インセンティブタイプ(1:ポイント、2:アプリインストール)
        /// </summary>
        campaign_type,
        /// <summary>
        /// アプリインストール：認証用トラッキング用
        /// </summary>
        install_tracking_url,
        /// <summary>
        /// アプリインストール：おすすめアプリのアイコンを表示する
        /// </summary>
        install_appli_icon,
        /// <summary>
        /// アプリインストール：おすすめアプリの名前を表示する
        /// </summary>
        install_appli_name,
        /// <summary>
        /// アプリインストール：おすすめアプリの画像名
        /// </summary>
        install_image_name,
        /// <summary>
        ///　並び順番
        /// </summary>
        sort_number,
        /// <summary>
        /// アプリインストール：スライドのリストを表示する
        /// </summary>
        install_images,
    }
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">データ取得後に呼ぶコールバック</param>
    public IncentiveCampaignDao(Action<IList<IncentiveCampaignDto>> callback) : base(callback) { }

    /// <summary>
    ///　インセンティブキャンペーン起動
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.IncentiveCampaign; } }

    /// <summary>
    /// web　アプリ内　で使いやすくする
    /// </summary>
    protected override IList<IncentiveCampaignDto> GetResult(VFJsonDictionary result)
    {
        // The list is created before any lookup, so an absent campaign key yields an empty list
        // rather than null.
        List<IncentiveCampaignDto> incentiveCampaignList = new List<IncentiveCampaignDto>();
        var incentiveCampaignJson = result.GetJsonArray(JsonKey.incentive_campaign);
        // Without this check, a response that has no campaigns would dereference null on Count.
        if (incentiveCampaignJson != null)
        {
            // The element count is read once, before the loop starts.
            for (int i = 0, count = incentiveCampaignJson.Count; i < count; i++)
            {
                // Looks up the element by position; any element that is not a JSON object comes
                // back null and is handled below.
                var incentiveCampaign = incentiveCampaignJson.GetJsonDic(i);
                if (incentiveCampaign == null)
                {
                    // A skipped element shifts the positions of later campaigns in the output, so
                    // output indexes do not always match array indexes.
                    continue;
                }

                // The order of the output follows the order of the server array; nothing here
                // sorts by sort_number.
                incentiveCampaignList.Add(CreateIncentiveList(incentiveCampaign));
            }
        }
        // The caller receives an empty list, never null, when nothing was parsed.
        return incentiveCampaignList;
    }

    /// <summary>
    /// アプリ内の共通フォーマットに変更
    /// </summary>
    private List<IncentiveCampaignInstallDto> GetInstallList(VFJsonArray result)
    {
        // An absent array and an empty array both collapse to null, so consumers must null-check
        // InstallImageList before iterating it.
        if (result == null || result.Count == 0)
        {
            return null;
        }
        // Built only when at least one install image element exists.
        List<IncentiveCampaignInstallDto> incentiveCampaignInstallImage = new List<IncentiveCampaignInstallDto>();

        // Keeps the array order; sort_number is stored on each DTO but not applied here.
        for (int i = 0; i < result.Count; i++)
        {
            IncentiveCampaignInstallDto dto = new IncentiveCampaignInstallDto();
            var resultJson = result.GetJsonDic(i);
            // An absent sort_number falls back to GetInt's default, so several images may share
            // the same sort value.
            dto.SortNumber = resultJson.GetInt(JsonKey.sort_number);
            // Stores a single image name per element in InstallImages.
            dto.InstallImages = resultJson.GetString(JsonKey.install_image_name);
            incentiveCampaignInstallImage.Add(dto);
        }
        return incentiveCampaignInstallImage;
    }

    /// <summary>
    /// アプリ側で使用するフォーマットに変更
    /// </summary>
    private IncentiveCampaignDto CreateIncentiveList(VFJsonDictionary json)
    {
        // Builds the DTO in one object initializer; each value uses the JSON accessor's default
        // when its key is absent.
        var incentiveCampaignFormat = new IncentiveCampaignDto
        {
            IncentiveCampaignId = json.GetInt(JsonKey.m_incentive_campaign_id),
            IncentiveConversionPointId = json.GetInt(JsonKey.m_incentive_conversion_point_id),
            IncentiveContentsId = json.GetInt(JsonKey.m_incentive_contents_id),
            ContentsId = json.GetInt(JsonKey.contents_id),
            IncentiveFlag = json.GetBool(JsonKey.completed_flag),
            CoinNumber = json.GetInt(JsonKey.coin_count),
            TicktCount = json.GetInt(JsonKey.ticket_count),
            Subject = json.GetString(JsonKey.subject),
            Body = json.GetString(JsonKey.body),
            StoreUrl = json.GetString(JsonKey.store_url),
            AppScheme = json.GetString(JsonKey.url_scheme),
            MovieName = json.GetString(JsonKey.movie_file_name),
            IconFileName = json.GetString(JsonKey.icon_file_name),
            AppliDetailTitle = json.GetString(JsonKey.detail_title),
            AppliDetailFileName = json.GetString(JsonKey.detail_file_name),
            CampaignType = json.GetInt(JsonKey.campaign_type),
            InstallTrackingUrl = json.GetString(JsonKey.install_tracking_url),
            InstallAppliIcon = json.GetString(JsonKey.install_appli_icon),
            InstallAppliName = json.GetString(JsonKey.install_appli_name),
            InstallImageList = GetInstallList(json.GetJsonArray(JsonKey.install_images)),
        };
        // Returns a new DTO per campaign, with InstallImageList possibly null.
        return incentiveCampaignFormat;
    }
}
