/*
 * Static helpers that each add one component to a GameObject and set it up. They cover a kinematic
 * body, a trigger box collider, NGUI root, panel, camera, event camera, button and click sound,
 * and a legacy animation that plays at once. Each call adds a new component rather than reusing
 * one already present.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    ///     各種コンポーネントの設定を行うクラスです。
    /// </summary>
    public static class VFBuildHelper
    {
        /// <summary>
        /// RigidBodyを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        public static void AddRigidBody(GameObject gameObject)
        {
            // A kinematic body without gravity is not moved by physics, but it lets trigger
            // colliders on the object report contacts, since Unity raises trigger events only when
            // a rigidbody is involved.
            Rigidbody body = gameObject.AddComponent<Rigidbody>();
            body.useGravity = false;
            body.isKinematic = true;
        }

        /// <summary>
        /// BoxColliderを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        public static void AddBoxCollider(GameObject gameObject, int width, int height)
        {
            BoxCollider collider = gameObject.AddComponent<BoxCollider>();
            // The collider is a trigger centred on the object with zero depth; for width 200 and
            // height 80 its size is (200, 80, 0).
            collider.isTrigger = true;
            collider.center = Vector3.zero;
            collider.size = new Vector3(width, height, 0);
        }

        /// <summary>
        /// UIRootを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        public static void AddUIRoot(GameObject gameObject)
        {
            UIRoot uiRoot = gameObject.AddComponent<UIRoot>();
            // Constrained scaling fits the UI to the configured manual height.
            uiRoot.scalingStyle = UIRoot.Scaling.Constrained;
            uiRoot.manualHeight = VFSettingManager.Config.Scale.ManualHeight;
        }

        /// <summary>
        /// UIPanelを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        /// <param name="depth">深度</param>
        public static void AddUIPanel(GameObject gameObject, int depth = 0)
        {
            UIPanel uiPanel = gameObject.AddComponent<UIPanel>();
            uiPanel.depth = depth;
        }

        /// <summary>
        /// Cameraを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        public static void AddCamera(GameObject gameObject)
        {
            Camera camera = gameObject.AddComponent<Camera>();
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = Color.black;
            // An orthographic camera with size 1 and clip planes from -2 to 2 draws only what lies
            // within 2 units in front of or behind it, over a solid black background.
            camera.orthographic = true; // unity基本設定
            camera.orthographicSize = 1; // unity基本設定
            camera.nearClipPlane = -2f;
            camera.farClipPlane = 2f;
        }

        /// <summary>
        /// UICameraを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        public static void AddUICamera(GameObject gameObject)
        {
            UICamera uiCamera = gameObject.AddComponent<UICamera>();
            // UI_3D makes NGUI raycast against 3D colliders, which is what the box colliders added
            // by AddBoxCollider provide.
            uiCamera.eventType = UICamera.EventType.UI_3D;
        }

        /// <summary>
        /// UIButtonを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        /// <param name="normalColor">Normalの色</param>
        /// <param name="hoverColor">Hoverの色</param>
        /// <param name="pressedColor">Pressedの色</param>
        /// <param name="disabledColor">Disabledの色</param>
        public static void AddUIButton(GameObject gameObject,
            Color? normalColor, Color? hoverColor, Color? pressedColor, Color? disabledColor
            )
        {
            UIButton btn = gameObject.AddComponent<UIButton>();
            // The button tints itself and its sprite fields are cleared, so state changes alter
            // only the colour and never swap sprites.
            btn.tweenTarget = gameObject;
            btn.normalSprite = null;
            btn.hoverSprite = null;
            btn.pressedSprite = null;
            btn.disabledSprite = null;

            // A null colour leaves the UIButton default for that state in place.
            if (normalColor != null) btn.defaultColor = normalColor.Value;
            if (hoverColor != null) btn.hover = hoverColor.Value;
            if (pressedColor != null) btn.pressed = pressedColor.Value;
            if (disabledColor != null) btn.disabledColor = disabledColor.Value;
        }

        /// <summary>
        /// UIPlaySoundを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        /// <param name="audioClip">UnityのAudioClip</param>
        public static void AddUIPlaySound(GameObject gameObject, AudioClip audioClip)
        {
            UIPlaySound playSound = gameObject.AddComponent<UIPlaySound>();
            playSound.trigger = UIPlaySound.Trigger.OnClick;
            playSound.audioClip = audioClip;
        }

        /// <summary>
        /// Animationを追加します。
        /// </summary>
        /// <param name="gameObject">UnityのGameObject</param>
        /// <param name="animation">アニメーションリソース</param>
        public static void AddAnimation(GameObject gameObject, IVFResourceAnimation animation)
        {
            var anim = gameObject.AddComponent<Animation>();
            var clip = animation.GetAnimation();

            // The clip gets an EndEvent at its last frame unless it already has one, so building
            // the same clip object again does not add a second event. Unity calls a method named
            // EndEvent on the object's components when playback reaches that point.
            bool addEndEvent = false;
            foreach(var ev in clip.events){
                if (ev.functionName == "EndEvent")
                {
                    addEndEvent = true;
                    break;
                }
            }
            if (false == addEndEvent) {
                AnimationEvent ev = new AnimationEvent();
                ev.functionName = "EndEvent";
                ev.time = clip.length;
                clip.AddEvent(ev);
            }
            // The clip is registered under its own name and starts playing at once.
            anim.AddClip(clip, clip.name);
            anim.Play(clip.name);
        }
    }
}
