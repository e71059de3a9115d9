/*
 * Bundles site-wide callbacks as read-only properties: scene init, two bool validators for
 * dictionary and array results together with their operation, an async-task error handler that
 * also receives an int, a general exception handler, and a back-key handler that receives an
 * Action.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFSiteDelegate
    {
        Action SceneInit { get; }
        Func<VFJsonDictionary, VFAsyncTaskOperation, bool> CheckDictionaryDaoResultCorrect { get; }
        Func<VFJsonArray, VFAsyncTaskOperation, bool> CheckArrayDaoResultCorrect { get; }
        Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError { get; }
        Action<Exception> HandleError { get; }
        Action<Action> OnBackKeyEvent { get; }
    }
}
