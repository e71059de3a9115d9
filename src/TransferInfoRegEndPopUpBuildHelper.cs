/*
 * Shows the result popup for a transfer: a mask, then an animated small background holding a bold
 * message label, an OK button and a charm. The text comes from the static TransferRegEndMassage.
 * Callers must set it before CreatePopup, because CreateLabel copies it when the builders are
 * built. OK moves to the Start scene.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 譲渡引継ぎ結果のポップアップを作成するメソッドが集まった静的クラスです
/// </summary>
public static class TransferInfoRegEndPopUpBuildHelper
{
    /// <summary>表示する文言</summary>
    public static string TransferRegEndMassage = string.Empty;

    /// <summary>
    /// ポップアップを表示します
    /// </summary>
    public static void CreatePopup()
    {
        // A new panel builder is made on every call, so each call shows the message as it stands
        // at that moment.
        CreatePanel().Create(null);
    }

    /// <summary>
    /// Panelのポップアップビルダーを作成します
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreatePanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TransferInfoRegEndPopup,
            Children =
            {
                CreateCommonMask(),
                CreateBackground(),
            }
        };
    }

    /// <summary>
    /// マスクを作成するビルダーを作成します
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        // The mask has no sprite and covers the configured base width and height.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight,
            Width = VFSettingManager.Config.BaseWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// 背景を作成するビルダーを作成します
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            Animation = new PopupAnimation(),
            Height = 272,
            Width = 400,
            Children =
            {
                CreateLabel(),
                CreateOKButton(),
                CreateCharmKnigtLeftBuilder()
            },
        };
    }

    /// <summary>
    /// ラベルを作成するビルダーを作成します
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateLabel()
    {
        // The [b] prefix is NGUI bold markup, so the whole message renders bold.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, 45, 0),
            Message = new VFMessage("[b]" + TransferRegEndMassage),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
        };
    }

    /// <summary>
    /// OKボタンを作成するビルダーを作成します
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateOKButton()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.OKButton,
            Sprite = PopUpAtlas.ButtonPopupOK,
            Position = new VFPosition(0, -40, 0),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Pressing OK moves straight to the Start scene; the handler does nothing else.
                Scene.Start.Move();
            }
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Width and height are assigned after the initializer and the AddSetting hook, giving the
        // button a size of 130 by 52.
        builder.Width = 130;
        builder.Height = 52;
        return builder;
    }
    /// <summary>チャームの左側を作成するビルダーを作成します</summary>
    /// <returns>チャームの左側</returns>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            // A Top pivot makes Position (-146.5, 89) place the charm's top edge.
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.CharmKnigtLeft,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 89, 0),
            Animation = new CharmLeftAnimation(),
        };
    }

    /// <summary>
    /// ポップアップのDepthを管理
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Declaration order sets the values, Mask 0 through CharmKnigtLeft 4, so the charm has the
        /// highest depth value in this popup.
        /// </summary>
        Mask,
        Background,
        Label,
        OKButton,
        CharmKnigtLeft,
    }
}
