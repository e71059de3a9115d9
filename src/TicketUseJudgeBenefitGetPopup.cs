/*
 * Shows a modal popup with a mask, a rotating base texture taken from the judge session, an OK
 * button and a login-bonus effect prefab. Create builds the panel at once; the OK button flips a
 * local flag that the panel's IsDestroy check reads, and once the panel is destroyed the caller's
 * afterClose callback runs if one was given.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class TicketUseJudgeBenefitGetPopup : IBenefitGetPopup
{
    public void Create(Action afterClose)
    {
        CreatePanelBuilder(afterClose).Create();
    }

    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClose)
    {
        // Captured by both the OK button's close action and the IsDestroy query, so clicking OK is
        // what lets the panel be torn down.
        bool isDestroy = false;
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

        // 子の追加
        panelBuilder.Children.Add(CreateMaskBuilder());
        panelBuilder.Children.Add(CreatePopupBaseBuilder(() => isDestroy = true));
        panelBuilder.Children.Add(CreatePrefabBuilder());

        // アクションの追加
        panelBuilder.IsDestroy += () => isDestroy;
        // A null callback is skipped so nothing is subscribed to AfterDestroy.
        if (null != afterClose)
        {
            panelBuilder.AfterDestroy += afterClose;
        }
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private IVFGameObjectBuilder CreatePopupBaseBuilder(Action close)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBase,
            Texture = SessionManager.Judge.JudgeCardGetPopupBase,
            Animation = new PopupRotateAnimation(),
            Children =
            {
                CreateOKButtonBuilder(close),
            }
        };
    }

    private IVFGameObjectBuilder CreateOKButtonBuilder(Action close)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.OKButton;
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupOK;
        buttonBuilder.Position = new VFPosition(0f, -98f, 0f);
        buttonBuilder.OnClick += close;
        buttonBuilder.SE = ResourceSE.SE_02;
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return buttonBuilder;
    }

    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // Runs with the instantiated prefab and pins its UIPanel depth to the fixed value 112,
        // independent of the Depth enum used by the other children.
        var prefabBuilder = new VFPrefabBuilder((GameObject gameObject) =>
        {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 112;
        });

        var prefab = new LoginBonusEffectPrefab();
        prefabBuilder.Name = "LoginBonusEffect";
        prefabBuilder.Prefab = prefab;
        prefabBuilder.LocalPosition = new VFPosition(0f, 62f, 0f);
        return prefabBuilder;
    }

    private enum Depth
    {
        Mask,
        PopupBase,
        Label,
        OKButton,
    }
}
