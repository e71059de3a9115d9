using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// デバッグ画面で使われます。IVFGameObjectBuilderの生成リストを生成する時に使われます。
    /// </summary>
    public interface IVFDebugDisplayBuildHelper
    {
        /// <summary>
        /// デバッグ画面で表示される際の名前です。
        /// </summary>
        string Name { get; }
        /// <summary>
        /// IVFGameObjectBuilderの生成リストを生成するために使われます。
        /// </summary>
        /// <returns>The IVFGameObjectBuilderの生成リスト</returns>
        IList<IVFGameObjectBuilder> Create();
    }
}
