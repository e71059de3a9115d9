/*
 * Exception for runtime failures that logs as soon as it is created. Wrapping a .NET exception
 * logs that exception to the Unity console; otherwise a generic error message is logged.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// 実行時エラーが発生した場合にスローされる例外です。
    /// </summary>
    public class VFRuntimeException : AbstractVFException
    {
        /// <summary>
        /// UVF.Core.VFRuntimeExceptionクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="e">発生した.NETの例外</param>
        public VFRuntimeException(Exception e) : base(e)
        {
            Debug.LogException(e);
        }

        /// <summary>
        /// UVF.Core.VFRuntimeExceptionクラスの新しいインスタンスを初期化します。
        /// </summary>
        public VFRuntimeException()
        {
            Debug.LogError("A runtime exception occurred.");
        }
    }
}
