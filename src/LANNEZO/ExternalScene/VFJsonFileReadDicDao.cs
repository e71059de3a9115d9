/*
 * Fixes the reader's result type. Once a read succeeds, the file's text goes to the
 * VFJsonDictionary constructor, and the callback receives that dictionary.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// 指定したjsonファイルを読み取るDaoクラス
    /// </summary>
    public class VFJsonFileReadDicDao : VFJsonFileReadDao<VFJsonDictionary>
    {
        public VFJsonFileReadDicDao(IVFResource jsonFile, Action<VFJsonDictionary> callback) : base(jsonFile, callback, text => new VFJsonDictionary(text))
        {
        }
    }
}
