/*
 * Plays an animated reveal for each gained file in OtokoFileList, one at a time. The frame flips
 * in, the thumbnail fades in and a heart stamp shrinks onto it. Then either a prefab effect plays
 * (nonzero UnGainCount) or a "complete" banner wipes in. Per-frame callbacks on the builders read
 * and advance the shared CurrentStatus field, and WaitNextAction coroutines create each following
 * stage after a short delay. The Next button moves CurrentIndex on and starts the fade-out, and
 * the destroyed frame's AfterDestroy builds a fresh frame for the new index. IsNextEnabled holds
 * the button disabled while a level-up popup is pending, until that popup's close callback sets it
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class CharaFileGainScene : AbstractVFScene
{
    /// <summary>
    /// Used as NameAndDepth for the elements of this scene, one member per element.
    /// </summary>
    private enum Depth
    {
        Background,
        Frame,
        UngainCountImage,
        TitleLabel,
        RarityLabel,
        GetConditionLabel,
        UngainCount,
        Doutyna,
        Complete,
        Thumbnail,
        GetHeart,
        NextButton
    }

    /// <summary>
    /// Stages of showing one file, in the order the callbacks move through them: PopupAppear,
    /// ThumbnailAppear, GetStamp, then Doutyna or Complete; Next then sets PopupDisappear, which
    /// leads to PopupDestroy and back to PopupAppear for the new frame.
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

    /// <summary>
    /// Shared x offset for the elements laid out on the frame's centre line.
    /// </summary>
    private const float CenterPosX = -5;
    /// <summary>
    /// Filled by the callback passed to the Dao; every builder reads the entry at CurrentIndex.
    /// </summary>
    private IList<OtokoFileGainDto> OtokoFileList;
    /// <summary>
    /// Starts at 0 and is only incremented by the Next button, so a new frame shows the next entry.
    /// </summary>
    private int CurrentIndex;
    /// <summary>
    /// Defaults to PopupAppear (the first member), so the first frame starts its flip-in as soon as
    /// its Update runs.
    /// </summary>
    private Status CurrentStatus;
    private bool IsNextEnabled = true;

    protected override IVFDao Dao
    {
        // Each read builds a new Dao whose callback stores the loaded list in OtokoFileList.
        get { return new CharaFileGainDao((IList<OtokoFileGainDto> list) => { OtokoFileList = list; }); }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();
            if(OtokoFileList != null && OtokoFileList.Count > 0)
            {
               panelList.Add(CreateBackgroundPanelBuilder());
            }
            else
            {
                // With no files there is nothing to show, so the story continues and an empty
                // panel list is returned.
                StoryManager.ContinueStory();
            }
            return panelList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        // The Next button sits on this panel, not on the frame, so it survives each frame being
        // destroyed and rebuilt.
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = {CreateBackgroundBuilder(), CreateFrameBuilder(), CreateNextButton()}
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = CharaFileGainTexture.Background
        };
    }

    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        // Timer and progress are captured per frame builder, so each rebuilt frame starts its own
        // count from zero.
        var timer = 0f;
        var progressRate = 0f;
        GameObject popupBase = null;
        // The callback stores the created frame so the thumbnail can later be attached under it.
        var builder = new VFGameObjectBuilder((GameObject gameObject) => { popupBase = gameObject; });
        builder.NameAndDepth = Depth.Frame;
        builder.Position = new VFPosition(0, 45, 0);
        builder.LocalEulerAngles = new Vector3(0, 90, 0);
        builder.Texture = CharaFileGainTexture.Frame;
        builder.Children.Add(CreateTitleLabelBuilder());
        builder.Children.Add(CreateRarityLabelBuilder());
        builder.Children.Add(CreateGetConditionLabelBuilder());
        // The un-gained count label and image appear only for files that still have un-gained
        // entries.
        if(OtokoFileList[CurrentIndex].UnGainCount != 0)
        {
            builder.Children.Add(CreateUngainCountLabelBuilder());
            builder.Children.Add(CreateUngainImagebuilder());
        }
        builder.Update += () =>
        {
            if(CurrentStatus == Status.PopupAppear)
            {
                timer += Time.deltaTime;
                // Fraction of the 0.4 s flip; for example 0.2 s gives 0.5, and past 1 the flip is
                // done.
                progressRate = timer / 0.4f;
                if(progressRate > 1f)
                {
                    CurrentStatus = Status.ThumbnailAppear;
                    // After a 0.1 s pause the thumbnail is created under this frame, and its own
                    // Update takes over from ThumbnailAppear.
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () =>
                    {
                        CreateThumbnailbuilder().Create(popupBase);
                    }));
                }
            }
            else if(CurrentStatus == Status.PopupDisappear)
            {
                timer += Time.deltaTime;
                progressRate = timer / 0.4f;
                // Once the 0.4 s fade-out is over, PopupDestroy makes IsDestroy below return true
                // for this frame.
                if(progressRate > 1f && CurrentIndex < OtokoFileList.Count)
                {
                    CurrentStatus = Status.PopupDestroy;
                }
            }
            else
            {
                // Resetting in every other stage lets the fade-out after Next start from zero on
                // the same timer.
                timer = 0f;
                progressRate = 0f;
            }
        };

        builder.UpdateRotation += () =>
        { switch(CurrentStatus)
        {
            case Status.PopupAppear:
                if(progressRate > 1f)
                {
                    return Vector3.zero;
                }
                // A per-frame delta of -225 degrees per second; at 60 fps that is about -3.75 per
                // frame, totalling -90 over 0.4 s, which turns the frame from the 90 degrees set
                // above to face-on.
                return new Vector3(0f, -Time.deltaTime * 90f / 0.4f, 0f);
            case Status.PopupDisappear:
                if(progressRate > 1f)
                {
                    return Vector3.zero;
                }
                // The same turn again on fade-out, taking the frame a further 90 degrees away from
                // face-on.
                return new Vector3(0f, -Time.deltaTime * 90f / 0.4f, 0f);
                    
            default:
                return Vector3.zero;
            }
        };

        builder.UpdateAlpha += () => { switch(CurrentStatus)
        {
            case Status.PopupAppear:
                if(progressRate > 1f)
                {
                    return 1f;
                }
                // Alpha follows the flip, e.g. 0.25 after 0.1 s.
                return progressRate;
            case Status.PopupDisappear:
                if(progressRate > 1f)
                {
                    return 0f;
                }
                return 1f - progressRate;
            default:
                return null;
            }
        };

        builder.IsDestroy += () => { return CurrentStatus == Status.PopupDestroy; };
        // After a 0.1 s pause, status returns to PopupAppear and a new frame is built under the
        // same parent for the already-incremented CurrentIndex.
        builder.AfterDestroy += () =>
        {
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () =>
            {
                CurrentStatus = Status.PopupAppear;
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
           Texture = CharaFileGainTexture.Ungain,
           Position = new VFPosition(CenterPosX, -105, 0)
        };
    }

    private IVFGameObjectBuilder CreateThumbnailbuilder()
    {
        var alpha = 0f;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Thumbnail;
        // A placeholder texture stays shown until the downloaded thumbnail is drawn into the
        // UITexture.
        builder.Texture = new VFTexture("TransparencyBG.png");
        builder.AddSetting += (gameObject) =>
        {
          // The URL is built when the object is created, from the current file's thumbnail file
          // name on the file server.
          var url =  SrcServer.OtokoFile + "/" + OtokoFileList[CurrentIndex].Thumbnail.FileName;
          var texture = gameObject.GetComponent<UITexture>();
          VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));   
        };
        builder.Position = new VFPosition(-2, 127, 0);
        builder.Height = 158;
        builder.Width = 158;
        builder.Alpha = alpha;
        builder.UpdateAlpha += () =>
        {
            if(CurrentStatus != Status.ThumbnailAppear)
            {
                return null;
            }
            // Fades in over 0.25 s; once full it moves to GetStamp and, after 0.1 s, adds the
            // heart stamp with its sound.
            alpha += Time.deltaTime / 0.25f;
            if(alpha > 1f)
            {
                CurrentStatus = Status.GetStamp;
                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () =>
                {
                    CreateGetHeartBuilder().Create(builder.Parent);
                    ResourceSE.AchievementAppear.Play();
                }));
                return 1f;
            }
            return alpha;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateGetHeartBuilder()
    {
        var scale = 4f;
        var alpha = 0f;
        var gapScale = scale - 1f;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GetHeart;
        builder.Texture = CharaFileGainTexture.Get;
        builder.Position = new VFPosition(93, 68, 0);

        builder.UpdateScale += () =>
        {
            if(CurrentStatus != Status.GetStamp)
            {
                return Vector3.one;
            }
            // Scale falls from 4 to 1 at gapScale (3) per 0.25 s, e.g. 2.5 at 0.125 s, reaching 1
            // after 0.25 s.
            scale -= gapScale * Time.deltaTime / 0.25f;
            if(scale < 1f)
            {
                // A file with nothing left un-gained gets the complete banner; otherwise the
                // Doutyna prefab plays, each 0.3 s after the stamp lands.
                if(OtokoFileList[CurrentIndex].UnGainCount == 0)
                {
                    CurrentStatus = Status.Complete;
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3f, () =>
                    {
                        CreateClippingPanelBuilder().Create();
                        ResourceSE.SE_05.Play();
                    }));
                }
                else
                {
                    CurrentStatus = Status.Doutyna;
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3f, () =>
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
            if(CurrentStatus != Status.GetStamp)
            {
                return null;
            }
            // Fades in over the same 0.25 s as the shrink, so the stamp is opaque when it reaches
            // full size.
            alpha += Time.deltaTime / 0.25f;
            if(alpha > 1f)
            {
                return 1f;
            }
            return alpha;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.TitleLabel,
            Position = new VFPosition(CenterPosX, 252, 0),
            Message = OtokoFileList[CurrentIndex].FileTitle,
            Alignment = NGUIText.Alignment.Center,
            Width = 240,
            Height = 58,
            FontSize = 24,
            SpacingY = 5,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private IVFGameObjectBuilder CreateRarityLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.RarityLabel,
            Position = new VFPosition(32, -11, 0),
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
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.GetConditionLabel,
            Position = new VFPosition(CenterPosX, -41, 0),
            Message = new VFMessage("[000000]" + "Requirement: " + "[-]" + OtokoFileList[CurrentIndex].GetCondition),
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
            Position = new VFPosition(3, -107, 0),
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
        var nextButton = new VFButtonBuilder();
        nextButton.NameAndDepth = Depth.NextButton;
        nextButton.Texture = CharaFileGainTexture.NextButton;
        nextButton.Position = new VFPosition(CenterPosX, -330, 0);
        nextButton.SE = ResourceSE.SE_01;
        nextButton.OnClick += () =>
                      {
                          // Clicks during the fade-out are ignored, so one frame cannot advance
                          // the index twice.
                          if (CurrentStatus == Status.PopupDisappear || CurrentStatus == Status.PopupDestroy)
                          {
                              return;
                          }
                          // On the last file, Next leaves the scene by continuing the story
                          // instead of advancing.
                          if (CurrentIndex >= OtokoFileList.Count - 1)
                          {
                              StoryManager.ContinueStory();
                              return;
                          }
                          CurrentIndex++;
                          // PopupDisappear also makes the complete banner's panel destroy itself.
                          CurrentStatus = Status.PopupDisappear;
                          // Next stays disabled until the level-up popup for the new file is
                          // closed.
                          if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag)
                          {
                              IsNextEnabled = false;
                          }
                      };
        nextButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // The same hold applies to the first file when the button is built.
        if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag)
        {
            IsNextEnabled = false;
        }
        nextButton.IsEnabled += () => { return IsNextEnabled; };
        return nextButton;
    }

    private IVFGameObjectBuilder CreateDoutynaBuilder()
    {
        var doutyna = new VFPrefabBuilder();
        doutyna.NameAndDepth = Depth.Doutyna;
        doutyna.Prefab = new OtokoFileGainEffectPrefab();
        doutyna.Position = new VFPosition(VFPositionType.Center);
        doutyna.AddSetting += (GameObject gameobject) => {
                // Panel depth 92 is set directly on the prefab's UIPanel.
                gameobject.GetComponent<UIPanel>().depth = 92;
                VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterDoutyna(gameobject.GetComponent<Animation>()));
            };
        return doutyna;
    }

    private IEnumerator ShowLevelUpEffectAfterDoutyna(Animation anim)
    {
        // The index is captured so the level-up popup is skipped if the player moved to another
        // file during the animation.
        var index = CurrentIndex;
        while (anim.isPlaying)
        {
            yield return null;
        }
        yield return new WaitForSeconds(.2f);
        if (index == CurrentIndex)
        {
            ShowZukanLevelUpEffect();
        }
    }

    /// <summary>
    /// Runs once the complete banner has finished widening, after a further 0.2 s.
    /// </summary>
    private IEnumerator ShowLevelUpEffectAfterComplete()
    {
        yield return new WaitForSeconds(.2f);
        ShowZukanLevelUpEffect();
    }

    private IVFGameObjectBuilder CreateClippingPanelBuilder()
    {
        // Set by the creation callback; Update relies on it being assigned before it first runs.
        var uiPanel = (UIPanel)null;
        var builder = new VFPanelBuilder((GameObject gameObject) => { uiPanel = gameObject.GetComponent<UIPanel>(); });
        builder.NameAndDepth = PanelDepth.Control;
        builder.Height = 0;
        builder.Width = 0;
        builder.SoftnessX = 40;
        builder.Position = new VFPosition(-84, -148, 0);
        builder.Children.Add(CreateCompleteBuilder());
        builder.IsDestroy += () => CurrentStatus == Status.PopupDisappear || CurrentStatus == Status.PopupDestroy;
        var isStop = false;
        var timer = 0f;
        // Target clip region: centred at 0,0, 560 wide and 103 high.
        var destination = new Vector4(0, 0, 560, 103);
        builder.Update += () =>
        {
            if(isStop)
            {
                uiPanel.baseClipRegion = destination;
                return;
            }
            timer += Time.deltaTime;
            if(timer > 1.5f)
            {
                isStop = true;
                uiPanel.baseClipRegion = destination;
                VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterComplete());
                return;
            }
            // Widens the clip linearly over 1.5 s, e.g. 280 at 0.75 s, revealing the banner with a
            // softened edge of 40.
            var width = destination.z * timer / 1.5f;
            uiPanel.baseClipRegion = new Vector4(0, 0, width, 103);
        };

        return builder;
    }

    /// <summary>
    /// Fades the banner in over the same 1.5 s as the clip widening.
    /// </summary>
    private IVFGameObjectBuilder CreateCompleteBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Complete;
        builder.Texture = CharaFileGainTexture.Complete;
        builder.LocalPosition = new VFPosition(128.5f, 0, 0);
        builder.Alpha = 0f;
        var isStop = false;
        var timer = 0f;
        builder.UpdateAlpha += () =>
        {
            if(isStop)
            {
                return null;
            }
            timer += Time.deltaTime;
            if(timer > 1.5f)
            {
                isStop = true;
                return 1f;
            }
            return timer / 1.5f;
        };
        return builder;
    }

    /// <summary>
    /// Runs nextAction after a delay; it must be started on the scene controller to run.
    /// </summary>
    private IEnumerator WaitNextAction(float second, System.Action nextAction)
    {
        yield return new WaitForSeconds(second);
        nextAction();
    }

    /// <summary>
    /// Always five stars after the bold tag; e.g. rarity 3 gives "[b]★★★☆☆", 0 or less gives all
    /// hollow, 5 or more gives all filled.
    /// </summary>
    private string CreateRarityStar(int rarity)
    {
        var star = new StringBuilder("[b]");
        for(var i=0; i<5; i++)
        {
            if(i < rarity)
            {
                star.Append('★');
            }
            else
            {
                star.Append('☆');
            }
        }
        return star.ToString();
    }

    private void ShowZukanLevelUpEffect()
    {
        var dto = OtokoFileList[CurrentIndex];
        // Shows the level-up popup only when the current file is flagged and no fade-out is
        // underway; closing it re-enables Next.
        if(dto.ShowZukanLevelUpFlag && CurrentStatus != Status.PopupDisappear)
        {
            var popup = new MyPageZukanLevelUpPopup();
            popup.BackgroundTexture = dto.ZukanLevelUpBackground;
            popup.CurrentLevel = dto.CurrentLevel;
            popup.PreviousLevel = dto.PreviousLevel;
            popup.Create(() => { IsNextEnabled = true; });
        }
    }
}
