using LANNEZO.Core;
using System;

/// <summary>
/// インセンティブキャンペーン起動
/// </summary>
public class IncentiveConversionDao : AbstractVFHttpConnectDicDao<bool>
{
    #region 列挙体
    /// <summary>
    /// インセンティブキャンペーン起動
    /// </summary>
    enum JsonKey
    {
        /// <summary>
        /// アプリ媒体マスターのID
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
    public IncentiveConversionDao(Action<bool> callback) : base(callback) { }

    /// <summary>
    /// インセンティブキャンペーン起動
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.IncentiveConversionPoint; } }

    /// <summary>
    /// web　アプリ内　で使いやすくする
    /// </summary>
    protected override bool GetResult(VFJsonDictionary result)
    {
        // Always true; the reply's content is not read.
        return true;
    }
}
