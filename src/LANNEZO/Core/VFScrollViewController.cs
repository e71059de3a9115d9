/*
 * Shows or hides the child objects of its GameObject depending on whether each child's local
 * position lies inside a rectangle given by the Border properties. The borders are in the parent's
 * coordinate space and are converted to local space by subtracting this object's local position.
 * Each frame the controller checks whether its own position or its child count has changed. If
 * either has, it refreshes the borders or rebuilds the child list, then rechecks every child,
 * calling SetActive only where the result differs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFScrollViewController : MonoBehaviour
    {
        /// <summary>
        /// The Border values are read by SetLocalBorder only at Start and when the object moves, so
        /// changing them alone has no effect until then.
        /// </summary>
        public float BorderTop { get; set; }
        public float BorderBottom { get; set; }
        public float BorderLeft { get; set; }
        public float BorderRight { get; set; }
        public UIScrollView.Movement Movement { get; set; }

        private float LocalBorderTop;
        private float LocalBorderBottom;
        private float LocalBorderLeft;
        private float LocalBorderRight;

        // ----- Child表示非表示 ------
        private List<Child> Children;
        /// <summary>
        /// Last local position seen, used to detect movement.
        /// </summary>
        private Vector3 ParentPosition = Vector3.zero;

        /// <summary>
        /// Children is built in OnStart, so this must not be read before then.
        /// </summary>
        private int ChildCount { get { return Children.Count; } }

        void Start()
        {
            try {
                OnStart();
            } catch (Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void Update()
        {
            try {
                OnUpdate();
            } catch (Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void OnStart()
        {
            ParentPosition = gameObject.transform.localPosition;
            // The borders are set before the children are collected. No visibility check happens
            // here, so the first check comes when the position or child count changes.
            SetLocalBorder();
            SetChildren();
        }

        void OnUpdate()
        {
            bool changed = false;
            var transform = gameObject.transform;
            var parentPosition = transform.localPosition;
            if (ParentPosition != parentPosition)
            {
                ParentPosition = parentPosition;
                SetLocalBorder();
                changed = true;
            }

            // Only the count is compared, so replacing one child with another without changing the
            // count does not rebuild the list.
            int count = transform.childCount;
            if (ChildCount != count)
            {
                SetChildren();
                changed = true;
            }

            // Children that move on their own are not rechecked unless the controller moves or the
            // count changes.
            if (changed)
            {
                CheckActiveChildren();
            }
        }

        void SetLocalBorder()
        {
            // Example: BorderTop 100 with the object at local y -40 gives LocalBorderTop 140, so a
            // child at local y 120 is still inside.
            LocalBorderTop = BorderTop - ParentPosition.y;
            LocalBorderBottom = BorderBottom - ParentPosition.y;
            LocalBorderLeft = BorderLeft - ParentPosition.x;
            LocalBorderRight = BorderRight - ParentPosition.x;
        }

        void SetChildren()
        {
            // A new list is built each time, and each Child records the child's current active
            // state.
            Children = new List<Child>();
            foreach (Transform child in gameObject.transform)
            {
                Child ch = new Child(this, child.gameObject);
                Children.Add(ch);
            }
        }

        void CheckActiveChildren()
        {
            foreach (Child child in Children)
            {
                child.CheckActive();
            }
        }

        private class Child
        {
            private bool _Active;
            private Vector3 _LocalPosition;

            private VFScrollViewController _Controller;
            private GameObject _GameObject;

            public Child(VFScrollViewController controller, GameObject gameObject)
            {
                _Controller = controller;
                _GameObject = gameObject;
                // Starting from activeSelf lets the setter skip SetActive when the state already
                // matches.
                _Active = gameObject.activeSelf;
                _LocalPosition = gameObject.transform.localPosition;
            }

            private bool Active
            {
                get
                {
                    return _Active;
                }
                set
                {
                    if (value != _Active)
                    {
                        this._Active = value;
                        this._GameObject.SetActive(value);
                    }
                }
            }

            private Vector3 LocalPosition { get { return _LocalPosition; } }

            public void CheckActive()
            {
                this.Active = this.InField();
            }

            private bool InField()
            {
                // The position is refreshed on each check. The comparisons are strict, so a child
                // exactly on a border counts as outside and is deactivated.
                _LocalPosition = _GameObject.transform.localPosition;
                return (_Controller.LocalBorderBottom < LocalPosition.y && LocalPosition.y < _Controller.LocalBorderTop && _Controller.LocalBorderLeft < LocalPosition.x && LocalPosition.x < _Controller.LocalBorderRight);
            }
        }
    }
}
