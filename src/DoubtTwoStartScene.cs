/*
 * Title scene for the DoubtTwo story, with a full-screen background button and a label showing the
 * user ID joined to the project version. The DAO callback stores the story ID. A tap on the
 * background either asks the user to download updated data first or starts that story directly.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoStartScene : AbstractVFScene
{
  // 開始する物語のID
  private int StoryId;

  public override IVFResourceBGM BGM
  {
   get
    {
      return ResourceBGM.BGM14;
    }
  }

  protected override IVFDao Dao
  {
    get
    {
      // A new DAO is returned on each access; StoryId stays 0 until its callback runs.
      return new DoubtTwoTutorialTopDao((storyId) => StoryId = storyId);
    }
  }

  private enum Depth
  {
    Background, Button, Transfer, Label,
  };
  public override IList<IVFPanelBuilder> PanelList
    {
      get
      {
        return new List<IVFPanelBuilder>()
        {
          CreateBackgroundPanel(),
          CreateControlPanel()
        };
      }
    }
    public override void Init()
    {
      DoubtTwoMyPagePrefs.IsTutorialShow = true;
    }
    private IVFPanelBuilder CreateBackgroundPanel()
    {
      return new VFPanelBuilder(null)
       {
         NameAndDepth = PanelDepth.Background,
         Children = { CreateBackgroundBuilder() }
       };
    }
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
      VFButtonBuilder builder = new VFButtonBuilder(null);
      builder.NameAndDepth = Depth.Background;
      builder.Texture = StartTexture.DoubtTwoReleaseBackground;
      // White hover and pressed colours keep the background texture from being tinted when tapped.
      builder.Hover = Color.white;
      builder.Pressed = Color.white;
      builder.SE = ResourceSE.SE_01;
      builder.OnClick += DoubtTwoMoveScene;

      return builder;
    }

    // 更新データがあればダウンロードを促し、なければ物語を開始
    private void DoubtTwoMoveScene()
    {
      long download = DownloadPrefs.GetLastUpdate();
      // Prompts for a download only when the saved timestamp is older than the session's and
      // RegStep is below 226; e.g. saved 100 against 120 with RegStep 200 shows the popup, while
      // saved 120 starts the story.
      if (download < SessionManager.Download.LastUpdate && (int)SessionManager.UserStatus.RegStep < 226)
      {
        // The story ID and next scene name are stored in the session before the popup, so they are
        // still there after the download scene is entered.
        SessionManager.Story.StoryId = StoryId;
        SessionManager.Download.NextSceneName = Scene.Name.SelectStory.ToString();
        PopupBuildHelper.CreateCommonOKPopup(Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK,
          () =>
          {
            SessionManager.Download.IsInitDownload = true;
            Scene.DoubtTwoInitDownload.Move();
          }, PopUpAtlas.CommonMaskBackground);
      }
      else
      {
        StoryManager.SelectStoryStart(StoryId);
      }
    }

    private IVFPanelBuilder CreateControlPanel()
    {
      return new VFPanelBuilder(null)
      {
        NameAndDepth = PanelDepth.Control,
        Children = { CreateLabelBuilder() }
      };
    }
    private IVFGameObjectBuilder CreateLabelBuilder()
    {
      string dlapUid = UserPrefs.DlapUid;
      string projectVersion = WebCgi.PROJECT_VERSION;
      // Joins the user ID and the version with an underscore, e.g. ID abc and version 12 give
      // abc_12, left-aligned near the bottom left.
      return new VFLabelBuilder(null)
      {
        NameAndDepth = Depth.Label,
        Font = ResourceFont.MainFont,
        FontSize = 16,
        Width = 300,
        FontColor = SiteSettings.SiteColorMain,
        Message = new VFMessage(dlapUid + "_" + projectVersion),
        Alignment = NGUIText.Alignment.Left,
        LocalPosition = new VFPosition(-85, -415, 0)
      };
    }
}
