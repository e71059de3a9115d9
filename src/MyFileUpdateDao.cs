/*
 * Reads an update response on the same request as a single boolean.
 */
using LANNEZO.Core;
using System;

public class MyFileUpdateDao : AbstractVFHttpConnectDicDao<bool>
{
    public MyFileUpdateDao(Action<bool> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.EventMyFileRequest; } }

    private enum JsonKey
    {
        exchange_result,
    }

    protected override bool GetResult(VFJsonDictionary result)
    {
        // Both an empty response and a missing exchange_result give false.
        if (result.Count == 0)
        {
            return false;
        }
        
        return result.GetBool(JsonKey.exchange_result, false);
    }
}
