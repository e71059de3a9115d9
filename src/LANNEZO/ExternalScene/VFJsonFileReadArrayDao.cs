/*
 * Specializes the JSON file reader for arrays by giving the base class a factory that builds a
 * VFJsonArray from the file text.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// 指定したjsonファイルを読み取るDaoクラス
    /// </summary>
    public class VFJsonFileReadArrayDao : VFJsonFileReadDao<VFJsonArray>
    {
        public VFJsonFileReadArrayDao(IVFResource jsonFile, Action<VFJsonArray> callback) : base(jsonFile, callback, text => new VFJsonArray(text))
        {
        }
    }
}
