/*
 * Wraps an exception together with the database resource it concerns, and logs the inner exception
 * to the Unity console when constructed.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
    public class VFSqliteException : AbstractVFException
    {
        public VFSqliteException(Exception e, IVFResource dbFile) : base(e)
        {
            DBFile = dbFile;
            UnityEngine.Debug.LogException(e);
        }

        public IVFResource DBFile { get; private set; }
    }
}
