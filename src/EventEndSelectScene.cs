/*
 * Builds the event-end choice screen: a background, a header banner, a flick banner, and two
 * overlapping sections for the Good and Happy endings that tab buttons switch between. As they are
 * built, the tab objects are registered in TabObjects and the two body objects are stored in
 * fields. The Off-tab click handlers then use those references, directly and through ChangeTab, to
 * swap the visible body and tabs. The Happy section shows current and required event motedo, and
 * its proceed button works only once the current value reaches the requirement. Each proceed
 * button writes a choice number to the session before continuing the story.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Choice screen shown when an event ends. Dto is filled by the Dao callback, and every builder
/// below reads it, so panels must be built only after the Dao has run. An empty answer leaves it
/// null, and the base panel is then built empty under the header and footer.
/// </summary>
public class EventEndSelectScene : AbstractVFScene
{
    /// <summary>
    /// Each member is passed as NameAndDepth, and its integer value follows declaration order, from
    /// Background = 0 to Banner = 15; ProceedButton is shared by both proceed buttons.
    /// </summary>
    private enum Depth : int
    {
        Background,
        HeaderBanner,
        GoodBase,
        HappyBase,
        EventMotedo,
        OffGoodTab,
        OffHappyTab,
        OnGoodTab,
        OnHappyTab,
        GoodBody,
        HappyBody,
        CurrentMotedoLabel,
        RequireMotedoLabel,
        ProceedButton,
        CoinButton,
        Banner,
    }

    /// <summary>
    /// Besides the Dao callback, the current motedo label's UpdateText also writes
    /// CurrentEventMotedo here, which keeps IsHappyEndEnabled in step with the session score.
    /// </summary>
    private EventEndSelectDto Dto;

    public bool IsHappyEndEnabled
    {
        get
        {
            // Uses >=, so meeting the requirement exactly counts: current 500 against a
            // requirement of 500 gives true, while 499 gives false.
            return Dto.CurrentEventMotedo >= Dto.HappyRequireEventMotedo;
        }
    }
    
    private GameObject GoodBodyObject = null;
    private GameObject HappyBodyObject = null;

    private Dictionary<Depth, GameObject> TabObjects = new Dictionary<Depth, GameObject>();

    protected override IVFDao Dao
    {
        get
        {
            // A new Dao is created on each read, and its callback overwrites Dto with whatever it
            // delivers.
            return new EventEndSelectDao(dto => Dto = dto);
        }
    }
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // A new list is built on every read, so each access re-runs every builder below,
            // including the flag reset in CreateBasePanelBuilder.
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                CreateBasePanelBuilder(),
            };
        }
    }
    private IVFPanelBuilder CreateBasePanelBuilder()
    {
        Debug.Log("SessionManager.Story.IsFromBetweenStory : " + SessionManager.Story.IsFromBetweenStory);
        // The flag is logged and then cleared each time the base panel is built, whether or not
        // Dto is present.
        SessionManager.Story.IsFromBetweenStory = false;
        if (Dto == null)
        {
            return new VFPanelBuilder { NameAndDepth = PanelDepth.Base };
        }
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Base,
            Children = {
                CreateBackgroundBuilder(),
                CreateHeaderBannerBuilder(),
                CreateGoodBaseBuilder(),
                CreateHappyBaseBuilder(),
                CreateFlickBannerBaseBuilder(),
            }
        };
    }
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = Dto.BackgroundImage,
        };
    }
    private IVFGameObjectBuilder CreateHeaderBannerBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.HeaderBanner,
            Texture = Dto.HeaderBannerImage,
            Position = new VFPosition(0f, 296f),
        };
    }
    private IVFGameObjectBuilder CreateGoodBaseBuilder()
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.GoodBase,
        };
        // The On tab starts hidden and has no click handler; only the Off tab reacts to clicks.
        // Because the Happy On tab starts visible and the Good body starts hidden, the screen
        // opens on the Happy side.
        Result.Children.Add(CreateTabBuilder(Depth.OnGoodTab, EventEndSelectAtlas.GoodOnTab, new VFPosition(-71f, 181f, 0f), false));
        // The handler relies on both body fields having already been assigned by their builders'
        // constructor callbacks before any click arrives.
        Action Callback = () =>
        {
            GoodBodyObject.SetActive(true);
            HappyBodyObject.SetActive(false);
            ChangeTab(Depth.OffGoodTab);
        };
        Result.Children.Add(CreateTabBuilder(Depth.OffGoodTab, EventEndSelectAtlas.GoodOffTab, new VFPosition(-109f, 175.8f, 0f), true, Callback));

        Result.Children.Add(CreateGoodBodyBuilder());
        return Result;
    }
    private IVFGameObjectBuilder CreateHappyBaseBuilder()
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.HappyBase,
        };
        // Opposite initial state to the Good tabs: OnHappyTab is visible and OffHappyTab is hidden
        // until the Good side is chosen.
        Result.Children.Add(CreateTabBuilder(Depth.OnHappyTab, EventEndSelectAtlas.HappyOnTab, new VFPosition(76f, 182f, 0f), true));
        Action Callback = () =>
        {
            GoodBodyObject.SetActive(false);
            HappyBodyObject.SetActive(true);
            ChangeTab(Depth.OffHappyTab);
        };
        Result.Children.Add(CreateTabBuilder(Depth.OffHappyTab, EventEndSelectAtlas.HappyOffTab, new VFPosition(111f, 175.5f, 0f), false, Callback));

        Result.Children.Add(CreateHappyBodyBuilder());
        return Result;
    }
    private IVFGameObjectBuilder CreateEventMotedoBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.EventMotedo,
            Children =
            {
                CreateCurrentEventMotedoLabelBuilder(),
                CreateRequireEventMotedoLabelBuilder(),
            }
        };
    }
    private IVFGameObjectBuilder CreateFlickBannerBaseBuilder()
    {
        var Result = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Banner,
            Position = new VFPosition(-4f, -243f),
        };

        var FlickBannerBuildDto = new FlickBannerBuildDto();
        FlickBannerBuildDto.BannerList = Dto.BonusRequestBannerImageList;
        FlickBannerBuildDto.OnGuideTexture = EventMypageTexture.FlickBannerGuideOn;
        FlickBannerBuildDto.OffGuideTexture = EventMypageTexture.FlickBannerGuideOff;
        FlickBannerBuildDto.IsButton = false;
        FlickBannerBuildDto.GuideUnderDistance = 12f;
        // The helper's output is nested under the Banner object, so the parent's position of (-4,
        // -243) places the whole flick banner.
        Result.Children.Add(FlickBannerBuildHelper.Create(FlickBannerBuildDto));

        return Result;
    }
    private IVFGameObjectBuilder CreateGoodBodyBuilder()
    {
        return new VFGameObjectBuilder(
            gameObject =>
            {
                // Stores the created object so that both tab click handlers can toggle its
                // visibility later.
                GoodBodyObject = gameObject;
            }
        )
        {
            NameAndDepth = Depth.GoodBody,
            Texture = Dto.GoodBodyImage,
            Position = new VFPosition(0f, 0f),
            Children = 
            { 
                CreateProceedGoodButtonBuilder(),
            },
            AddSetting = gameobject =>
            {
                // Hidden at creation, so the Good body appears only after its Off tab is clicked;
                // the Happy body has no such setting and stays visible.
                gameobject.SetActive(false);
            }
        };
    }
    private IVFGameObjectBuilder CreateHappyBodyBuilder()
    {
        // Holds the motedo labels, the coin purchase button and the Happy proceed button, so all
        // of them disappear together when the Good tab is chosen.
        return new VFGameObjectBuilder(
            gameObject =>
            {
                HappyBodyObject = gameObject;
            }
        )
        {
            NameAndDepth = Depth.HappyBody,
            Texture = Dto.HappyBodyImage,
            Position = new VFPosition(0f, 0f),
            Children =
            {
                CreateEventMotedoBaseBuilder(),
                CreateEventMotedoCoinPurchaseButtonBuilder(),
                CreateProceedHappyButtonBuilder(),
            }
        };
    }
    private IVFGameObjectBuilder CreateTabBuilder(Depth key, IVFSprite tabSprite, VFPosition position, bool isInitActive = true, Action callback = null)
    {
        var Result = new VFButtonBuilder
        {
            NameAndDepth = key,
            Sprite = tabSprite,
            Position = position,
            OnClick = callback,
            AddSetting = gameobject =>
            {
                // Dictionary.Add throws if the key is already present, so each tab may be built
                // only once per scene instance; these entries are what ChangeTab toggles.
                TabObjects.Add(key, gameobject);
                gameobject.SetActive(isInitActive);
            },
        };

        return Result;
    }
    private void ChangeTab(Depth key)
    {
        // The clicked Off tab is hidden, its On tab is shown, and the other side is flipped back
        // to Off. For example, clicking OffGoodTab hides it, shows OnGoodTab and OffHappyTab, and
        // hides OnHappyTab. Any other key only hides that one tab.
        TabObjects[key].SetActive(false);
        if (key == Depth.OffGoodTab)
        {
            TabObjects[Depth.OnGoodTab].SetActive(true);
            TabObjects[Depth.OffHappyTab].SetActive(true);
            TabObjects[Depth.OnHappyTab].SetActive(false);
        }
        else if (key == Depth.OffHappyTab)
        {
            TabObjects[Depth.OnHappyTab].SetActive(true);
            TabObjects[Depth.OffGoodTab].SetActive(true);
            TabObjects[Depth.OnGoodTab].SetActive(false);
        }
    }
    private IVFGameObjectBuilder CreateCurrentEventMotedoLabelBuilder()
    {
        var Result = new VFLabelBuilder
        {
            NameAndDepth = Depth.CurrentMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(Dto.CurrentEventMotedo)),
            Position = new VFPosition(50f, 10f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.magenta,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ClampContent,
        };
        // Returns null while the session score equals the cached value; otherwise it copies the
        // score into Dto and returns the new text. Example: with a requirement of 1000 and a
        // cached 800, a session score of 1200 relabels to the formatted 1200 and makes
        // IsHappyEndEnabled true.
        Result.UpdateText += () =>
        {
            if (Dto.CurrentEventMotedo == SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }

            Dto.CurrentEventMotedo = SessionManager.UserStatus.EventMotedoScore;

            return new VFMessage(StringUtil.FormatNumber(Dto.CurrentEventMotedo));
        };
        return Result;
    }
    private IVFGameObjectBuilder CreateRequireEventMotedoLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.RequireMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(Dto.HappyRequireEventMotedo)),
            Position = new VFPosition(-83f, 10f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 285,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }
    private IVFGameObjectBuilder CreateEventMotedoCoinPurchaseButtonBuilder()
    {
        var Result = new VFButtonBuilder
        {
            NameAndDepth = Depth.CoinButton,
            Sprite = EventEndSelectAtlas.EventMotedoCoinPurchaseButton,
            SE = ResourceSE.SE_01,
            Position = new VFPosition(-117f, -80f),
            OnClick = () =>
            {
                var ShopBuildHelper = new ShopBuildHelper();
                SessionManager.Shop.IsStaminaTabSelect = false;
                ShopBuildHelper.CreateMotedoShop(false);
            },
        };

        Result.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return Result;
    }
    private IVFGameObjectBuilder CreateProceedGoodButtonBuilder()
    {
        var Result = new VFButtonBuilder
        {
            NameAndDepth = Depth.ProceedButton,
            Sprite = EventEndSelectAtlas.ProceedButton,
            SE = ResourceSE.SE_01,
            Position = new VFPosition(0f, -54.5f),
            OnClick = () =>
            {
                // Good writes choice number 2 and Happy writes 1, and in each case the number is
                // set before ContinueStory is called.
                SessionManager.Story.ChoiceNumber = 2;
                StoryManager.ContinueStory();
            },
        };

        Result.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return Result;
    }
    private IVFGameObjectBuilder CreateProceedHappyButtonBuilder()
    {
        var Result = new VFButtonBuilder
        {
            NameAndDepth = Depth.ProceedButton,
            Sprite = EventEndSelectAtlas.ProceedButton,
            SE = ResourceSE.SE_01,
            Position = new VFPosition(100, -80f),
            IsEnabled = () => IsHappyEndEnabled,
            OnClick = () =>
            {
                // Repeats the IsEnabled check, so a click while the requirement is unmet never
                // sets a choice or continues the story.
                if (!IsHappyEndEnabled)
                {
                    return;
                }
                SessionManager.Story.ChoiceNumber = 1; // Happy
                StoryManager.ContinueStory();
            },
        };

        Result.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return Result;
    }
}
