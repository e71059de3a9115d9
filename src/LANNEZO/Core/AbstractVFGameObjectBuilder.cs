/*
 * Builds a Unity GameObject from settings held on the builder object. Create records the parent
 * and runs CreateObject, which instantiates the object, parents it and copies the main camera's
 * layer. It then runs BuilderSetting and AddSetting, converts an absolute Position into a local
 * one, and applies position, scale and rotation. Finally it builds the children under the new
 * object and invokes the callbacks. Derived builders add their component setup to BuilderSetting
 * in their constructors, and delegates run in the order they were added, so the base
 * ControllerSetting runs before any setup a derived constructor adds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LANNEZO.Core
{
    public class AbstractVFGameObjectBuilder : IVFGameObjectBuilder
    {
        /// <summary>
        /// Holds the constructor callback and any callback passed to Create, combined into one
        /// delegate and invoked with the finished object after its children are built.
        /// </summary>
        private Action<GameObject> Callback;

        public AbstractVFGameObjectBuilder(Action<GameObject> callback = null)
        {
            // By default the object sits at its parent's origin at unit scale, and
            // LocalEulerAngles stays at zero rotation.
            LocalPosition = new VFPosition(0, 0, 0);
            LocalScale = Vector3.one;
            BuilderSetting += ControllerSetting;
            if (callback != null) Callback += callback;
        }

        /// <summary>
        /// Enumを指定して、オブジェクトの名前と深度をセットします。
        /// Enumの名前と深度が自動で、Name, Depthにセットされます。
        /// </summary>
        /// <value>The name and depth.</value>
        public Enum NameAndDepth { set { Name = value.ToString(); Depth = value.GetHashCode(); } }

        public string Name { get; set; }

        public int Depth { get; set; }

        public VFPosition Position { get; set; }

        public VFPosition LocalPosition { get; set; }

        public Vector3 LocalScale { get; set; }

        public Vector3 LocalEulerAngles { get; set; }

        public IVFResourceAnimation Animation { get; set; }

        public List<IVFGameObjectBuilder> Children { get { return _Children; } set { _Children = value; } }
        private List<IVFGameObjectBuilder> _Children = new List<IVFGameObjectBuilder>();

        public Action<GameObject> AddSetting { get; set; }

        public Action Update { get; set; }

        public Func<bool> IsDestroy { get; set; }

        public Action AfterDestroy { get; set; }

        public Func<VFPosition> UpdatePosition { get; set; }

        public Func<Vector3> UpdateRotation { get; set; }

        public Func<Vector3> UpdateScale { get; set; }

        public Action OnAnimationEnd { get; set; }

        protected Action<GameObject> BuilderSetting { get; set; }

        protected virtual GameObject CreateInstance { get { return new GameObject(); } }

        protected virtual void AddChildren(GameObject gameObject)
        {
            foreach (var child in Children)
            {
                // Null entries in Children are skipped. Each child is built under the new object
                // after that object's own position is set, so a child's absolute Position is
                // measured against it.
                if (child == null) continue;
                else child.Create(gameObject);
            }
        }

        public GameObject Parent { get; private set; }

        public void Create(Action<GameObject> callback = null)
        {
            // With no parent given, the object is placed under the scene's main camera object.
            Create(VFSceneManager.MainCamera, callback);
        }

        public void Create(GameObject parent, Action<GameObject> callback = null)
        {
            // Parent is recorded before building because CreateObject reads it both for parenting
            // and for turning Position into a local position.
            Parent = parent;
            if (callback != null) Callback += callback;

            CreateObject();
        }

        private void CreateObject()
        {
            var gameObject = CreateInstance;
            //名
            gameObject.name = Name;

            // 親を決める
            if (Parent != null)
            {
                gameObject.transform.parent = Parent.transform;
            }

            // レイヤーを設定する
            if (VFSceneManager.MainCamera != null)
            {
                gameObject.layer = VFSceneManager.MainCamera.layer;
            }

            // 固有設定
            if (BuilderSetting != null)
            {
                // BuilderSetting runs before AddSetting, so additions can see sizes that the
                // builder's own setup filled in. Both run before the position is applied, so they
                // may still change LocalPosition or Position.
                BuilderSetting(gameObject);
            }
            // 追加設定（必要機能をinsertで追加で使用）
            if (AddSetting != null)
            {
                AddSetting(gameObject);
            }

            //絶対位置をセット
            if (Parent != null && Position != null)
            {
                // Position is absolute, so subtracting the parent's absolute position gives the
                // local offset, with Z forced to 0. For example, Position (100, 50) under a parent
                // at absolute (30, 20, 5) gives LocalPosition (70, 30, 0), replacing any
                // LocalPosition set by hand.
                var parentPos = GetAbsolutePosition(Parent.transform);
                LocalPosition = new VFPosition(Position.X - parentPos.x, Position.Y - parentPos.y,0);
            }

            //相対位置をセット
            if (LocalPosition != null)
            {
                gameObject.transform.localPosition = LocalPosition.Position;
            }
            else
            {
                gameObject.transform.localPosition = Vector3.zero;
            }

            //拡大
            gameObject.transform.localScale = LocalScale;

            //回転
            gameObject.transform.localEulerAngles = LocalEulerAngles;

            //子を作る
            AddChildren(gameObject);

            // コールバック処理
            if (Callback != null) Callback(gameObject);
        }

        private void ControllerSetting(GameObject gameObject)
        {
            // UPDATE処理
            if (Update != null)
            {
                // One controller is added for each update or destroy delegate that is set, and
                // each controller is handed its delegate; delegates left null add nothing.
                var ctrl = gameObject.AddComponent<VFUpdateController>();
                ctrl.UpdateDelegate = Update;
            }

            // 削除判定をつける
            if (IsDestroy != null)
            {
                var controller = gameObject.AddComponent<VFDestroyController>();
                controller.IsDestroy = IsDestroy;

                // 削除処理をつける
                if (AfterDestroy != null)
                {
                    // AfterDestroy is attached only together with IsDestroy; set on its own it is
                    // ignored.
                    controller.AfterDestroy = AfterDestroy;
                }
            }

            //位置の動的処理
            if (UpdatePosition != null)
            {
                var controller = gameObject.AddComponent<VFPositionController>();
                controller.UpdatePosition = UpdatePosition;
            }

            //拡大縮小の動的処理
            if (UpdateScale != null)
            {
                var controller = gameObject.AddComponent<VFScaleController>();
                controller.UpdateScale = UpdateScale;
            }

            //回転の動的処理
            if (UpdateRotation != null)
            {
                var controller = gameObject.AddComponent<VFRotateController>();
                controller.UpdateRotation = UpdateRotation;
            }

            // アニメーション処理
            if (Animation != null)
            {
                var controller = gameObject.AddComponent<VFAnimationController>();
                // OnAnimationEnd is passed even when null. The controller is added before the
                // clip, so it is already on the object when playback starts.
                controller.OnAnimationEnd = OnAnimationEnd;
                VFBuildHelper.AddAnimation(gameObject, Animation);
            }
        }

        /// <summary>
        /// 渡したtransformから再帰的に親を遡って絶対位置を取得します。
        /// </summary>
        /// <returns>The absolute position.</returns>
        /// <param name="transform">Transform.</param>
        private Vector3 GetAbsolutePosition(Transform transform)
        {
            // Sums local positions up to the root without applying any parent scale or rotation.
            // For example, a child at (10, 0) under a parent at (5, 5) under a root at (1, 1)
            // gives (16, 6).
            if (transform.parent == null)
                return transform.localPosition;
            else
                return transform.localPosition + GetAbsolutePosition(transform.parent);
        }
    }
}
