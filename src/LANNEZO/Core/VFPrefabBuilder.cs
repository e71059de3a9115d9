/*
 * Builds an object by cloning a prefab loaded through VFResourceManager, then lets the base
 * builder rename, parent, position and extend the clone like any other object.
 */
using UnityEngine;
using System;

namespace LANNEZO.Core
{
    public class VFPrefabBuilder : AbstractVFGameObjectBuilder
    {
        public VFPrefabBuilder(Action<GameObject> callback = null) : base(callback) { }

        /// <summary>
        /// プレファブリソース
        /// </summary>
        /// <value>The prefab.</value>
        public IVFResource Prefab { get; set; }

        protected override GameObject CreateInstance
        {
            get
            {
                return UnityEngine.Object.Instantiate(VFResourceManager.GetResource<GameObject>(Prefab)) as GameObject;
            }
        }
    }
}
