/*
 * A concrete directory node built either from a parent and a name or from a single path with no
 * parent. In both cases Path is assembled by the base class and cached on first use.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// サーバーディレクトリ
    /// </summary>
    public class VFServerDirectory : AbstractVFServerDirectory
    {
        private IVFServerDirectory _Parent;
        private string _Name;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親ディレクトリ</param>
        /// <param name="name">ファイル名</param>
        public VFServerDirectory(IVFServerDirectory parent, string name)
        {
            // Both arguments are required; a null for either throws VFArgumentNullException, which
            // also writes an error log entry.
            if (parent == null)
            {
                throw new VFArgumentNullException("parent");
            }
            if (name == null)
            {
                throw new VFArgumentNullException("name");
            }
            _Parent = parent;
            _Name = name;
        }

        /// <summary>
        /// コンストラクタ
        /// <para>WebAPI等の末端で利用するファイルクラスでの利用</para>
        /// </summary>
        /// <param name="path">ファイル名(フルパス)</param>
        public VFServerDirectory(string path)
        {
            if (path == null)
            {
                throw new VFArgumentNullException("path");
            }
            // _Parent stays null, as it does for an AbstractVFServer root, so the given path
            // becomes the first segment.
            _Name = path;
        }

        /// <summary>
        /// 親ディレクトリ
        /// </summary>
        protected override IVFServerDirectory Parent { get { return _Parent; } }

        /// <summary>
        /// ディレクトリ名
        /// </summary>
        protected override string Name { get { return _Name; } }
    }
}
