/*
 * Template for an async SQLite task. OnPreExecute checks that the file exists and opens the
 * database. DoInBackground runs the subclass's Query with ParamList, as a query when HasResult is
 * true and as a non-query otherwise. Any exception is kept until OnPostExecute, which reports it
 * or turns rows into VFJsonDictionary objects, passes them through GetResult and calls the
 * callback. Subclasses supply only the query, parameters, HasResult and GetResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
  public abstract class AbstractVFSqliteDao<T> : AbstractVFAsyncTask
  {
    private Action<T> CallbackMethod;

    private SqliteDatabase SqliteDb;

    private DataTable Result;

    private IVFResource DBFile;

    /// <summary>
    /// Exception from DoInBackground, kept so that it is handled in OnPostExecute.
    /// </summary>
    private Exception CaughtException;

    private Action<Exception> ErrorDelegate;

    public AbstractVFSqliteDao(IVFResource dbFile, Action<T> callback, Action<Exception> errorDelegate = null)
    {
      ErrorDelegate = errorDelegate;
      DBFile = dbFile;
      CallbackMethod = callback;
    }

    protected abstract string Query{ get; }

    protected abstract IList<object> ParamList{ get; }

    protected abstract T GetResult(IList<VFJsonDictionary> result);

    protected abstract bool HasResult{ get; }

    protected bool HasException
    {
      get { return CaughtException != null; }
    }

    protected sealed override void OnPreExecute()
    {
      // With no file, nothing is opened, and OnPostExecute calls back with GetResult(null).
      if (DBFile == null)
      {
        return;
      }
      // A missing file goes to ErrorDelegate if one is given, or else is thrown. SqliteDb stays
      // null either way, so the later steps do nothing.
      if (!DBFile.IsExist)
      {
        if (ErrorDelegate != null)
        {
          ErrorDelegate(new VFResourceNotFoundException(DBFile));
          return;
        }
        else
        {
          throw new VFResourceNotFoundException(DBFile);
        }
      }
      SqliteDb = new SqliteDatabase(DBFile);
    }

    protected sealed override void DoInBackground()
    {
      if (DBFile == null || SqliteDb == null)
      {
        return;
      }
      // Errors are caught here and handled in OnPostExecute, where they are passed on or rethrown.
      try
      {
        if (HasResult)
        {
          Result = SqliteDb.ExecuteQuery(Query, ParamList);
        }
        else
        {
          SqliteDb.ExecuteNonQuery(Query, ParamList);
        }
      }
      catch (Exception caughException)
      {
        CaughtException = caughException;
      }
    }

    protected sealed override bool OnPostExecute()
    {
      // With no callback nothing is reported, not even a caught exception.
      if (CallbackMethod == null)
      {
        return false;
      }
      if (DBFile == null)
      {
        CallbackMethod(GetResult(null));
        return false;
      }
      if (SqliteDb == null)
      {
        return false;
      }
      if (CaughtException != null)
      {
        if (ErrorDelegate != null)
        {
          ErrorDelegate(CaughtException);
          return false;
        }
        // SQLite errors are wrapped with the file they came from; other errors are wrapped as
        // runtime exceptions.
        if (CaughtException is SqliteException)
        {
          throw new VFSqliteException(CaughtException, DBFile);
        }

        throw new VFRuntimeException(CaughtException);
      }
      // Non-query tasks never set Result, so they call back with GetResult(null).
      if (Result == null)
      {
        CallbackMethod(GetResult(null));
        return false;
      }
      var resultList = new List<VFJsonDictionary>();
      foreach (DataRow row in Result.Rows)
      {
        var resultDic = new VFJsonDictionary();
        // Copies each column of the row into the dictionary, keyed by the column name.
        foreach (KeyValuePair<string, object> kvp in row)
        {
          resultDic[kvp.Key] = kvp.Value;
        }
        resultList.Add(resultDic);
      }
      CallbackMethod(GetResult(resultList));
      // True only on the path where rows were read and converted.
      return true;
    }
  }
}
