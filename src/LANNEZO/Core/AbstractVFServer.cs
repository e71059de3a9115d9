/*
 * Forms the root of a server directory chain. Parent is fixed to null and Name is the server
 * address chosen from the configured environment, so the path of every directory and WebAPI below
 * starts with that address.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// サーバーの設計定義抽象クラス
    /// </summary>
    public abstract class AbstractVFServer : AbstractVFServerDirectory, IVFServer
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected AbstractVFServer()
        {
        }

        /// <summary>
        /// 親ディレクトリ(ルートのためnull)
        /// </summary>
        protected sealed override IVFServerDirectory Parent
        {
            get { return null; }
        }

        /// <summary>
        /// サーバー or ディレクトリ名(環境によって変動)
        /// </summary>
        protected sealed override string Name
        {
            get
            {
                // テストサーバー設定が入っていれば問答無用でテストサーバーへリクエスト
                if (VFSettingManager.Config.Environment == VFEnvironment.Test)
                {
                    return TestUrl;
                }

                // ステージサーバー設定が入っていれば問答無用でステージングサーバーへリクエスト
                if (VFSettingManager.Config.Environment == VFEnvironment.Staging)
                {
                    return StagingUrl;
                }

                return ActualUrl;
            }
        }

        /// <summary>
        /// 本番サーバーアドレス
        /// </summary>
        protected abstract string ActualUrl { get; }

        /// <summary>
        /// テストサーバーアドレス
        /// </summary>
        protected virtual string TestUrl
        {
            get { return null; }
        }

        /// <summary>
        /// ステージングサーバーアドレス
        /// </summary>
        protected virtual string StagingUrl
        {
            get { return null; }
        }
    }
}
