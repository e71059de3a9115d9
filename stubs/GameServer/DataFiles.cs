// Stand-in for the game's server: builds the served binaries from text at start (SQLite from x.sql, zips from x.zip.d/) and a blank PNG.
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Data.Sqlite;

namespace GameServer
{
	public static class DataFiles
	{
		/// <summary>A 1x1 transparent PNG, served for any missing *.png/*.jpg under files/.</summary>
		public static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		/// <summary>Relative path ('/'-separated) under files/ to built bytes.</summary>
		public static Dictionary<string, byte[]> Build(string filesDir)
		{
			var built = new Dictionary<string, byte[]>();
			if (!Directory.Exists(filesDir)) {
				return built;
			}
			foreach (string dir in Directory.GetDirectories(filesDir, "*.zip.d", SearchOption.AllDirectories)) {
				built[Relative(filesDir, dir.Substring(0, dir.Length - 2))] = Zip(dir);
			}
			foreach (string sql in Directory.GetFiles(filesDir, "*.sql", SearchOption.AllDirectories)) {
				if (!sql.Contains(".zip.d" + Path.DirectorySeparatorChar)) {
					built[Relative(filesDir, sql.Substring(0, sql.Length - 4))] = Sqlite(File.ReadAllText(sql));
				}
			}
			return built;
		}

		private static string Relative(string root, string path)
		{
			return Path.GetRelativePath(root, path).Replace(Path.DirectorySeparatorChar, '/');
		}

		/// <summary>
		/// Zips a folder's files; a *.sql inside becomes the SQLite file without the .sql, and each line of
		/// a *.blank file names an image put in the zip as a blank PNG.
		/// </summary>
		private static byte[] Zip(string dir)
		{
			var memory = new MemoryStream();
			using (var zip = new ZipOutputStream(memory)) {
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
					string name = Relative(dir, file);
					byte[] bytes = File.ReadAllBytes(file);
					if (name.EndsWith(".blank")) {
						foreach (string image in File.ReadAllLines(file)) {
							if (image.Trim().Length > 0) {
								zip.PutNextEntry(new ZipEntry(image.Trim()));
								zip.Write(BlankPng, 0, BlankPng.Length);
							}
						}
						continue;
					}
					if (name.EndsWith(".sql")) {
						name = name.Substring(0, name.Length - 4);
						bytes = Sqlite(File.ReadAllText(file));
					}
					zip.PutNextEntry(new ZipEntry(name));
					zip.Write(bytes, 0, bytes.Length);
				}
			}
			return memory.ToArray();
		}

		private static byte[] Sqlite(string script)
		{
			string temp = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N") + ".db");
			try {
				using (var connection = new SqliteConnection("Data Source=" + temp + ";Pooling=False")) {
					connection.Open();
					using (SqliteCommand command = connection.CreateCommand()) {
						command.CommandText = script;
						command.ExecuteNonQuery();
					}
				}
				return File.ReadAllBytes(temp);
			} finally {
				File.Delete(temp);
			}
		}
	}
}
