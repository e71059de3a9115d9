/*
 * Shows a force-update popup whose OK button opens the store page and then builds the same popup
 * again, so it comes back after every press.
 */
using UnityEngine;
using LANNEZO.Core;

public class ForceUpdateScene : AbstractVFScene
{
    public override void Init()
    {
        CreateForceUpdatePopup();
    }

    private void CreateForceUpdatePopup()
    {
        PopupBuildHelper.CreateCommonOKPopup(Message.ForceUpdate,
            PopUpAtlas.ButtonPopupOK,
            () => {
                Application.OpenURL(SiteSettings.StoreUrl);
                CreateForceUpdatePopup();
            }, PopUpAtlas.CommonMaskBackground);
    }
}
