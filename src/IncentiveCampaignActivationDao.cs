using LANNEZO.Core;
using System;

/// <summary>
/// インセンティブキャンペーン起動
/// </summary>
public class IncentiveCampaignActivationDao : AbstractVFHttpConnectDicDao<bool>
{
    #region 列挙体
    /// <summary>
    /// インセンティブキャンペーン起動
    /// </summary>
    enum JsonKey
    {
        /// <summary>
        /// 媒体ID
        /// </summary>
        contents_id,
        /// <summary>
        /// アプリインストールid
        /// </summary>
        conversion_point_id,
    }
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">データ取得後に呼ぶコールバック</param>
    public IncentiveCampaignActivationDao(Action<bool> callback) : base(callback) { }

    /// <summary>
    /// Indicatorの表示フラグ
    /// </summary>
    protected override bool IsShowIndicator { get { return false; } }

    /// <summary>
    /// Indicatorの非表示フラグ
    /// </summary>
    protected override bool IsHideIndicator { get { return false; } }

    /// <summary>
    ///　インセンティブキャンペーン起動
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.IncentiveCampaignActivation; } }

    /// <summary>
    /// 成功　失敗の報告
    /// </summary>
    protected override bool GetResult(VFJsonDictionary result)
    {
        // Always reports true once GetResult runs, because the reply's content is not read;
        // reaching this method is itself the success signal.
        return true;
    }
}
