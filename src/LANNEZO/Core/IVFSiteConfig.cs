namespace LANNEZO.Core
{
	using System.Collections.Generic;
	using UnityEngine;

    /// <summary>
    /// サイト情報管理（設定用）
    /// </summary>
	public interface IVFSiteConfig
	{
        // SCENE
        /// <summary>スタート時のシーン</summary>
        IVFScene StartScene { get; }
        // SYSTEM
        /// <summary>実行環境</summary>
        VFEnvironment Environment { get; }
        /// <summary>デバッグモードか</summary>
        bool IsDebug { get; }
        /// <summary>ログを毎フレーム表示するか</summary>
        int? LogPerFrame { get; }
        /// <summary>bgmが再生できるか</summary>
        bool CanBgmPlay { get; }
        /// <summary>seが再生できるか</summary>
        bool CanSePlay { get; }
        /// <summary>スケーリングモード</summary>
        IVFDisplayFitType Scale { get; }
        /// <summary>UI用の基準画面縦幅</summary>
        int BaseHeight { get; }
        /// <summary>UI用の基準画面横幅</summary>
        int BaseWidth { get; }
        /// <summary>ナビゲーションバー表示状態</summary>
        VFNavigationBarVisiblity NavigationBarStatus { get; }

        // UI
        /// <summary>デフォルトのフォントを取得</summary>
        IVFResourceFont DefaultFont { get; }
        /// <summary>フォントの拡大率を調整する。(Priorityの設定を大きくするのと同じような動作)</summary>
        int LabelMagnification { get; }
        /// <summary>ボタン通常時の色</summary>
        Color? ButtonNormalColor { get; }
        /// <summary>ボタンhover時の色</summary>
        Color? ButtonHoverColor { get; }
        /// <summary>ボタン押されている時の色</summary>
        Color? ButtonPressedColor { get; }
        /// <summary>ボタン操作不能時の色</summary>
        Color? ButtonDisabledColor { get; }
        /// <summary>言語設定</summary>
        IVFLanguage Language { get; }

        // ネットワーク
        /// <summary>接続タイムアウト</summary>
        float ConnectTimeout { get; }
        /// <summary>暗号化して送受信するか</summary>
        IVFEncryptType ConnectEncryptType { get; }

        /// <summary>ダウンロード時の解凍方法のリスト</summary>
        IList<IVFUnzipType> DownloadUnzipTypeList { get; }

        /// <summary>JSONのキー</summary>
        string JsonKey { get; }
    }
}
