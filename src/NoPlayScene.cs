/*
 * A scene whose panel list holds one panel from NoPlayPopUpBuildHelper, built fresh on every read
 * of PanelList.
 */
using System.Collections.Generic;
using LANNEZO.Core;


public class NoPlayScene : AbstractVFScene
{
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                NoPlayPopUpBuildHelper.CreatePanel()
            };
        }
    }
}
