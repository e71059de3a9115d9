/*
 * Describes a scene: its name, its camera name, an InitialDao plus an AdditionalDaoList, its BGM
 * and its panel builders. It has a writable back-key flag and offers the operations Move, Init and
 * Destroy.
 */
using System.Collections.Generic;

namespace LANNEZO.Core
{
    public interface IVFScene
    {
        string Name { get; }
        string CameraName { get; }
        IVFDao InitialDao { get; }
        IList<IVFDao> AdditionalDaoList { get; }
        IVFResourceBGM BGM { get; }
        IList<IVFPanelBuilder> PanelList { get; }
        bool IsBackKeyEnabled { get; set; }
        void Move();
        void Init();
        void Destroy();
    }
}
