/*
 * Default application callbacks, each returned as a delegate. They are a scene hook that does
 * nothing, result checks that accept everything, bounded retry of failing operations, error
 * logging to the Unity console, and no back key handler.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Core {
    public abstract class  AbstractVFSiteDelegate : IVFSiteDelegate {
        protected AbstractVFSiteDelegate() {
        }

        /// <summary>
        /// シーンにオブジェクトを配置中に色々する時に使えるかも。
        /// </summary>
        public virtual Action SceneInit {
            get {
                // Each read returns a new empty lambda.
                return () => {
                };
            }
        }

        /// <summary>
        /// JSON辞書が正しいかを確認する。
        /// デフォルトはtrue。
        /// </summary>
        public virtual Func<VFJsonDictionary, VFAsyncTaskOperation, bool> CheckDictionaryDaoResultCorrect {
            get {
                return (jsonDic, operation) => {
                    return true;
                };
            }
        }

        /// <summary>
        /// JSON配列が正しいかを確認する。
        /// </summary>
        public virtual Func<VFJsonArray, VFAsyncTaskOperation, bool> CheckArrayDaoResultCorrect {
            get {
                return (jsonArray, operation) => {
                    return true;
                };
            }
        }


        /// <summary>
        /// [Virtual method.]
        /// オペレーション系非同期タスクで問題があった時。
        /// 5回までリトライする実装にしています。
        /// </summary>
        public virtual Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError {
            get {
                return (operation, retryCount, e) => {
                    // Retries while retryCount is at most 5 and finishes the operation otherwise.
                    // For example, a count of 5 retries and a count of 6 finishes.
                    if (retryCount <= 5) {
                        operation.Retry();
                    } else {
                        operation.Finish();
                    }
                };
            }
        }

        /// <summary>
        /// [Virtual method.]
        /// 例外が起きた時。
        /// </summary>
        public virtual Action<Exception> HandleError {
            get {
                return e => {
                    // Only logs; the exception is not rethrown, so when the controllers route
                    // errors here, the Unity event that failed simply ends.
                    Debug.LogError(e);
                };
            }
        }

        /// <summary>
        /// [Virtual method.]
        /// バックキーが押された時。
        /// Actionを呼び出す事で、デフォルトのバックキー処理をする事が出来る。
        /// </summary>
        public virtual Action<Action> OnBackKeyEvent {
            get {
                // Null by default, meaning no custom back key handler unless a subclass supplies
                // one.
                return null;
            }
        }
    }
}
