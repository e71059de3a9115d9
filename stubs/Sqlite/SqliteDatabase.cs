// Stand-in for the SQLite wrapper the game's Sqlite DAOs use (SqliteDatabase, DataTable, DataRow, SqliteException): real queries through Microsoft.Data.Sqlite, with the DAOs' "?" parameters bound by position.
// SqliteException is the package's own, so errors opening the file and errors of a query are alike.
global using SqliteException = Microsoft.Data.Sqlite.SqliteException;
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using Microsoft.Data.Sqlite;
using SQLitePCL;

public class SqliteDatabase
{
	private readonly string FilePath;

	public SqliteDatabase(IVFResource dbFile)
	{
		FilePath = dbFile.PathWithExtention;
	}

	public DataTable ExecuteQuery(string query, IList<object> paramList = null)
	{
		return Run(query, paramList);
	}

	public void ExecuteNonQuery(string query, IList<object> paramList = null)
	{
		Run(query, paramList);
	}

	// Runs each statement of the text in turn; the rows of the last statement that returns any are kept.
	private DataTable Run(string query, IList<object> paramList)
	{
		var table = new DataTable();
		var builder = new SqliteConnectionStringBuilder { DataSource = FilePath, Mode = SqliteOpenMode.ReadWrite, Pooling = false };
		using (var connection = new SqliteConnection(builder.ToString()))
		{
			connection.Open();
			sqlite3 db = connection.Handle;
			string rest = query;
			while (!string.IsNullOrWhiteSpace(rest))
			{
				sqlite3_stmt stmt;
				Check(db, raw.sqlite3_prepare_v2(db, rest, out stmt, out rest));
				if (stmt.IsInvalid)
				{
					continue;
				}
				using (stmt)
				{
					for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
					{
						Bind(db, stmt, i, paramList != null && i <= paramList.Count ? paramList[i - 1] : null);
					}
					int rc;
					while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
					{
						var row = new DataRow();
						for (int c = 0; c < raw.sqlite3_column_count(stmt); c++)
						{
							row[raw.sqlite3_column_name(stmt, c).utf8_to_string()] = Column(stmt, c);
						}
						table.Rows.Add(row);
					}
					Check(db, rc);
				}
			}
		}
		return table;
	}

	private static void Bind(sqlite3 db, sqlite3_stmt stmt, int index, object value)
	{
		int rc;
		if (value == null)
		{
			rc = raw.sqlite3_bind_null(stmt, index);
		}
		else if (value is string || value is char || value is Enum)
		{
			rc = raw.sqlite3_bind_text(stmt, index, value.ToString());
		}
		else if (value is byte[])
		{
			rc = raw.sqlite3_bind_blob(stmt, index, (byte[])value);
		}
		else if (value is float || value is double || value is decimal)
		{
			rc = raw.sqlite3_bind_double(stmt, index, Convert.ToDouble(value));
		}
		else
		{
			rc = raw.sqlite3_bind_int64(stmt, index, Convert.ToInt64(value));
		}
		Check(db, rc);
	}

	private static object Column(sqlite3_stmt stmt, int c)
	{
		switch (raw.sqlite3_column_type(stmt, c))
		{
			case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, c);
			case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, c);
			case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, c).utf8_to_string();
			case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(stmt, c).ToArray();
			default: return null;
		}
	}

	private static void Check(sqlite3 db, int rc)
	{
		if (rc != raw.SQLITE_OK && rc != raw.SQLITE_ROW && rc != raw.SQLITE_DONE)
		{
			throw new SqliteException(raw.sqlite3_errmsg(db).utf8_to_string(), rc);
		}
	}
}

public class DataTable
{
	public readonly List<DataRow> Rows = new List<DataRow>();
}

/// <summary>
/// One result row: column name to value (long, double, string, byte[] or null).
/// </summary>
public class DataRow : Dictionary<string, object>
{
}
