/*
 * Runs a task and passes a bool to an optional callback, which defaults to null.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFAsyncTask
    {
        void Execute(Action<bool> callback = null);
    }
}
