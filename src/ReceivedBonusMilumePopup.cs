/*
 * Builds a popup showing the Message.ReceivedBonusMilume text. The popup is a panel holding a
 * full-screen mask and an animated background, and the background holds a two-line message and a
 * close button. The close button clears a per-popup flag that the panel's IsDestroy predicate
 * reads. The caller's afterClosePopup is then called from the panel's AfterDestroy hook.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


public class ReceivedBonusMilumePopup : IMyPagePopup
{
    public void Create(Action afterClosePopup)
    {
        CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        bool isExist = true; // ポップアップの終了判定フラグ
        Action close = () => isExist = false; // 終了フラグの変更処理

        var panel = new VFPanelBuilder
        {
            // ビルドするgameobject
            NameAndDepth = PanelDepth.MyPagePopup,
            Children =
            {
                CreateMask(),
                CreateBackground(close)
            }
        };
        // Returns true once close has run, since isExist starts true and only the close button
        // clears it.
        panel.IsDestroy += () => !isExist;
        panel.AfterDestroy += () => afterClosePopup();
        return panel;
    }

    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private VFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = MyPageAtlas.MyPageSmallPopupBackground,
            Position = new VFPosition(2, 36),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateMessageLabel(),
                CreateCloseButton(close)
            }
        };
    }

    /// <summary>
    /// ポップアップ内に表示するテキストラベルを作成する
    /// </summary>
    private VFLabelBuilder CreateMessageLabel()
    {
        // The message is limited to two centred lines in a 300-wide, 150-high box.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(0, 35),
            Message = Message.ReceivedBonusMilume,
            Height = 150,
            Width = 300,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 2,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    /// <summary>
    /// 閉じるボタンを作成する
    /// </summary>
    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5, -134),
            SE = ResourceSE.SE_02
        };
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Runs the close action from CreatePanel; it is the only control here that ends the popup.
        button.OnClick += closeEvent;
        return button;
    }

    /// <summary>
    /// The declared order gives depth values 0 to 3 for the mask, background, label and close
    /// button.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Label,
        CloseButton
    }
}
