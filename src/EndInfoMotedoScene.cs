/*
 * Builds the motedo end-info screen from four panels: a background, a control panel, the story
 * header and the story footer. The background object starts with a transparent placeholder
 * texture, and a coroutine on the scene controller then draws an image fetched from the image
 * server into its UITexture. The control-panel labels and the doubt icon read
 * SessionManager.Story.DoubtPartMotedoInfo when their builders run. The start button's enabled
 * state follows SessionManager.Download.IsBytesDownload.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EndInfoMotedoScene : AbstractVFScene
{
    /// <summary>
    /// Each read of PanelList calls every Create method again, so the builders re-read session
    /// values and the start button builder sets the download flag again.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                CreateBackgroundPanel(),
                CreateControlPanel(),
                HeaderBuildHelper.CreateStoryHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState)
            };
        }
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackgroundBuilder() }
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new VFTexture("TransparencyBG.png"),
            AddSetting = gameObject =>
            {
                // The URL is SrcServer.Image followed by /bg_endinfo_motedo.png.
                var url = string.Format("{0}/bg_endinfo_motedo.png"
                    , SrcServer.Image);
                // GetComponent looks up the UITexture on the built object, and the coroutine draws
                // the downloaded image into that component.
                var tex = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController
                    .StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, tex));
            },
            Position = new VFPosition(0, 9, 0)
        };
    }

    private IVFPanelBuilder CreateControlPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control,
            Children =
            {
                CreateStartButtonBuilder(),
                CreateDoubtIconBuilder(),
                CreateMotedoScoreLabelBuilder(),
                CreateSRankHurdleMotedoLabelBuilder(),
                CreateARankHurdleMotedoLabelBuilder(),
                CreateBRankHurdleMotedoLabelBuilder()
            }
        };
    }

    private IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // The flag is set to true while the builder is made, before the button exists. IsEnabled
        // is a lambda, so it reads the flag each time it is called and follows any later change.
        SessionManager.Download.IsBytesDownload = true;
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Label,
            Texture = EndInfoMotedoTexture.StartButton,
            LocalPosition = new VFPosition(4, -293, 0),
            SE = ResourceSE.SE_01,
            IsEnabled = () => SessionManager.Download.IsBytesDownload,
            Disabled = Color.white,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // A click passes true to StoryManager.AfterGettingStoryInfoProcess; the press
                // scaling effect is attached separately in AddSetting.
                StoryManager.AfterGettingStoryInfoProcess(true);
            }
        };
    }

    private IVFGameObjectBuilder CreateDoubtIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Button,
            Texture = SessionManager.Story.DoubtPartMotedoInfo.DoubtImage,
            LocalPosition = new VFPosition(-90, 174, 0),
        };
    }

    /// <summary>
    /// The four labels share the font, size 20, width 100 and site color, and differ only in value
    /// and y position. The score sits at 228, B at 117, A at 52 and S at -40, so from top to bottom
    /// they read score, B, A, S. Each value is formatted once, when its builder is created.
    /// </summary>
    private IVFGameObjectBuilder CreateBRankHurdleMotedoLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Width = 100,
            FontColor = SiteSettings.SiteColor.HexToColor(),
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.DoubtPartMotedoInfo.BRankHurdleMotedo)),
            LocalPosition = new VFPosition(43, 117, 0),
        };
    }

    private IVFGameObjectBuilder CreateARankHurdleMotedoLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Width = 100,
            FontColor = SiteSettings.SiteColor.HexToColor(),
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.DoubtPartMotedoInfo.ARankHurdleMotedo)),
            LocalPosition = new VFPosition(43, 52, 0),
        };
    }

    private IVFGameObjectBuilder CreateSRankHurdleMotedoLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Width = 100,
            FontColor = SiteSettings.SiteColor.HexToColor(),
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.DoubtPartMotedoInfo.SRankHurdleMotedo)),
            LocalPosition = new VFPosition(43, -40, 0),
        };
    }

    private IVFGameObjectBuilder CreateMotedoScoreLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Width = 100,
            FontColor = SiteSettings.SiteColor.HexToColor(),
            Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.DoubtPartMotedoInfo.MotedoScore)),
            LocalPosition = new VFPosition(51, 228, 0),
        };
    }

    /// <summary>
    /// Values are Background 0, DoubtIcon 1, Label 2 and Button 3; the start button uses Label and
    /// the doubt icon uses Button.
    /// </summary>
    private enum Depth
    {
        Background = 0,
        DoubtIcon,
        Label,
        Button,
    }
}
