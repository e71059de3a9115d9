using System;
using LANNEZO.Core;

/// <summary>
/// 男図鑑の新着マーク更新処理の外部から呼び出されるダオです。
/// </summary>
public class OtokoZukanNewMarkDao : AbstractVFHttpConnectDicDao<bool>
{
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
    public OtokoZukanNewMarkDao (Action<bool> callback)
        : base (callback)
    {
    }

    #endregion

    #region AbstractVFHttpConnectDaoからのオーバーライドメソッド

    /// <summary>
    /// 接続先CGIを表す列挙型を返します。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.OtokoZukanNewMark;
        }
    }

    /// <summary>
    /// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
    /// </summary>
    /// <param name="result">サーバから返却された内容</param>
    /// <returns>変換した結果</returns>
    protected override bool GetResult (VFJsonDictionary result)
    {
        // An empty reply counts as a failed update, and the callback receives false.
        if (result.Count == 0)
        {
            return false;
        }

        // A missing key also gives false through the explicit default, so true is returned only
        // when the server reports it.
        return result.GetBool(JsonKey.new_flag_update_result, false);
    }

    #endregion

    /// <summary>
    /// JSONキーを定義する列挙型です。
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// 更新結果
        /// </summary>
        new_flag_update_result
    }
}
