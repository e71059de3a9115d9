namespace LANNEZO.Core {
	/// <summary>
	/// Font。
	/// </summary>
    public class VFFont : AbstractVFResourceFont {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        /// <summary>
		/// Initializes a new instance of the <see cref="LANNEZO.Core.VFFont"/> class.
		/// </summary>
		/// <param name='name'>
		/// 名前。
		/// </param>
		/// <param name='localDir'>
		/// ローカルファイルのディレクトリ情報。指定が無い場合はFont用の初期値が使用される。
		/// </param>
        /// <param name='serverDir'>
		/// サーバーファイルのディレクトリ情報。
		/// </param>
		public VFFont(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            // Null names are rejected before anything else so the path getters never see null.
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
            // A null localDir falls back to Font under the resource root, so LocalDir is never
            // null here.
            _LocalDir = localDir ?? VFResourceDirectory.Font;
            // serverDir is optional; without it Url stays null.
            _ServerDir = serverDir;
		}

        #region AbstractVFResource

        protected override string Name {
            get {
                return _Name;
            }
        }

        protected override IVFLocalDirectory LocalDir {
            get {
                return _LocalDir;
            }
        }

        protected override IVFServerDirectory ServerDir {
            get {
                return _ServerDir;
            }
        }

        #endregion
    }
}
