/*
 * Keeps one instance per subclass type that survives scene loads. GetInstance first checks a
 * static cache keyed by type. It then looks for a scene GameObject named after the type's full
 * name, and only if none exists does it create a GameObject with that name and add the component.
 * Found and created objects are both marked DontDestroyOnLoad. ReCreatePermanent destroys the
 * current object and builds a fresh one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    // 消えることのないInstance
    public abstract class AbstractVFPermanent : MonoBehaviour
    {
        /// <summary>
        /// One dictionary is shared by all subclasses and keyed by the concrete type, so each
        /// subclass has its own entry.
        /// </summary>
        private static IDictionary<Type, AbstractVFPermanent> InstanceDic = new Dictionary<Type, AbstractVFPermanent>();

        protected static T GetInstance<T>() where T: AbstractVFPermanent
        {
            var key = typeof(T);

            if (!InstanceDic.ContainsKey(key) && !Find<T>())
            {
                Create<T>();
            }

            return (T)InstanceDic[key];
        }

        private static bool Find<T>() where T : AbstractVFPermanent
        {
            var type = typeof(T);

            // Lookup uses the same full type name that Create gives new objects, so an object
            // already placed in the scene under that name is adopted rather than duplicated.
            var gameObject = GameObject.Find(type.FullName);
            if (gameObject == null) return false;

            DontDestroyOnLoad(gameObject);

            InstanceDic[type] = gameObject.GetComponent<T>();
            return true;
        }

        private static void Create<T>() where T : AbstractVFPermanent
        {
            var type = typeof(T);
            // An instance that is already registered is never replaced here.
            if (InstanceDic.ContainsKey(type))
            {
                return;
            }

            var gameObject = new GameObject(type.FullName);

            // ゲームが進んでもゲームオブジェクトをDestroyしないことを宣言
            DontDestroyOnLoad(gameObject);

            InstanceDic[type] = gameObject.AddComponent<T>();
        }

        public static void ReCreatePermanent<T>() where T : AbstractVFPermanent
        {
            var type = typeof(T);
            // This indexes the cache directly, so T must have been obtained before; otherwise the
            // dictionary throws KeyNotFoundException.
            GameObject.Destroy(InstanceDic[type].gameObject);
            InstanceDic.Remove(type);
            Create<T>();
        }
    }
}
