/*
 * Shows a character file gain popup built from the public Dto, which must be set before Create. An
 * outer panel holds a full-screen mask and an inner panel that rotates in and fades its alpha up
 * each update. The inner panel carries an effect prefab and a background with the file's
 * thumbnail, number, rarity stars, condition texts and a close button. The close button raises
 * IsPopupMaskPanelDestroy. The outer panel's IsDestroy reads that flag, and its AfterDestroy
 * resets it and invokes the caller's close action.
 */
using System;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class CharaFileGainPopup : IMyPagePopup
{
    /// <summary>
    /// Raised only by the close button and cleared in AfterDestroy.
    /// </summary>
    private bool IsPopupMaskPanelDestroy;

    /// <summary>
    /// Read by every label builder and by the thumbnail URL, so it must be assigned before Create
    /// is called.
    /// </summary>
    public OtokoFileDto Dto;

    private UITexture Thumnail;

    public void Create( System.Action popupCloseAction )
    {
        // マスクパネルを作成.
        CreateMaskPanelBuilder(popupCloseAction).Create();
    }

    /// <summary>
    /// マスクパネルを作成
    /// </summary>
    private IVFPanelBuilder CreateMaskPanelBuilder(System.Action popupCloseAction)
    {
        var builder = new VFPanelBuilder();

        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePanelBuilder(popupCloseAction));

        builder.NameAndDepth = PanelDepth.ChallengeSemiScrollView;
        // The check is a lambda, so a later click on the close button is seen without rebuilding
        // anything.
        builder.IsDestroy += () => { return IsPopupMaskPanelDestroy; };
        builder.AfterDestroy += () =>
        {
            IsPopupMaskPanelDestroy = false;
            // A null close action is allowed and simply skipped.
            if (popupCloseAction != null)
            {
                popupCloseAction();
            }
        };

        return builder;
    }

    private IVFPanelBuilder CreatePanelBuilder(System.Action popupCloseAction)
    {
        var builder = new VFPanelBuilder();
        builder.Children.Add(CreatePrefabBuilder());
        builder.NameAndDepth = PanelDepth.EventStorymapUnGainOtokoFilePopup;
        builder.Children.Add(CreatePopupBackgroundBuilder());
        builder.Animation = new PopupRotateAnimation();

        // Alpha is held in a local captured by both lambdas, so each panel built keeps its own
        // fade state.
        float alpha = 0;

        UIPanel uiPanel = null;

        builder.AddSetting += (gameObject) =>
        {
            // Update uses uiPanel, so it depends on this setup having run first.
            uiPanel = gameObject.GetComponent<UIPanel>();
            uiPanel.alpha = alpha;
        };

        //更新
        builder.Update += () =>
        {
            // The panel starts at 0 and gains 0.02 per update, so it is fully visible after about
            // 50 updates and then stops changing.
            if (alpha < 1)
            {
                alpha += 0.02f;
                uiPanel.alpha = alpha;
            }
        };

        return builder;
    }

    /// <summary>
    /// The member order sets the draw order, so the mask is lowest and later members draw above it.
    /// The four text labels all share the last value.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        CloseButton,
        RankIcon,
        UngainOtokoFileIcon,
        StoryIcon,
        comment,
    }

    private IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        var backgroundBuilder = new VFGameObjectBuilder();

        backgroundBuilder.Position = new VFPosition(0, 0, 0);
        backgroundBuilder.Texture = CharaFileGainCommonTexture.CharaFileGainPopupBackground;
        backgroundBuilder.NameAndDepth = Depth.PopupBackground;
        backgroundBuilder.Children.Add(CreateUnGainOtokoFileIcon());
        backgroundBuilder.Children.Add(CreateUnGainOtokoFileNoLabel());
        backgroundBuilder.Children.Add(CreateUnGainOtokoFileRarityLabel());
        backgroundBuilder.Children.Add(CreateUnGainOtokoFileGetConditionTitle());
        backgroundBuilder.Children.Add(CreateUnGainOtokoFileGetConditionCaption());
        backgroundBuilder.Children.Add(CreateCloseButton());
        backgroundBuilder.Animation = new PopupAnimation();
        return backgroundBuilder;
    }

    private VFLabelBuilder CreateUnGainOtokoFileNoLabel()
    {
        // The file number is zero-padded to three digits, so 7 shows as "007".
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.comment,
            Message = new VFMessage(Dto.FileNumber.ToString("000")),
            FontSize = 28,
            Width = 100,
            FontColor = UnityEngine.Color.black,
            LocalPosition = new VFPosition(86, 37f, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    private VFLabelBuilder CreateUnGainOtokoFileRarityLabel()
    {
        var sb = new StringBuilder();
        // One star is appended per rarity point, so a rarity of 3 gives "★★★" and a rarity of 0 or
        // less gives an empty label.
        for (int i = 0; i < Dto.Rarity; ++i)
        {
            sb.Append("★");
        }

        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.comment,
            Message = new VFMessage(sb.ToString()),
            FontSize = 22,
            Width = 200,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(160, -3, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    private VFLabelBuilder CreateUnGainOtokoFileGetConditionTitle()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionTitle,
            FontSize = 16,
            Width = 265,
            LocalPosition = new VFPosition(39, -95f, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private VFLabelBuilder CreateUnGainOtokoFileGetConditionCaption()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionCaption,
            FontSize = 16,
            Width = 265,
            FontColor = UnityEngine.Color.black,
            LocalPosition = new VFPosition(39, -122f, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }

    /// <summary>
    /// Sized from ScreenUtil so it covers the whole screen behind the popup.
    /// </summary>
    private VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder()
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;

        builder.LocalPosition = new VFPosition(0, -205, 0);
        builder.SE = ResourceSE.SE_02;

        // Only sets the flag; the actual teardown and the close callback run through the mask
        // panel's AfterDestroy.
        builder.OnClick += () => { IsPopupMaskPanelDestroy = true; };

        return builder;
    }


    private VFGameObjectBuilder CreateUnGainOtokoFileIcon()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.UngainOtokoFileIcon;
        builder.LocalPosition = new VFPosition(-101.0f, 13f, 0);
        // A transparent placeholder texture gives the object a UITexture to draw into until the
        // downloaded thumbnail arrives.
        builder.Texture = new VFTexture("TransparencyBG.png", null, null);
        builder.AddSetting += (gameObject) =>
        {
            string url = SrcServer.OtokoFile + "/" + Dto.OtokoFileThumbnailName;
            var icon = gameObject.GetComponent<UITexture>();

            // The download runs as a coroutine started on the scene controller, not on this icon
            // object.
            VFSceneManager.SceneController.StartCoroutine(url.DrawWWWImage(icon));
        };


        builder.Width = 158;
        builder.Height = 158;
        return builder;
    }


    /// <summary>
    /// Adds the gain effect prefab as the inner panel's first child.
    /// </summary>
    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder();

        var prefab = new OtokoFileGainPopupEffectPrefab();

        builder.Name = "OtokoFileGainPopupEffect";
        builder.Prefab = prefab;

        return builder;
    }
}
