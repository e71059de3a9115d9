/*
 * Base for SELECT tasks: HasResult is fixed to true, so the query's rows reach GetResult.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
  public abstract class AbstractVFSqliteSelectDao<T> : AbstractVFSqliteDao<T>
  {
    public AbstractVFSqliteSelectDao(IVFResource dbFile, Action<T> callback, Action<Exception> errorDelegate = null)
      : base(dbFile, callback, errorDelegate)
    {
    }

    protected sealed override bool HasResult
    {
      get { return true; }
    }
  }
}
