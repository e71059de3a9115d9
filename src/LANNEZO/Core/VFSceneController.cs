/*
 * Unity component that runs the current scene. When it wakes, it takes the scene published through
 * VFSceneManager and registers itself there. On Start it sets up music, finds or builds the
 * camera, runs the delegate's and the scene's init hooks, and queues the scene's panels. Each
 * Update then builds at most one queued panel against the camera. Every Unity event is wrapped so
 * that exceptions go to the configured delegate instead of escaping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

namespace LANNEZO.Core {
    public class VFSceneController : MonoBehaviour {
        private const string DefaultRootName = "UIRoot";
        private const string DefaultCameraName = "MainCamera";
        private IVFScene scene;
        private GameObject mainCamera;

        #region IVFSceneController

        public GameObject MainCamera {
            get {
                return mainCamera;
            }
        }       

        #endregion

        private void Awake() {
            try {
                OnAwake();
            } catch (Exception e) {
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        private void Start() {
            try {
                OnStart();
            } catch (Exception e) {
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        private void Update() {
            try {
                OnUpdate();
            } catch (Exception e) {
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        private void OnAwake() {
            // Read in Awake, so the scene must already have been published with Move before this
            // component wakes.
            scene = VFSceneManager.Scene;
            VFSceneManager.SceneController = this;
        }

        private void OnStart() {
            // Without a scene nothing is set up, and OnUpdate also returns early for the same
            // null.
            if (scene == null) {
                VFDebug.Log("No Scene");
                return;
            }
            if (scene.BGM != null) {
                // BGMを鳴らす
                scene.BGM.Play();
            } else {
                // BGMを止める
                VFAudioManager.Stop();
            }
            // カメラを探して、カメラが無いならUIRootを作成。
            string cameraName = scene.CameraName == null ? DefaultCameraName : scene.CameraName;
            // This local shadows the field, which is why the field is assigned through
            // this.mainCamera below.
            var mainCamera = GameObject.Find(cameraName);
            if (mainCamera == null) {
                // Builds a UIRoot object and, through its callback, a camera under it that becomes
                // mainCamera.
                CreateRoot();
            } else {
                this.mainCamera = mainCamera;
            }
            // The delegate's hook runs before the scene's own Init.
            VFSettingManager.Delegate.SceneInit();
            scene.Init();

            // panelListにあるパネルを一定間隔で作成する。
            var panelList = scene.PanelList;
            // Panels are only queued here; building them is spread over later Update calls.
            if (panelList != null) {
                CreateList.AddRange(panelList);
            }
        }

        private void OnUpdate() {
            if (scene == null) {
                return;
            }
            if (CreateList.Count == 0) {
                return;
            }

            var panel = CreateList[0];
            // Takes from the front, so panels are built in list order, one per frame. For example,
            // with three panels the last one is built on the third Update after Start.
            CreateList.RemoveAt(0);
            // A null entry still uses up that frame's turn.
            if (panel == null) {
                return;
            }
            panel.Create(mainCamera);
        }

        /// <summary>
        /// UIRootを作成する。
        /// </summary>
        private void CreateRoot() {
            // Root is created with no parent; CreateCamera runs as its callback with the new root
            // object.
            new VFGameObjectBuilder {
                Name = DefaultRootName,
                AddSetting = (gameObject) => {
                    VFBuildHelper.AddUIRoot(gameObject);
                    VFBuildHelper.AddUIPanel(gameObject);
                    VFBuildHelper.AddRigidBody(gameObject);
                }
            }.Create(null, CreateCamera);
        }

        /// <summary>
        /// カメラを作成する。
        /// </summary>
        private void CreateCamera(GameObject root) {
            // Created under root; the callback stores the new object in mainCamera, which panels
            // are later built against.
            new VFGameObjectBuilder {
                Name = DefaultCameraName,
                AddSetting = (gameObject) => {
                    VFBuildHelper.AddCamera(gameObject);
                    VFBuildHelper.AddUICamera(gameObject);
                }
            }.Create(root, gameObject => mainCamera = gameObject);
        }

        /// <summary>
        /// 作成待ちパネル一覧。
        /// </summary>
        List<IVFPanelBuilder> CreateList = new List<IVFPanelBuilder>();
    }
}
