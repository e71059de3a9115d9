namespace LANNEZO.Core
{
    /// <summary>
    /// サーバーディレクトリ抽象クラス
    /// </summary>
    public abstract class AbstractVFServerDirectory : AbstractVFDirectory<IVFServerDirectory>, IVFServerDirectory
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected AbstractVFServerDirectory()
        {
        }
    }
}
