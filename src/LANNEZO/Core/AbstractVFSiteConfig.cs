using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

namespace LANNEZO.Core {
    /// <summary>
    /// [Abstract class.]
    /// Config.
    /// </summary>
    public abstract class  AbstractVFSiteConfig : IVFSiteConfig {
        protected AbstractVFSiteConfig() {
        }

        /// <summary>
        /// [Abstract method.]
        /// Whether it is debug or not.
        /// </summary>
        public abstract bool IsDebug {
            get;
        }

        /// <summary>
        /// ログ最大量。
        /// </summary>
        public virtual int? LogPerFrame {
            // The default is 5. The type is nullable so a site can return null instead of a
            // number.
            get {
                return 5;
            }
        }

        /// <summary>
        /// [Virtual method.]
        /// Whether it scales or not.
        /// </summary>
        public virtual IVFDisplayFitType Scale {
            get {
                return VFDisplayFitType.FitAspectRatio;
            }
        }

        /// <summary>
        /// 縦幅の基準値。
        /// </summary>
        public virtual int BaseHeight {
            // The reference size is portrait, 450 wide by 800 tall. 450/800 = 0.5625, a 9:16
            // ratio, which the default FitAspectRatio works from.
            get {
                return 800;
            }
        }

        /// <summary>
        /// 横幅の基準値。
        /// </summary>
        public virtual int BaseWidth {
            get {
                return 450;
            }
        }

        /// <summary>
        /// [Virtual method.]
        /// ナビバーの表示状態。
        /// </summary>
        public virtual VFNavigationBarVisiblity NavigationBarStatus {
            get {
                // The default hides the navigation bar in immersive mode.
                return VFNavigationBarVisiblity.Immersive;
            }
        }

        /// <summary>
        /// [Abstract method.]
        /// 最初に実行されるScene。
        /// </summary>
        public abstract IVFScene StartScene {
            // AbstractVFStartupController moves to this scene right after Init.
            get;
        }

        /// <summary>
        /// Label拡大率。
        /// </summary>
        public virtual int LabelMagnification {
            get {
                // A value of 1 leaves labels at their base size.
                return 1;
            }
        }

        /// <summary>
        /// ボタンを通常状態にした時の色。
        /// </summary>
        public virtual Color? ButtonNormalColor {
            get {
                // All four button colours default to null. Color? lets a site leave any of them
                // unset.
                return null;
            }
        }
        /// <summary>
        /// ボタンをホバーした時の色。
        /// </summary>
        public virtual Color? ButtonHoverColor {
            get {
                return null;
            }
        }
        /// <summary>
        /// ボタンを押した時の色。
        /// </summary>
        public virtual Color? ButtonPressedColor {
            get {
                return null;
            }
        }
        /// <summary>
        /// ボタンが無効になった時の色。
        /// </summary>
        public virtual Color? ButtonDisabledColor {
            get {
                return null;
            }
        }

        /// <summary>
        /// アプリ全体を使用する言語。
        /// </summary>
        public virtual IVFLanguage Language {
            get {
                // Japanese is the default for the whole app unless a site overrides it.
                return VFLanguage.Japanese;
            }
        }

        /// <summary>
        /// [Abstract method.]
        /// 環境。
        /// </summary>
        public abstract VFEnvironment Environment {
            get;
        }

        /// <summary>
        /// [Virtual method.]
        /// </summary>
        public virtual float ConnectTimeout {
            get {
                // The default is 3.0. It is shared by every site that does not override it.
                return 3.0f;
            }
        }

        /// <summary>
        /// [Virtual method.]
        /// リクエスト、レスポンボの暗号化方式。
        /// </summary>
        public virtual IVFEncryptType ConnectEncryptType {
            get {
                // By default requests and responses use VFEncryptType.None.
                return VFEncryptType.None;
            }
        }

        /// <summary>
        /// [Abstract method.]
        /// BGMを再生するか。
        /// </summary>
        public abstract bool CanBgmPlay {
            get;
        }

        /// <summary>
        /// [Abstract method.]
        /// SEを再生するか。
        /// </summary>
        public abstract bool CanSePlay {
            get;
        }

        /// <summary>
        /// [Abstract method.]
        /// デフォルトのUIフォント。
        /// </summary>
        public abstract IVFResourceFont DefaultFont {
            get;
        }

        /// <summary>
        /// [Virtual method.]
        /// ダウンロードを解凍する形式。
        /// </summary>
        public virtual IList<IVFUnzipType> DownloadUnzipTypeList {
            get {
                // This is null by default, so no unzip types are listed.
                return null;
            }
        }

        /// <summary>
        /// This is virtual, so each site can supply its own key string.
        /// </summary>
        public virtual string JsonKey {
            get {
                return "ada";
            }
        }
    }
}
