/*
 * Models a chain of path segments: each directory has a parent and its own name, and Path joins
 * the two with VFStringUtil.ConcatSlash, so a leaf's path is built by recursing up to the root.
 * GetPath appends a file name to that path, and ToString returns the same Path.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// URLの階層構造定義
    /// </summary>
    public abstract class AbstractVFDirectory<T> : IVFDirectory where T : IVFDirectory
    {
        private string _Path;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected AbstractVFDirectory()
        {
        }

        /// <summary>
        /// 親ディレクトリ
        /// </summary>
        protected abstract T Parent { get; }

        /// <summary>
        /// ディレクトリ名
        /// </summary>
        protected abstract string Name { get; }

        /// <summary>
        /// ディレクトリパス
        /// </summary>
        public string Path {
            get
            {
                // Path is computed once and cached, so later changes to Parent or Name are not
                // seen. For a server root whose Name depends on the configured environment, the
                // environment in effect at the first access is the one that sticks.
                if (_Path == null)
                {
                    _Path = VFStringUtil.ConcatSlash(Parent, Name);
                }
                return _Path;
            }
        }

        /// <summary>
        /// ファイル名を結合
        /// </summary>
        public string GetPath(string fileName)
        {
            return VFStringUtil.ConcatSlash(Path, fileName);
        }

        /// <summary>
        /// パス名取得
        /// </summary>
        /// <returns>パス文字列</returns>
        public override string ToString()
        {
            return Path;
        }
    }
}
