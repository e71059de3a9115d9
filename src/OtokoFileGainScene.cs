/*
 * Shows the items the user just obtained one at a time as an animated card and then continues the
 * story. The card's progress is driven by the shared CurrentStatus field. The frame flips in, then
 * the thumbnail fades in and a heart stamp shrinks onto it. After that the card either unrolls a
 * complete banner or plays an effect prefab, and the Next button flips it out and rebuilds it for
 * the next index. Each stage starts the next one after a short delay, through WaitNextAction
 * coroutines on the scene controller. IsNextEnabled holds Next disabled while a level-up popup is
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class OtokoFileGainScene : AbstractVFScene
{
    /// <summary>
    /// Horizontal offset shared by the centered card elements, so they line up along one vertical
    /// axis.
    /// </summary>
    private const float CenterPosX = -5f;

    /// <summary>
    /// Passed as NameAndDepth, so each element gets its own name and a depth from 0 (Background) to
    /// 11 (NextButton).
    /// </summary>
    private enum Depth
    {
        Background = 0,
        Frame = 1,
        UngainCountImage = 2,
        TitleLabel = 3,
        RarityLabel = 4,
        GetConditionLabel = 5,
        UngainCount = 6,
        Doutyna = 7,
        Complete = 8,
        Thumbnail = 9,
        GetHeart = 10,
        NextButton = 11
    }

    /// <summary>
    /// Filled by the Dao callback; an empty or null list makes PanelList skip the scene entirely.
    /// </summary>
    private IList<OtokoFileGainDto> OtokoFileList;
    /// <summary>
    /// Index of the file on the card; every builder reads it when it is built, so the index must be
    /// advanced before the next frame is created.
    /// </summary>
    private int CurrentIndex;
    private Status CurrentStatus;
    /// <summary>
    /// False while the current file's level-up popup is still owed; only the callback passed to the
    /// popup's Create sets it back to true.
    /// </summary>
    private bool IsNextEnabled = true;

    /// <summary>
    /// Card stages in the order they normally run; after PopupDestroy the frame's AfterDestroy
    /// resets to PopupAppear for the next file.
    /// </summary>
    private enum Status
    {
        PopupAppear,
        ThumbnailAppear,
        GetStamp,
        Doutyna,
        PopupDisappear,
        PopupDestroy,
        Complete
    }

    protected override IVFDao Dao
    {
        get { return new OtokoFileGainDao(list => OtokoFileList = list); }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var list = new List<IVFPanelBuilder>();

            // With nothing to show, no panels are built and the story continues straight away.
            if (OtokoFileList != null && OtokoFileList.Count > 0)
            {
                list.Add(CreateBackgroundPanelBuilder());
            }
            else
            {
                StoryManager.ContinueStory();
            }
            return list;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateFrameBuilder(),
                CreateNextButton()
            }
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = OtokoFileGainTexture.Background
        };
    }

    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        // Shared by the Update, UpdateRotation and UpdateAlpha handlers below, so rotation and
        // fade follow the same 0.4 s progress.
        float timer = 0F, progressRate = 0F;
        GameObject popupBase = null;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            popupBase = gameObject;
        });
        builder.NameAndDepth = Depth.Frame;
        builder.Position = new VFPosition(0F, 45F);
        // Starts turned 90° edge-on; the appear phase turns it back to 0° and the disappear phase
        // on to -90°.
        builder.LocalEulerAngles = new Vector3(0F, 90F, 0F);
        builder.Texture = OtokoFileGainTexture.Frame;
        builder.Children.Add(CreateTitleLabelBuilder());
        builder.Children.Add(CreateRarityLabelBuilder());
        builder.Children.Add(CreateGetConditionLabelBuilder());

        // Count label and image are only added when at least one item is still not obtained.
        if (OtokoFileList[CurrentIndex].UnGainCount != 0)
        {
            builder.Children.Add(CreateUngainCountLabelBuilder());
            builder.Children.Add(CreateUngainImagebuilder());
        }

        builder.Update += () =>
        {
            switch (CurrentStatus)
            {
                case Status.PopupAppear:
                    // Example: at 0.2 s progressRate is 0.5, so alpha is 0.5 and the card has
                    // turned 45° of its 90°.
                    timer += Time.deltaTime;
                    progressRate = timer / 0.4F;

                    if (progressRate > 1F)
                    {
                        CurrentStatus = Status.ThumbnailAppear;
                        VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1F, () =>
                        {
                            CreateThumbnailbuilder().Create(popupBase);
                        }));
                    }
                    break;
                case Status.PopupDisappear:
                    timer += Time.deltaTime;
                    progressRate = timer / 0.4F;

                    if (progressRate > 1F && (CurrentIndex < OtokoFileList.Count))
                    {
                        CurrentStatus = Status.PopupDestroy;
                    }
                    break;
                // Resetting here in every other stage means the disappear phase counts its 0.4 s
                // from zero, not from the leftover appear time.
                default:
                    timer = 0F;
                    progressRate = 0F;
                    break;
            }
        };

        builder.UpdateRotation += () =>
        {
            switch (CurrentStatus)
            {
                case Status.PopupAppear:
                    if (progressRate > 1F)
                    {
                        return Vector3.zero;
                    }
                    // -90° spread over 0.4 s; at 60 fps each frame turns about -3.75°.
                    return new Vector3(0F, -Time.deltaTime * 90F / 0.4F, 0F);
                case Status.PopupDisappear:
                    if (progressRate > 1F)
                    {
                        return Vector3.zero;
                    }
                    return new Vector3(0F, -Time.deltaTime * 90F / 0.4F, 0F);
                default:
                    return Vector3.zero;
            }
        };

        builder.UpdateAlpha += () =>
        {
            switch (CurrentStatus)
            {
                case Status.PopupAppear:
                    if (progressRate > 1F)
                    {
                        return 1F;
                    }
                    return progressRate;
                case Status.PopupDisappear:
                    if (progressRate > 1F)
                    {
                        return 0F;
                    }
                    return 1F - progressRate;
                default:
                    // Null leaves the alpha as it is outside the two animated phases.
                    return null;
            }
        };

        builder.IsDestroy += () => CurrentStatus == Status.PopupDestroy;

        // Rebuilds the card under the same parent after 0.1 s. CurrentIndex was already advanced
        // by Next, so the new card shows the following file.
        builder.AfterDestroy += () =>
        {
            CurrentStatus = Status.PopupAppear;
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1F, () =>
            {
                CreateFrameBuilder().Create(builder.Parent);
            }));
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateUngainImagebuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.UngainCountImage,
            Texture = OtokoFileGainTexture.Ungain,
            Position = new VFPosition(CenterPosX, -105F, 0)
        };
    }

    private IVFGameObjectBuilder CreateThumbnailbuilder()
    {
        // Captured by the UpdateAlpha handler, so it runs from 0 to 1 over 0.25 s once
        // ThumbnailAppear begins.
        float alpha = 0F;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Thumbnail;
        // Placeholder texture; the real thumbnail is downloaded into the same UITexture when the
        // object is set up.
        builder.Texture = new VFTexture("TransparencyBG.png");
        builder.AddSetting += gameObject =>
        {
            // The URL uses CurrentIndex at creation time, which is the file shown on the current
            // card.
            var url = SrcServer.OtokoFile + "/" + OtokoFileList[CurrentIndex].Thumbnail.FileName;
            var texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
        };
        builder.Position = new VFPosition(CenterPosX + 3, 127F);
        builder.Height = 158;
        builder.Width = 158;
        builder.Alpha = alpha;

        builder.UpdateAlpha += () =>
        {
            if (CurrentStatus != Status.ThumbnailAppear)
            {
                return null;
            }

            alpha += Time.deltaTime / 0.25F;

            if (alpha > 1F)
            {
                // Hands over to the stamp stage and creates the heart 0.1 s later with its sound.
                CurrentStatus = Status.GetStamp;
                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1F, () =>
                {
                    CreateGetHeartBuilder().Create(builder.Parent);
                    ResourceSE.AchievementAppear.Play();
                }));
                return 1F;
            }

            return alpha;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateGetHeartBuilder()
    {
        // The heart starts at four times its size. gapScale is 3, so the scale drops by 3 every
        // 0.25 s: about 12 per second, reaching 1 after 0.25 s.
        float scale = 4F;
        float alpha = 0F;
        float gapScale = scale - 1F;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GetHeart;
        builder.Texture = OtokoFileGainTexture.Get;
        builder.Position = new VFPosition(93F, 68F, 0F);

        builder.UpdateScale += () =>
        {
            if (CurrentStatus != Status.GetStamp)
            {
                return Vector3.one;
            }

            scale -= gapScale * Time.deltaTime / 0.25F;

            if (scale < 1F)
            {
                // A file with nothing left to obtain gets the complete banner. Otherwise it gets
                // the effect prefab, each 0.3 s after the stamp lands.
                if (OtokoFileList[CurrentIndex].UnGainCount == 0)
                {
                    CurrentStatus = Status.Complete;
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3F, () =>
                    {
                        CreateClippingPanelBuilder().Create();
                        ResourceSE.SE_05.Play();
                    }));
                }
                else
                {
                    CurrentStatus = Status.Doutyna;
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3F, () =>
                    {
                        CreateDoutynaBuilder().Create(builder.Parent);
                    }));
                }
                return Vector3.one;
            }

            return new Vector3(scale, scale);
        };

        builder.UpdateAlpha += () =>
        {
            if (CurrentStatus != Status.GetStamp)
            {
                return null;
            }

            alpha += Time.deltaTime / 0.25F;

            if (alpha > 1F)
            {
                return 1F;
            }

            return alpha;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.TitleLabel,
            Position = new VFPosition(CenterPosX, 252F, 0F),
            Message = OtokoFileList[CurrentIndex].FileTitle,
            Alignment = NGUIText.Alignment.Center,
            Width = 240,
            Height = 58,
            FontSize = 24,
            SpacingY = 5,
            FontColor = "#7c5512".HexToColor()
        };
    }

    private IVFGameObjectBuilder CreateRarityLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RarityLabel,
            Position = new VFPosition(32F, -11F, 0F),
            Message = new VFMessage(CreateRarityStar(OtokoFileList[CurrentIndex].Rarity)),
            Alignment = NGUIText.Alignment.Left,
            Width = 100,
            Height = 20,
            FontSize = 20,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private IVFGameObjectBuilder CreateGetConditionLabelBuilder()
    {
        // The bracketed codes are NGUI color markup: "How to get:" is drawn black, then the color
        // resets to the label's FontColor.
        string message = "[000000]How to get:[-] " + OtokoFileList[CurrentIndex].GetCondition;

        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.GetConditionLabel,
            Position = new VFPosition(CenterPosX, -41F, 0F),
            Message = new VFMessage(message),
            Alignment = NGUIText.Alignment.Center,
            Width = 360,
            Height = 18,
            FontSize = 18,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private IVFGameObjectBuilder CreateUngainCountLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.UngainCount,
            Position = new VFPosition(3, -107F, 0F),
            Message = new VFMessage("[b]" + OtokoFileList[CurrentIndex].UnGainCount),
            Alignment = NGUIText.Alignment.Right,
            Width = 60,
            Height = 40,
            FontSize = 40,
            FontColor = SiteSettings.SiteColorMain,
            Effect = UILabel.Effect.Outline
        };
    }

    private IVFGameObjectBuilder CreateNextButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.NextButton;
        builder.Texture = OtokoFileGainTexture.NextButton;
        builder.Position = new VFPosition(CenterPosX, -330F, 0F);
        builder.SE = ResourceSE.SE_01;

        builder.OnClick += () =>
        {
            // On the last file Next leaves the scene. Otherwise, once the card has settled, the
            // index moves on before the card flips out, and the next frame built picks it up.
            if (CurrentIndex >= OtokoFileList.Count - 1)
            {
                StoryManager.ContinueStory();
            }
            else if (CurrentStatus == Status.Complete || CurrentStatus == Status.Doutyna)
            {
                CurrentIndex++;
                CurrentStatus = Status.PopupDisappear;

                // The flag is read for the new index, so Next stays disabled until that file's
                // level-up popup is handled.
                if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag)
                {
                    IsNextEnabled = false;
                }
            }
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // Covers the first file, which never passes through the click handler above.
        if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag)
        {
            IsNextEnabled = false;
        }

        builder.IsEnabled += () => IsNextEnabled;

        return builder;
    }

    private IVFGameObjectBuilder CreateDoutynaBuilder()
    {
        var builder = new VFPrefabBuilder();
        builder.NameAndDepth = Depth.Doutyna;
        builder.Prefab = new OtokoFileGainEffectPrefab();
        builder.Position = new VFPosition(VFPositionType.Center);
        builder.AddSetting += gameobject =>
        {
            // Fixed panel depth so the effect draws over the card.
            gameobject.GetComponent<UIPanel>().depth = 92;
            VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterDoutyna(gameobject.GetComponent<Animation>()));
        };
        return builder;
    }

    private System.Collections.IEnumerator ShowLevelUpEffectAfterDoutyna(Animation anim)
    {
        // Remembers which file started the effect, so no popup appears if the user moved on while
        // the animation was playing.
        var index = CurrentIndex;
        while (anim.isPlaying)
        {
            yield return null;
        }
        // Waits for the prefab's animation to finish, then pauses 0.2 s before the level-up check.
        yield return new WaitForSeconds(0.2F);
        if (index == CurrentIndex)
        {
            ShowZukanLevelUpEffect();
        }
    }

    private System.Collections.IEnumerator ShowLevelUpEffectAfterComplete()
    {
        // Runs once the banner is fully revealed. It relies on the PopupDisappear check in
        // ShowZukanLevelUpEffect rather than on an index check.
        yield return new WaitForSeconds(0.2F);
        ShowZukanLevelUpEffect();
    }

    private IVFGameObjectBuilder CreateClippingPanelBuilder()
    {
        UIPanel uiPanel = null;

        var builder = new VFPanelBuilder(gameObject =>
        {
            uiPanel = gameObject.GetComponent<UIPanel>();
        });
        builder.NameAndDepth = PanelDepth.Control;
        // Starts with an empty clip area, so the banner is hidden until Update widens it.
        builder.Height = 0;
        builder.Width = 0;
        builder.SoftnessX = 40F;
        builder.Position = new VFPosition(-84F, -148);
        builder.Children.Add(CreateCompleteBuilder());
        // Removed as soon as the card starts flipping out.
        builder.IsDestroy += () => CurrentStatus == Status.PopupDisappear;

        bool isStop = false;
        float timer = 0F;
        // Final clip region: 560 wide and 103 high, centered on the panel.
        var destination = new Vector4(0, 0, 560, 103);

        builder.Update += () =>
        {
            if (isStop)
            {
                uiPanel.baseClipRegion = destination;
                return;
            }

            timer += Time.deltaTime;

            if (timer > 1.5F)
            {
                isStop = true;
                uiPanel.baseClipRegion = destination;
                VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterComplete());
            }
            else
            {
                // Reveal grows linearly; at 0.75 s the clip region is 280 wide.
                float width = destination.z * timer / 1.5F;
                uiPanel.baseClipRegion = new Vector4(0, 0, width, 103);
            }
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateCompleteBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Complete;
        builder.Texture = OtokoFileGainTexture.Complete;
        builder.LocalPosition = new VFPosition(128.5F, 0F, 0F);
        builder.Alpha = 0F;

        bool isStop = false;
        float timer = 0F;

        builder.UpdateAlpha += () =>
        {
            if (isStop)
            {
                // Null after the fade so the alpha is left at its final value.
                return null;
            }

            timer += Time.deltaTime;

            // Fades in over the same 1.5 s as the clip reveal in CreateClippingPanelBuilder.
            if (timer > 1.5F)
            {
                isStop = true;
                return 1F;
            }

            return timer / 1.5F;
        };

        return builder;
    }

    /// <summary>
    /// Delays an action by the given number of seconds. The caller must start it on the scene
    /// controller.
    /// </summary>
    private System.Collections.IEnumerator WaitNextAction(float second, Action nextAction)
    {
        yield return new WaitForSeconds(second);
        nextAction();
    }

    /// <summary>
    /// Always five stars, filled up to the rarity. For example, 3 gives "[b]★★★☆☆", values of 0 or
    /// less give all empty and 5 or more give all filled.
    /// </summary>
    private string CreateRarityStar(int rarity)
    {
        var sb = new StringBuilder("[b]");

        for (int i = 0; i < 5; i++)
        {
            if (i < rarity)
            {
                sb.Append('★');
            }
            else
            {
                sb.Append('☆');
            }
        }

        return sb.ToString();
    }

    private void ShowZukanLevelUpEffect()
    {
        var file = OtokoFileList[CurrentIndex];

        // Skipped if the card is already flipping out. Otherwise the popup shows the level change
        // and its callback re-enables Next.
        if (file.ShowZukanLevelUpFlag && CurrentStatus != Status.PopupDisappear)
        {
            new MyPageZukanLevelUpPopup()
            {
                BackgroundTexture = file.ZukanLevelUpBackground,
                CurrentLevel = file.CurrentLevel,
                PreviousLevel = file.PreviousLevel
            }.Create(() => IsNextEnabled = true);
        }
    }
}
