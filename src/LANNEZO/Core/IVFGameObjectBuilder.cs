/*
 * Creates a GameObject, optionally under a parent, and hands it to an optional callback.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFGameObjectBuilder
    {
        void Create(Action<GameObject> callback = null);
        void Create(GameObject parent, Action<GameObject> callback = null);
    }
}
