using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// デバッグ画面で使われます。シーンにジャンプするための入口になります。
    /// </summary>
    public interface IVFScenePortal
    {
        /// <summary>
        /// デバッグ画面で表示される際の名前です。
        /// </summary>
        string Name { get; }
        /// <summary>
        /// ジャンプ先のシーンです。シーンの準備はできているものとして扱われます。
        /// </summary>
        IVFScene Scene { get; }
        /// <summary>
        /// ジャンプ用関数に渡される関数です。
        /// シーンにジャンプする際に呼ばれる関数です。
        /// </summary>
        Action Prepare { get; }
    }
}
