/*
 * Builds the suspect-selection screen of a story. Two DAOs load the scene's settings and its list
 * of choosable characters into static fields, and Create turns them into one background panel with
 * a header, footer, heroine image, character icons, a highlight frame, a preview pair and a hidden
 * confirm button. Builder callbacks store the created objects and animation controllers in further
 * static fields, and a coroutine started from Create drives them through a timed intro. Clicking
 * an icon previews that character, moves the highlight, stores its id in the session and arms the
 * confirm button, which then continues the story.
 */
#region
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
#endregion

public class StorySelectionMemberScene : AbstractVFScene
{
    #region enum

    /// <summary>
    /// Each member is passed as NameAndDepth to one child builder. Declaration order fixes the
    /// numeric values, from Base at 0 up to CharaImage at 12.
    /// </summary>
    private enum Depth
    {
        Base,
        EnterBtn,
        CharaIconCaptionBase,
        CharaIconBase,
        QuestionLabel,
        DoubtStartObjectTop,
        DoubtStartObjectBottom,
        WhoIsDoubtText,
        CharaIcon,
        HiliteIcon,
        CharaDoubtText,
        HeroineImage,
        CharaImage
    }

    private enum Status
    {
        Idle,
        BaseOnly,
        HeroineAnimeStart,
        HeroineAnime,
        CharBranchAnimeStart,
        CharAnimeStart,
        CharAnime
    }

    #endregion


    #region field

    /// <summary>
    /// Both DAOs read the same SQLite resource. DaoCallback stores the single scene row and
    /// DaoCallback2 stores the choice list, and Create and the builders read both from static
    /// fields. A new list is built on each read.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> dao = new List<IVFDao>();

            dao.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara, DaoCallback));
            dao.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara, DaoCallback2));

            return dao;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.D2BGM07; }
    }

    /// <summary>
    /// Each read calls Create again, which rebuilds the header and footer, resets the selection
    /// flags and starts another intro coroutine. It yields a list holding null while the choice
    /// list is still unset.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get { return new List<IVFPanelBuilder>{Create()}; }
    }

    /// <summary>
    /// Set by the first icon click. Until then the confirm button ignores clicks.
    /// </summary>
    private static bool IsOKButtonActive;
    /// <summary>
    /// Latches on the first accepted confirm click, so ContinueStory runs only once per Create.
    /// </summary>
    private static bool IsOKButtonDecided;
    /// <summary>
    /// Highlight positions, indexed first by choice count minus 2 and then by icon index. This
    /// covers 2 to 5 choices.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;

    private static CharaSelectAnimationController Controller;
    /// <summary>
    /// Filled by the icon builders' callbacks and handed to PlayIcon during the intro.
    /// </summary>
    private static List<GameObject> CharaIconList;
    private static GameObject Heroin;
    private static GameObject WhoIsDoubt;
    private static GameObject Target;
    private static GameObject Text;
    private static GameObject Button;

    private static DoubtStartAnimationController DoubtStartController;

    /// <summary>
    /// The highlight frame that an icon click moves onto the clicked icon.
    /// </summary>
    private static UISprite HiliteIconSprite;

    private static StorySelectionCharaDto CharaDto;
    private static IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;

    #endregion

    /// <summary>
    /// Builds the panel from the loaded DTOs. It needs CharaDto as well as the choice list, because
    /// the heroine image and the fade-in textures are read from CharaDto. Each call resets the two
    /// confirm flags and starts a fresh icon list.
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        if (CharaChoiceDtoList == null)
        {
            return null;
        }

        IsOKButtonActive = false;
        IsOKButtonDecided = false;

        CharaIconList = new List<GameObject>();

        // Example with three choices: index 3 - 2 = 1 selects the second list, and icon 2
        // highlights at (-149.5, 40.5).
        CharaPositionList = new List<List<VFPosition>>();
        //2人時は画面中央にセットして横並び
        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(-102.5f, 40.5f, 0),
            new VFPosition(102.5f, 40.5f, 0),
        });

        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(0f, 40.5f, 0),
            new VFPosition(149.5f, 40.5f, 0),
            new VFPosition(-149.5f, 40.5f, 0),
        });

        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(-172.5f, 40.5f, 0),
            new VFPosition(171, 40.5f, 0),
            new VFPosition(-57f, 40.5f, 0),
            new VFPosition(57, 40.5f, 0),
        });

        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(0, 40.5f, 0),
            new VFPosition(184f, 40.5f, 0),
            new VFPosition(-184f, 40.5f, 0),
            new VFPosition(92.5f, 40.5f, 0),
            new VFPosition(-92.5f, 40.5f, 0),
        });

        HeaderBuildHelper.CreateStoryHeaderPanel().Create();
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtCharaSelectionState).Create();

        var storyPanel = new VFPanelBuilder {NameAndDepth = PanelDepth.Background};
        storyPanel.Children.Add(CreateHeroineImageBuilder(CharaDto.HeroineImageFileName));
        storyPanel.Children.Add(CreateBackgroundBuilder());
        storyPanel.Children.Add(CreateEnterButtonBuilder());
        storyPanel.Children.Add(CreateWhoIsDoubtImageBuilder());
        storyPanel.Children.Add(CreateCharaImageBuilder());
        storyPanel.Children.Add(CreateCharaHiliteIconBuilder());
        storyPanel.Children.Add(CreateCharaSuspicionImageBuilder());

        // The animation controller's prefab is added after the static images and before the icons.
        // The icons follow in choice-list order.
        storyPanel.Children.Add(CreatePrefabBuilder());

        List<IVFGameObjectBuilder> charaIconBuilders = CreateCharaIconBuilderList(CharaChoiceDtoList);
        foreach (IVFGameObjectBuilder child in charaIconBuilders)
        {
            storyPanel.Children.Add(child);
        }

        // Added last. Its callback creates the two fade-in strips under the prefab root.
        storyPanel.Children.Add(CreateDoubtStartPrefabBuilder());

        // Started before the panel is returned. The coroutine reads the controller fields only
        // after its first wait.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

        return storyPanel;
    }

    private void DaoCallback(StorySelectionCharaDto dto)
    {
        CharaDto = dto;
    }

    private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        CharaChoiceDtoList = dtoList;
    }

    /// <summary>
    /// Runs the intro in timed steps: 0.5 s in, the fade-in strips play; 5 s later, the heroine and
    /// question text; 0.5 s later, the icons; and 0.5 s after that, the still-transparent preview
    /// pair. Each object or controller must already be set by its builder callback when its step
    /// reads it.
    /// </summary>
    private static IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        DoubtStartController.PlayStart();

        yield return new WaitForSeconds(5.0f);

        Controller.PlayHeroin(Heroin, WhoIsDoubt);
        yield return new WaitForSeconds(0.5f);

        Controller.PlayIcon(CharaIconList);
        yield return new WaitForSeconds(0.5f);

        Controller.PlayTarget(Target, Text);

        // Only at tutorial step TD13 is the first tutorial popup opened, 1.5 s after the last
        // animation, about 8 s after the coroutine starts.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD13)
        {
            yield return new WaitForSeconds(1.500f);
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
        }
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback stores the prefab's CharaSelectAnimationController. It plays every intro
        // step except the fade-in strips, and it also plays the preview and button animations on
        // icon clicks.
        var charaSelectAnimBuilder = new VFPrefabBuilder(gameObject =>
                                                         {
                                                             Controller = gameObject.GetComponent<CharaSelectAnimationController>();
                                                         });

        var prefab = new CharaSelectPrefab();
        charaSelectAnimBuilder.Name = "CharaSelectAnimRoot";
        charaSelectAnimBuilder.Prefab = prefab;

        return charaSelectAnimBuilder;
    }

    private static IVFGameObjectBuilder CreateDoubtStartPrefabBuilder()
    {
        // The controller must be assigned first, because the top strip's own callback writes into
        // DoubtStartController. Both strips are created as children of the prefab object and then
        // assigned to ObjectUp and ObjectLow.
        var doubtStartAnimBuilder = new VFPrefabBuilder(gameObject =>
                                                        {
                                                            DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController>();

                                                            CreateDoubtStartObjectTopBuilder().Create(gameObject, ObjUp =>
                                                                                                                  {
                                                                                                                      DoubtStartController.ObjectUp = ObjUp;
                                                                                                                  });

                                                            CreateDoubtStartObjectBottomBuilder().Create(gameObject, ObjLow =>
                                                                                                                     {
                                                                                                                         DoubtStartController.ObjectLow = ObjLow;
                                                                                                                     });
                                                        });

        var prefab = new DoubtTwoStartPrefab();
        doubtStartAnimBuilder.Name = "DoubtStartAnimRoot";
        doubtStartAnimBuilder.Prefab = prefab;
        // Tilts the whole fade-in root 10 degrees about the z axis, so both strips run at that
        // angle.
        doubtStartAnimBuilder.LocalEulerAngles = new Vector3(0, 0, 10);

        return doubtStartAnimBuilder;
    }

    private static IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder()
    {
        // Both this callback and the completion callback in CreateDoubtStartPrefabBuilder assign
        // ObjectUp.
        return new VFGameObjectBuilder(gameObject =>
                                       {
                                           DoubtStartController.ObjectUp = gameObject;
                                       })
               {
                   // Starts 800 units to the right, one strip width, mirrored by the bottom strip
                   // at -800. The texture name comes from CharaDto.
                   NameAndDepth = Depth.DoubtStartObjectTop,
                   Texture = new VFTexture(CharaDto.FadeInImageFileNameTop, ResourceDirectory.DoubtStartTexture),
                   LocalPosition = new VFPosition(800, 0, 0),
                   Width = 800,
                   Height = 80
               };
    }

    private static IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.DoubtStartObjectBottom,
                   Texture = new VFTexture(CharaDto.FadeInImageFileNameBottom, ResourceDirectory.DoubtStartTexture),
                   LocalPosition = new VFPosition(-800, 0, 0),
                   Width = 800,
                   Height = 80
               };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Base,
                   Texture = StorySelectionTexture.DoubtTwoBackground,
                   LocalPosition = new VFPosition(0f, 0f, 0)
               };
    }

    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder(gameObject =>
                                                {
                                                    Button = gameObject;
                                                });
        buttonBuilder.NameAndDepth = Depth.EnterBtn;
        buttonBuilder.LocalPosition = new VFPosition(-89, -296, 0);
        buttonBuilder.Sprite = StorySelectionAtlas.PinkSelectButton;
        // The button is built fully transparent. An icon click sets its alpha to 1 and plays its
        // animation.
        buttonBuilder.AddSetting += gameObject =>
                                    {
                                        var sprite = gameObject.GetComponent<UISprite>();
                                        sprite.alpha = 0;
                                    };
        buttonBuilder.OnClick += () =>
                                 {
                                     // Accepts the click only after a character was chosen and
                                     // only once; any later click is ignored.
                                     if (IsOKButtonActive && !IsOKButtonDecided)
                                     {
                                         IsOKButtonDecided = true;
                                         // The indicator flag is cleared just for the
                                         // ContinueStory call and set back afterwards.
                                         SessionManager.Story.IsShowIndicator = false;
                                         StoryManager.ContinueStory();
                                         SessionManager.Story.IsShowIndicator = true;
                                     }
                                 };
        return buttonBuilder;
    }

    private static IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage)
    {
        return new VFGameObjectBuilder(gameObject =>
                                       {
                                           // Stored for PlayHeroin in the intro.
                                           Heroin = gameObject;
                                       })
               {
                   NameAndDepth = Depth.HeroineImage,
                   Texture = heroineImage,
                   Position = new VFPosition(-370, 271, 0)
               };
    }

    private static IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
                                       {
                                           WhoIsDoubt = gameObject;
                                       })
               {
                   NameAndDepth = Depth.WhoIsDoubtText,
                   Sprite = StorySelectionAtlas.WhoIsDoubtAnimeText,
                   LocalPosition = new VFPosition(370, 271, 0)
               };
    }

    /// <summary>
    /// Preview of the chosen character: a placeholder texture placed offscreen at alpha 0. An icon
    /// click replaces its texture and sets its alpha to 1.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFGameObjectBuilder(gameObject =>
                                              {
                                                  Target = gameObject;
                                              });
        builder.NameAndDepth = Depth.CharaImage;
        builder.Texture = new VFTexture("whiteBG.png", null);
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 280;
        builder.Height = 266;
        builder.AddSetting += gameObject =>
                              {
                                  UITexture sprite = gameObject.GetComponent<UITexture>();
                                  sprite.alpha = 0;
                              };
        return builder;
    }

    /// <summary>
    /// Suspicion text for the chosen character, built like the preview image but at a fixed
    /// position. An icon click sets its texture and alpha.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaSuspicionImageBuilder()
    {
        var builder = new VFGameObjectBuilder(gameObject =>
                                              {
                                                  Text = gameObject;
                                              });
        builder.NameAndDepth = Depth.CharaDoubtText;
        builder.Texture = new VFTexture("whiteBG.png", null);
        builder.LocalPosition = new VFPosition(-90, -166, 0);
        builder.Width = 300;
        builder.Height = 185;
        builder.AddSetting += gameObject =>
                              {
                                  UITexture sprite = gameObject.GetComponent<UITexture>();
                                  sprite.alpha = 0;
                              };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.HiliteIcon;
        var dtoCount = CharaChoiceDtoList.Count;
        // Example: two or three choices use the large frame, while four or five use the small one.
        if (3 >= dtoCount)
        {
            //アイコンサイズ大
            builder.Sprite = StorySelectionAtlas.LargeHiliteSelectIcon;
        }
        else
        {
            //アイコンサイズ小
            builder.Sprite = StorySelectionAtlas.SmallHiliteSelectIcon;
        }
        // Kept offscreen until the first icon click moves it onto that icon.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.AddSetting += gameObject =>
                              {
                                  HiliteIconSprite = gameObject.GetComponent<UISprite>();
                                  // Uses the sliced type and full alpha, unlike the preview
                                  // objects, which start transparent.
                                  HiliteIconSprite.type = UIBasicSprite.Type.Sliced;
                                  HiliteIconSprite.alpha = 1;
                              };

        return builder;
    }

    /// <summary>
    /// Creates one icon builder per choice. It passes the total count and the index so each click
    /// can find its highlight position.
    /// </summary>
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        var builderList = new List<IVFGameObjectBuilder>();
        int charaNum = dtoList.Count;
        for (int i = 0; i < charaNum; i++)
        {
            builderList.Add(CreateCharaIconBuilder(dtoList[i], charaNum, i));
        }
        return builderList;
    }

    private static IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto, int charaNum, int charaIndex)
    {
        // Each icon is collected for PlayIcon. All icons start at the same position, (-370, 0).
        var builder = new VFButtonBuilder(gameObject => CharaIconList.Add(gameObject));
        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = dto.IconFileName;
        builder.Position = new VFPosition(-370, 0, 0);
        // Each click handler captures its own dto, count and index. Clicking again replaces the
        // preview, the highlight position and the stored choice, so the last click before
        // confirming wins.
        builder.OnClick += () =>
                           {
                               UITexture sprite = Target.GetComponent<UITexture>();
                               // The character's texture files are resolved only when its icon is
                               // clicked.
                               sprite.mainTexture = dto.ImageFileName.GetTexture();
                               sprite.alpha = 1;

                               UITexture sprite2 = Text.GetComponent<UITexture>();
                               sprite2.mainTexture = dto.SuspicionImageFileName.GetTexture();
                               sprite2.alpha = 1;

                               // Replays the preview animation for each new pick.
                               Controller.PlayTarget(Target, Text);

                               UISprite sprite3 = Button.GetComponent<UISprite>();
                               sprite3.alpha = 1;

                               Controller.Play(Button);

                               // Example: with four choices, index 2 reads CharaPositionList[2][2]
                               // = (-57, 40.5). A count under 2 or over 5 has no entry there, and
                               // the indexing throws.
                               HiliteIconSprite.transform.localPosition =
                                 new Vector3(
                                   CharaPositionList[charaNum - 2][charaIndex].X,
                                   CharaPositionList[charaNum - 2][charaIndex].Y,
                                   0);

                               IsOKButtonActive = true;
                               // Only the chosen id is written to the session; the confirm click
                               // then calls ContinueStory.
                               SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId;
                           };
        return builder;
    }
}
