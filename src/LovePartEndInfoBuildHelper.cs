/*
 * Shows a popup with the end info for the current episode, fetching its data first when
 * SessionManager.Story.LovePartEndInfo has no entry for the episode id. Closing works through the
 * static IsDestroy flag. The back button and AllDestroy set it, the panel's IsDestroy delegate
 * reads it, and AfterDestroy clears it together with IsDisplay.
 */
using UnityEngine;
using LANNEZO.Core;

public static class LovePartEndInfoBuildHelper
{
    public static bool IsDisplay = false;
    private static bool IsDestroy;

    public static void Create()
    {
        IsDisplay = true;

        if (!SessionManager.Story.LovePartEndInfo.ContainsKey(SessionManager.Story.EpisodeId))
        {
            new LovePartEndInfoDao(result =>
            {
                // A false result builds no popup, and IsDisplay stays true as set above.
                if (!result) { return; }

                CreatePanelBuilder().Create();
            }).Execute();
        }
        else
        {
            CreatePanelBuilder().Create();
        }
    }

    public static void AllDestroy()
    {
        LovePartEndInfoBuildHelper.IsDestroy = true;
    }

    private static IVFPanelBuilder CreatePanelBuilder()
    {
        var close = new System.Action(() =>
        {
            LovePartEndInfoBuildHelper.IsDestroy = true;
        });

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ReleaseHurdlePopup,
            Children = { CreateBackgroundBuilder(), CreateButtonBuilder(close) },
            IsDestroy = () => LovePartEndInfoBuildHelper.IsDestroy,
            AfterDestroy = () =>
            {
                // Resetting IsDestroy here lets the next popup stay open. If it were left true, a
                // new panel would be destroyed as soon as the flag is read.
                LovePartEndInfoBuildHelper.IsDestroy = false;
                LovePartEndInfoBuildHelper.IsDisplay = false;
            },
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupImage,
            Position = ScreenUtil.BodyAreaPosition,
            Texture = new VFTexture("whiteBG.png"),
            Height = 695,
            Width = 479,
            AddSetting = (gameObject) =>
            {
                // The URL is SrcServer.Image, a slash, and the FileName stored for the current
                // episode, which Create checked or fetched before building.
                var url = string
                    .Format("{0}/{1}"
                    , SrcServer.Image
                    , SessionManager.Story.LovePartEndInfo[SessionManager.Story.EpisodeId].FileName);
                var tex = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController
                    .StartCoroutine(ImageUtil.DrawWWWImage(url, tex));
            }
        };
    }

    private static IVFGameObjectBuilder CreateButtonBuilder(System.Action close)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Texture = LovePartEndInfoTexture.BackButton,
            OnClick = close + new System.Action(FooterBuildHelper.RevertFooterButtonsState),
            Position = new VFPosition(0, -307, 0),
        };
    }

    private enum Depth
    {
        PopupImage = 0,
        Button,
    }
}
