/*
 * Describes a single file resource: its name, its plain, extended, WWW and URL paths, and flags
 * for download, asset bundle and existence. It also exposes its bytes and its asset bundle, and
 * can copy to another resource, delete itself, check CanSave and Save a byte array.
 */
namespace LANNEZO.Core
{
    public interface IVFResource
    {
        string FileName { get; }
        bool IsDownload { get; }
        bool IsAssetBundle { get; }
        string Path { get; }
        string PathWithExtention { get; }
        string WWWPath { get; }
        string Url { get; }
        IVFAssetBundle AssetBundle { get; }
        byte[] Bytes { get; }
        bool IsExist { get; }
        void Copy(IVFResource target);
        void Delete();
        bool CanSave(byte[] bytes);
        void Save(byte[] bytes);
    }
}
