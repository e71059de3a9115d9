/*
 * Describes still images that have a per-instance server directory and a shared local folder on
 * Android external storage. LocalDir creates one StillDirectory on first use and hands it to every
 * instance. Its Name asks Android for the external storage root, appends two fixed folder names,
 * and creates that folder when it is absent.
 */
using UnityEngine;
using LANNEZO.Core;
using System.IO;

public class ResourceStill : AbstractVFTexture
{
    private string _Name;
    private IVFServerDirectory _ServerDir;
    /// <summary>
    /// Static, so all ResourceStill instances share one StillDirectory.
    /// </summary>
    private static IVFLocalDirectory _LocalDir;

    public ResourceStill(string name, IVFServerDirectory serverDir)
    {
        _Name = name;
        _ServerDir = serverDir;
    }

    protected override string Name
    {
        get { return _Name; }
    }

    protected override IVFServerDirectory ServerDir
    {
        get { return _ServerDir; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            if (_LocalDir != null)
            {
                return _LocalDir;
            }
            _LocalDir = new StillDirectory();

            return _LocalDir;
        }
    }

    /// <summary>
    /// web用静止画ダウンロードファイルの保存場所
    /// </summary>
    private class StillDirectory : AbstractVFLocalDirectory
    {
        private const string PublisherFolder = "gamestudio";
        private const string DoubtFolder = "ダウト";

        public StillDirectory() { }

        protected override IVFLocalDirectory Parent
        {
            get { return null; }
        }

        protected override string Name
        {
            get
            {
                //ストレージのパスを取得
				string path;
				// Each read of Name repeats these Java calls and the existence check; nothing here
				// caches the path.
				AndroidJavaClass environmentClass = new AndroidJavaClass("android.os.Environment");
				AndroidJavaObject extStorageDirectory = environmentClass.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
				AndroidJavaObject file = new AndroidJavaObject("java.io.File", extStorageDirectory, string.Empty);
				string externalStoragePath = file.Call<string>("getPath");
				
				path = externalStoragePath;
				// For a root of /sdcard the result is /sdcard, PublisherFolder and DoubtFolder
				// joined by slashes.
				path = path + "/" + PublisherFolder + "/" + DoubtFolder;
				
                //directory が無い場合は作成
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
				
				// Releases the three Java references once the path string has been copied out of
				// them.
				environmentClass.Dispose();
				extStorageDirectory.Dispose();
				file.Dispose();

                return path;
            }
        }

        /// <summary>
        /// Always true, so this folder is reported as a download location.
        /// </summary>
        public override bool IsDownload
        {
            get { return true; }
        }
    }
}
