/*
 * Keeps the debug window on screen while debug mode is on. Create gets the instance only when the
 * config's IsDebug flag is set. After that, each Update frame runs OnUpdate, which rebuilds the
 * window through one shared VFDebugWindowBuilder whenever the main camera has no child named after
 * NameAndDepth. The static properties are shared state that other code fills in. Each rebuild
 * reads them again, so a change shows the next time the window is created.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFDebugWindowManager : AbstractVFPermanent
    {
        /// <summary>
        /// Backing field for CurrentPosition; while it is null, the next read computes the position
        /// again from the screen scale.
        /// </summary>
        private static VFPosition _CurrentPosition;
        private static VFDebugWindowBuilder WindowBuilder;

        public static System.Enum NameAndDepth
        {
            get; set;
        }
        public static VFFieldBuildHelper DisplayDataInScene
        {
            get; set;
        }
        public static VFFieldBuildHelper DisplayDataInSite
        {
            get; set;
        }
        public static VFFieldBuildHelper DisplayMemoryInSite
        {
            get; set;
        }
        public static VFScenePortalBuildHelper ScenePortal
        {
            get; set;
        }
        public static VFDebugWindowTone WindowTone
        {
            get; set;
        }

        /// <summary>
        /// Lazily set on first read: with Scale.Left -320 and Scale.Top 480 the first read gives
        /// (-275, 435, 0). Assigning null makes the next read compute it again.
        /// </summary>
        public static VFPosition CurrentPosition
        {
            get
            {
                if (_CurrentPosition == null)
                {
                    // 座標の初期化。スプライトのでかさからスプライトの半分の位置にウィンドウを置く。
                    float left = VFSettingManager.Config.Scale.Left + 45;
                    float top = VFSettingManager.Config.Scale.Top - 45;
                    _CurrentPosition = new VFPosition(left, top, 0);
                }

                return _CurrentPosition;
            }

            set
            {
                _CurrentPosition = value;
            }
        }

        /// <summary>
        /// Builds a new list on every read, always in this order: scene fields, site fields, site
        /// memory, a new preference helper, a new hierarchy helper, then the scene portal. Unset
        /// field helpers and an unset portal are left out. It also overwrites the Name of each
        /// field helper it adds, so a name set elsewhere does not last.
        /// </summary>
        private System.Collections.Generic.List<IVFDebugDisplayBuildHelper> DebugDisplayList
        {
            get
            {
                System.Collections.Generic.List<IVFDebugDisplayBuildHelper> debugDisplayList
                    = new System.Collections.Generic.List<IVFDebugDisplayBuildHelper>();

                if (DisplayDataInScene != null)
                {
                    DisplayDataInScene.Name = "シーン内フィールド";
                    debugDisplayList.Add(DisplayDataInScene);
                }

                if (DisplayDataInSite != null)
                {
                    DisplayDataInSite.Name = "サイト内フィールド";
                    debugDisplayList.Add(DisplayDataInSite);
                }

                if (DisplayMemoryInSite != null)
                {
                    DisplayMemoryInSite.Name = "サイト内メモリー";
                    debugDisplayList.Add(DisplayMemoryInSite);
                }

                debugDisplayList.Add(new VFPreferenceBuildHelper());
                debugDisplayList.Add(new VFHierarchyBuildHelper());

                if (ScenePortal != null)
                {
                    debugDisplayList.Add(ScenePortal);
                }

                return debugDisplayList;
            }
        }

        /// <summary>
        /// An exception from a frame's work goes to the configured error delegate instead of
        /// leaving Update, so the next frame tries again.
        /// </summary>
        private void Update()
        {
            try
            {
                OnUpdate();
            }
            catch (System.Exception e)
            {
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        /// <summary>
        /// VFDebugWindowManagerを生成します。
        /// </summary>
        public static void Create()
        {
            if (VFSettingManager.Config.IsDebug == false)
            {
                return;
            }

            GetInstance<VFDebugWindowManager>();
        }

        private void OnUpdate()
        {
            // With no main camera the scene field data is dropped, so DisplayDataInScene has to be
            // assigned again before scene fields show.
            if (VFSceneManager.MainCamera == null)
            {
                DisplayDataInScene = null;
                return;
            }

            // デバッグウィンドウが既に開かれていたらreturn
            if (VFSceneManager.MainCamera.transform.FindChild(NameAndDepth.ToString()) != null)
            {
                return;
            }

            // The builder is made once and reused, and its settings are set again before every
            // Create. NameAndDepth must be set: the camera check above calls ToString on it, and a
            // null value throws into HandleError each frame. A null WindowTone falls back to
            // Pastel.
            WindowBuilder = WindowBuilder ?? new VFDebugWindowBuilder();
            WindowBuilder.NameAndDepth = NameAndDepth;
            WindowBuilder.DebugDisplayList = DebugDisplayList;
            WindowBuilder.WindowTone = WindowTone ?? VFDebugWindowTone.Pastel;
            WindowBuilder.Create();
        }
    }
}
