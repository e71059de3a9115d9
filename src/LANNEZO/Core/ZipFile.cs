/*
 * Extracts a zip archive into the directory that holds the archive file, reporting progress as
 * (entries done, total entries). The archive is read twice, once to count entries and once to
 * extract, so the total is known before the first callback. Entries whose path resolves outside
 * that directory write nothing but still count as done.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LANNEZO.Core
{
    public class ZipFile
    {
        public static void UnZip(string filePath, System.Action<int, int> progress = null)
        {
            int totalCount = 0;
            int progressCount = 0;
            // The first pass only counts entries. The stream is then disposed and reopened,
            // because ZipInputStream reads forward only.
            using (var z = new ZipInputStream(File.OpenRead(filePath)))
            {
                while (z.GetNextEntry() != null)
                {
                    totalCount++;
                }
            }

            using (var z = new ZipInputStream(File.OpenRead(filePath)))
            {
                System.Action notice = () =>
                {
                    if (progress != null)
                    {
                        progress(progressCount, totalCount);
                    }
                };
                System.Action action = () =>
                {
                    progressCount++;
                    notice();
                };

                // Reports (0, total) before any entry. Every entry, skipped or not, adds one, so
                // the last report is (total, total).
                notice();

                ZipEntry theEntry;
                while ((theEntry = z.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    string baseDirectory = Path.GetDirectoryName(filePath);
                    // Entry names whose .. segments resolve outside the archive's directory are
                    // skipped.
                    if (!IsInsideDirectory(baseDirectory, baseDirectory + "/" + theEntry.Name))
                    {
                        action();
                        continue;
                    }

                    // create directory
                    if (directoryName.Length > 0)
                    {
                        // Creates the entry's folders first, so that File.Create below has a
                        // parent directory to write into.
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath) + "/" + directoryName);
                    }

                    // An empty file name marks a directory-only entry, which needs no file.
                    if (fileName != String.Empty)
                    {
                        string archiveName = Path.GetDirectoryName(filePath);
                        archiveName += "/";
                        archiveName += theEntry.Name;

                        using (FileStream streamWriter = File.Create(archiveName))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // 一度に2048バイトずつ解凍
                                size = z.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                    action();
                }
            }
        }

        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            // The trailing separator stops a sibling such as base2 from passing a prefix test
            // against base. The ordinal comparison matches characters exactly.
            string root = Path.GetFullPath(baseDirectory + "/");
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }
    }
}
