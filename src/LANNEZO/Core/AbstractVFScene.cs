/*
 * Base for scenes, supplying the defaults that the scene controller reads: no BGM, the default
 * camera name, an empty panel list, and Init and Destroy that do nothing. Data access objects are
 * captured once, at construction, from the Dao and DaoList overrides. Move publishes the scene
 * through VFSceneManager.Scene.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

namespace LANNEZO.Core {
    public abstract class AbstractVFScene : IVFScene {
        /// <summary>
        /// デフォルトのシーン名。
        /// </summary>
        public const string StartupSceneName = "Startup";
        public const string DefaultSceneName = "Main";

        #region IVFScene

        /// <summary>
        /// Dao and DaoList are virtual and are read here, so their overrides run before the derived
        /// constructor's body and must not depend on fields that body sets.
        /// </summary>
        public AbstractVFScene() {
            _InitialDao = Dao;
            // A null DaoList becomes an empty list, so AddDaoList can always add. A non-null list
            // is stored as returned, so later additions go into that same list.
            _AdditionalDaoList = DaoList ?? new List<IVFDao>();
        }

        private IVFDao _InitialDao;

        public IVFDao InitialDao {
            get {
                return _InitialDao;
            }
        }

        private IList<IVFDao> _AdditionalDaoList;

        public IList<IVFDao> AdditionalDaoList {
            get {
                return _AdditionalDaoList;
            }
        }

        protected void AddDaoList(IVFDao dao) {
            _AdditionalDaoList.Add(dao);
        }

        private bool _IsBackKeyEnabled = true;

        public bool IsBackKeyEnabled {
            get {
                return _IsBackKeyEnabled;
            }
            set {
                _IsBackKeyEnabled = value;
            }
        }

        protected virtual IVFDao Dao {
            get {
                return null;
            }
        }

        protected virtual IList<IVFDao> DaoList {
            get {
                return null;
            }
        }
        
        public virtual IVFResourceBGM BGM {
            get {
                return null;
            }
        }

        public virtual string Name {
            get {
                return DefaultSceneName;
            }
        }

        public virtual string CameraName {
            get {
                return null;
            }
        }

        public virtual IList<IVFPanelBuilder> PanelList {
            get {
                // Returns a new list on each read; VFSceneController reads it once, in its Start.
                return new List<IVFPanelBuilder>();
            }
        }

        public virtual void Init() {
        }

        public virtual void Destroy() {
        }

        public void Move() {
            VFSceneManager.Scene = this;
        }

        #endregion
    }
}
