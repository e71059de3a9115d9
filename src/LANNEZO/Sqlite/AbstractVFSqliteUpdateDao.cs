/*
 * Base for write tasks: HasResult is fixed to false, so statements run as non-queries. The
 * callback receives whether no exception was caught.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
  public abstract class AbstractVFSqliteUpdateDao : AbstractVFSqliteDao<bool>
  {
    public AbstractVFSqliteUpdateDao(IVFResource dbFile, Action<bool> callback, Action<Exception> errorDelegate = null)
      : base(dbFile, callback, errorDelegate)
    {
    }

    protected sealed override bool HasResult
    {
      get { return false; }
    }

    protected sealed override bool GetResult(IList<VFJsonDictionary> result)
    {
      // Exceptions are reported or thrown before GetResult is reached, so the callback gets true
      // whenever it runs.
      return !HasException;
    }
  }
}
