/*
 * Unity component that boots the app. On Start it publishes the subclass's config, builder and
 * delegate to VFSettingManager, creates the audio manager, runs the app's Init, and then moves to
 * the configured start scene.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Core {
    public abstract class AbstractVFStartupController : MonoBehaviour {
        /// <summary>
        /// 準備ができているか
        /// </summary>
        bool IsReady;

        /// <summary>
        /// 環境設定
        /// </summary>
        protected abstract IVFSiteConfig Config {
            get;
        }

        /// <summary>
        /// ビルダー
        /// </summary>
        protected abstract IVFSiteBuilder Builder {
            get;
        }

        /// <summary>
        /// デリゲート
        /// </summary>
        protected abstract IVFSiteDelegate Delegate {
            get;
        }

        /// <summary>
        /// 各アプリで必ず実装しなければいけないメソッド
        /// </summary>
        protected abstract void Init();

        void Start() {
            try {
                OnStart();
            } catch (Exception e) {
                // Errors are sent to the delegate that OnStart publishes.
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        void OnStart() {
            if (IsReady) {
                return;
            }

            // Set before the work, so a later call returns early even if this one threw partway
            // through.
            IsReady = true;
            // The settings are published first so that the audio manager, Init and the start scene
            // can read them.
            VFSettingManager.Config = Config;
            VFSettingManager.Builder = Builder;
            VFSettingManager.Delegate = Delegate;

            VFAudioManager.Create();

            Init();
            Config.StartScene.Move();
        }
    }
}
