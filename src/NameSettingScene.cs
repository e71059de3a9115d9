/*
 * Defines the registration scene: BGM14 plays, and a single background panel shows the OutsideMask
 * texture. Building that panel also opens the name entry popup in registration mode. The popup is
 * created as a side effect of reading PanelList, so each read builds a new background panel and a
 * new name popup.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>
/// 名前差し込みシーン
/// </summary>
public class NameSettingScene : AbstractVFScene
{
    /// <summary>
    /// 深度設定
    /// </summary>
    private enum Depth
    {
        Background
    }

    /// <summary>
    /// 背景テクスチャ
    /// </summary>
    private static readonly IVFTexture Back = new BackTexture();
    /// <summary>
    /// Texture identified only by the name its Name property returns.
    /// </summary>
    private class BackTexture : AbstractVFTexture
    {
        protected override string Name
        {
            get { return "OutsideMask"; }
        }
    }

    /// <summary>
    /// BGM
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM14;
        }
    }

    /// <summary>
    /// パネルリストを取得する
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                CreateBackgroundPanel()
            };
        }
    }

    /// <summary>
    /// 背景パネルを作成する
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateBackgroundBuilder());

        //名前差し込みの作成
        NameSettingBuildHelper nameSettingBuildHelper = new NameSettingBuildHelper();
        // true selects the new-registration flow, which has no close button and starts the story
        // after saving.
        nameSettingBuildHelper.Create(true);

        return builder;
    }

    /// <summary>
    /// 背景を作成する 
    /// </summary>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = Back
        };
    }
}
