/*
 * Builds a popup for the no-play case: a mask, and an animated background holding three
 * TransferAfterNoPlay labels, a caution icon, a character sprite, a label base, an inquiry button
 * and an OK button. CreatePanel returns the panel builder without creating it, so the caller calls
 * Create. The static IsDestroy flag ties the parts together: CreatePanel resets it, the panel's
 * IsDestroy predicate reads it, and the OK button sets it. After pressing OK, the popup is removed
 * while a common OK popup appears. That popup's own OK moves to the Logo scene. The inquiry button
 * opens a web view popup and leaves this one in place.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class NoPlayPopUpBuildHelper
{
    /// <summary>
    /// One flag for every panel this class builds, so building a second panel resets it for any
    /// panel still showing.
    /// </summary>
    static bool IsDestroy;

    /// <summary>
    /// ポップアップのビルド処理
    /// </summary>
    public static IVFPanelBuilder CreatePanel()
    {
        // Cleared so that a true left over from an earlier OK press does not destroy the new panel
        // at once.
        IsDestroy = false;

        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = {
                    CreateCommonMask(),
                    CreatePopupBackground()
                }
        };

        // The panel is destroyed once this returns true, which only the OK button's click causes.
        panelBuilder.IsDestroy += () =>
        {
            return IsDestroy;
        };

        return panelBuilder;
    }

    /// <summary>
    /// 共通画面のマスク,ダミーボタン生成のビルダーを作成
    /// </summary>
    /// <returns>共通画面のマスクとダミーボタンのビルダー</returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        // Sized from ScreenUtil mask dimensions with the shared mask sprite, sliced so it
        // stretches without distorting the corners.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UISprite.Type.Sliced
        };
    }

    /// <summary>
    /// ポップアップの背景生成のビルダーを作成
    /// </summary>
    /// <returns>コモンポップアップの背景のビルダー</returns>
    private static VFGameObjectBuilder CreatePopupBackground()
    {
        // Position y 26 shifts the whole background and all of its children up by 26.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            Position = new VFPosition(0, 26, 0.0f),
            Animation = new PopupAnimation(),
            Children = 
            { 
                CreateLabel1(),
                CreateLabel2(),
                CreateLabel3(),
                CreateCautionIcon(),
                CreateCharmKnigtLeftBuilder(),
                CreateInquiryButtonBuilder(),
                CreateInitButtonBuilder(),
                CreateLabelBase()
            }
        };
    }

    /// <summary>
    /// キャラクター作成
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var uieventlistner = gameObject.GetComponent<UIWidget>();
            // Top pivot makes Position y 238 the sprite's top edge.
            uieventlistner.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 238.0f, 0f),
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// 注意アイコンを生成
    /// </summary>
    private static VFGameObjectBuilder CreateCautionIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.CautionIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(0, 183, 0)
        };
    }

    /// <summary>
    /// ラベル背景ビルダー作成
    /// </summary>
    /// <returns>ラベル背景ビルダー</returns>
    private static VFGameObjectBuilder CreateLabelBase()
    {
        // Sliced so the base stretches to 296×152; centred at y −145, between the OK button at y
        // −33 and the inquiry button at y −185.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.LabelBase,
            Sprite = PopUpAtlas.NoPlayPopupLabelBase,
            LocalPosition = new VFPosition(0, -145, 0),
            SpriteType = UISprite.Type.Sliced,
            Width = 296,
            Height = 152
        };
    }
    
    /// <summary>
    /// ラベルを作成
    /// </summary>
    private static VFLabelBuilder CreateLabel1()
    {
        // All three labels use Depth.Label, so they carry the same name and depth value and differ
        // only in text, size and position.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = Message.TransferAfterNoPlay1,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            LocalPosition = new VFPosition(0, 110, 0),
            Height = 60,
            Width = 300,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// ラベルを作成
    /// </summary>
    private static VFLabelBuilder CreateLabel2()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = Message.TransferAfterNoPlay2,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 8,
            LocalPosition = new VFPosition(0, 40, 0),
            Height = 75,
            Width = 325,
            FontColor = Color.black
        };
    }

    /// <summary>
    /// ラベルを作成
    /// </summary>
    private static VFLabelBuilder CreateLabel3()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = Message.TransferAfterNoPlay3,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            MaxLine = 8,
            LocalPosition = new VFPosition(0, -115, 0),
            Height = 80,
            Width = 280,
            FontColor = Color.black
        };
    }

    /// <summary>
    /// お問合せボタン作成
    /// </summary>
    private static IVFGameObjectBuilder CreateInquiryButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = PopUpAtlas.NoPlayInquiryButton,
            SE = ResourceSE.SE_01,
            LocalPosition = new VFPosition(1.5f, -185, 0),
            OnClick = () => {
                // Opens the inquiry popup on top; IsDestroy is not set, so this popup stays.
                HelpAndSettingBuildHelper.CreateInquiryWebViewPopup();
            },
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
    }

    /// <summary>
    /// ボタンを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateInitButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = PopUpAtlas.ButtonPopupOK,
            SE = ResourceSE.SE_01,
            LocalPosition = new VFPosition(1.5f, -33, 0),
            OnClick = () => {
                // The order is: Facebook logout, delete all prefs, flag this panel for
                // destruction, then show a confirmation popup.
                new FacebookTransferHelper().InitFbLogout();
                AbstractVFPrefs.DeleteAllPrefs();
                IsDestroy = true;
                PopupBuildHelper.CreateCommonOKPopup(
                    Message.TransferInitComp,
                    PopUpAtlas.ButtonPopupOK,
                    () => {
                        // Only the confirmation's OK moves to the Logo scene; the no-play popup is
                        // already flagged for removal by then.
                        Scene.Logo.Move();
                    },
                    PopUpAtlas.CommonMaskBackground);
            },
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
    }

    /// <summary>
    /// Button is shared by both buttons and Label by all three labels; Title and OKButton are not
    /// used in this class.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Title,

        LabelBase,
        Label,

        Button,

        Charm,
        OKButton
    }
}
