/*
 * Shows a balloon on the My Page event button: a panel with a textured background that carries a
 * date label, plus a prefab whose animation controller is given the background object. Create
 * stores the bold-prefixed text and the texture in static fields that the builder methods read,
 * then creates the panel. Child order matters. The background is added before the prefab because
 * the prefab's callback reads the static Balloon that the background's callback sets. The panel's
 * IsDestroy predicate returns true once the captured close action has run.
 */
using UnityEngine;
using LANNEZO.Core;
using System;

public static class MyPageEventButtonBalloonBuildHelper
{
    static IVFTexture BalloonTexture;
    static VFMessage BalloonText;

    static GameObject Balloon;

    /// <summary>
    /// Replaced each time a balloon prefab is created, so it refers to the most recent one.
    /// </summary>
    public static MypageEventNoticeAnimationController Controller;

    public static void Create(string text,IVFTexture texture)
    {
        BalloonTexture = texture;
        // The "[b]" markup makes the label text bold.
        BalloonText = new VFMessage("[b]" + text);
        CreatePanel().Create();
    }

    private enum Depth
    {
        Background,
        DateText,
    }

    static IVFGameObjectBuilder CreatePanel()
    {
        // Captured by both close and the IsDestroy predicate; running close flips it and lets the
        // panel be destroyed.
        bool isExist = true;

        Action close = () => { isExist = false; };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MypageEventButtonBalloon;
        panelBuilder.Children.Add(CreateBackground(close));
                
        // バルーン表示のPrefabBuilder作成（アニメーション表示に移行に伴うPrefab使用を追加）
        panelBuilder.Children.Add(CreateMyPageEventNoticePrefabBuilder());
        
        panelBuilder.IsDestroy += () =>
        {
            return !isExist;
        };
        return panelBuilder;
    }

    static IVFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder(gameObject => {
            // Stored statically so the prefab callback can hand this object to the controller.
            Balloon = gameObject;
        })
        {
            NameAndDepth = Depth.Background,
            Texture = BalloonTexture,
            LocalPosition = new VFPosition(-500.0f,-288.0f,0),
            HasBoxCollider = false,
            Children = { CreateDateLabel() }
        };
    }

    static IVFGameObjectBuilder CreateDateLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.DateText,
            Height = 60,
            Width = 120,
            FontSize = 18,
            FontColor = SiteSettings.SiteColorMain,
            Message = BalloonText,
            LocalPosition = new VFPosition(-2.0f, -12.6f, 0)
        };
    }

    /// <summary>
    /// 3日以内の新着有り・新着無しバルーンのPrefabBuilder作成
    /// </summary>
    /// <returns>3日以内の新着有り・新着無しバルーンのPrefabBuilder</returns>
    static IVFGameObjectBuilder CreateMyPageEventNoticePrefabBuilder()
    {
        return new VFPrefabBuilder(gameObject =>
        {
            Controller = gameObject.GetComponentInChildren<MypageEventNoticeAnimationController>();
            // Depends on Balloon already being set, which holds only while the background child
            // stays ahead of the prefab in CreatePanel.
            Controller.Balloon = Balloon;
        })
        {
            Prefab = new MypageEventNoticeEffectPrefab(),
            Name = "MypageEventNoticeEffectPrefab"
        };
    }
}
