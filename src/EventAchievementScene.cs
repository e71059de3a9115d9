/*
 * Shows an event's end-of-event achievement screen. It is made of a background panel, a result
 * frame with the event logo downloaded by event id, and an animation prefab whose controller
 * receives the rank image, an optional decoration and two buttons. Data arrives through the dao
 * callback into Dto, which the builders read. The frame starts a timed reveal chain: a horizontal
 * line fills, then a label is typed, then the point and unit labels shrink into place. Each step
 * creates the next builder under the same parent through WaitNextAction coroutines, and the last
 * step fires RankAnimationStart once to play the controller's result animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventAchievementScene : AbstractVFScene
{
    /// <summary>
    /// Name and depth values given to the builders' NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Background,
        Logo,
        Frame,
        FirstLine,
        SecondLine,
        QuestionHeart,
        Decoration,
        RankHeart,
        EndDetailButton,
        NextButton,
        OtokoFileLabel,
        OtokoFilePoint,
        OtokoFilePointLabel,
        AnimationPrefab
    }

    /// <summary>
    /// Label scale that undoes the configured label magnification; for example, a magnification of
    /// 2 gives 0.5. The shrinking labels end at this scale.
    /// </summary>
    private static readonly float DefaultLabelScale = 1.0f / VFSettingManager.Config.LabelMagnification;
    /// <summary>
    /// Far outside the screen; the rank and decoration images are created here, so they stay out of
    /// view unless the animation controller moves them.
    /// </summary>
    private static readonly VFPosition OutOfDisplayPos = new VFPosition(10000, 10000);

    /// <summary>
    /// Set by the dao callback and read by nearly every builder below, so panels must be built
    /// after the data has loaded.
    /// </summary>
    private EventAchievementDto Dto;

    /// <summary>
    /// Holds the animation prefab's start action; the chain's last label invokes it once and then
    /// clears it.
    /// </summary>
    private Action RankAnimationStart;
    /// <summary>
    /// The background panel's game object, captured when the panel is created; the prefab callback
    /// parents the rank image, decoration and buttons to it and relies on it having been assigned
    /// by then.
    /// </summary>
    private GameObject Panel;

    /// <summary>
    /// Each read makes a new dao whose callback stores the loaded data in Dto.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new EventAchievementDao((dto) => this.Dto = dto);
        }
    }

    /// <summary>
    /// Builds a fresh list on each read, holding only the background panel.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                CreateBackgroundPanelBuilder()
            };
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM08;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        return new VFPanelBuilder(gameObject => Panel = gameObject)
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateAnimationPrefabBuilder(),
                CreateFrameBuilder()
            }
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = EventAchievementTexture.Background
        };
    }

    /// <summary>
    /// When the prefab is created, its animation controller gets the rank image, the decoration
    /// only when Dto has one, and both buttons. Each of these is created on Panel and handed over
    /// through its creation callback. PlayAchievementResult is added to RankAnimationStart, so it
    /// runs when the label chain ends.
    /// </summary>
    private IVFGameObjectBuilder CreateAnimationPrefabBuilder()
    {
        return new VFPrefabBuilder(gameObject =>
        {
            var prefabController = gameObject.GetComponentInChildren<EventAchievementAnimationController>();

            CreateRankImageBuilder().Create(Panel, rank => prefabController.Rank = rank);
            if (Dto.Decoration != null) CreateDecorationBuilder().Create(Panel, decoration => prefabController.Pattern = decoration);
            CreateEndDetailButton().Create(Panel, button => prefabController.EndDetailButton = button);
            CreateNextButton().Create(Panel, button => prefabController.EndSelectButton = button);

            RankAnimationStart += () => prefabController.PlayAchievementResult();
        })
        {
            NameAndDepth = Depth.AnimationPrefab,
            Prefab = new EventAchievementPrefab()
        };
    }

    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RankHeart,
            Texture = Dto.RankImage,
            Position = OutOfDisplayPos
        };
    }

    /// <summary>
    /// Only built when Dto.Decoration is non-null; see the prefab callback.
    /// </summary>
    private IVFGameObjectBuilder CreateDecorationBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Decoration,
            Texture = Dto.Decoration,
            Position = OutOfDisplayPos
        };
    }

    /// <summary>
    /// Once the frame exists, waits 0.5 s, then adds the first line under the frame and plays the
    /// appear sound; this starts the whole reveal chain.
    /// </summary>
    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.5f, () =>
            {
                CreateFirstLineBuilder().Create(gameObject);
                ResourceSE.AchievementAppear.Play();
            }));
        })
        {
            NameAndDepth = Depth.Background,
            Texture = EventAchievementTexture.PopupBase,
            LocalPosition = new VFPosition(0, 44),
            Children =
            {
                CreateEventLogoBuilder()
            }
        };
    }

    /// <summary>
    /// Starts with a transparent texture and, once the object exists, downloads the event logo into
    /// its UITexture. The id in the file name is the running event's id when the story is in the
    /// event season, and the story's SequelEventId otherwise.
    /// </summary>
    private IVFGameObjectBuilder CreateEventLogoBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Logo,
            Texture = new VFTexture("TransparencyBG.png"),
        };
        builder.AddSetting += (gameObject) =>
        {
            string request;
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                request = string.Format("{0}/bg_event_end_status_popup_logo_{1}.png", SrcServer.EventInfo, SessionManager.Event.EventId);
            }
            else
            {
                request = string.Format("{0}/bg_event_end_status_popup_logo_{1}.png", SrcServer.EventInfo, SessionManager.Story.SequelEventId);
            }
            UITexture texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(request, texture));
        };
        builder.LocalPosition = new VFPosition(0, -44);
        return builder;
    }

    /// <summary>
    /// Second step: a typed title label; when typing finishes, the point and unit labels appear
    /// 0.75 s later.
    /// </summary>
    private IVFGameObjectBuilder CreateOtokoFileLabelBuilder()
    {
        var param = new AchievementParamDto
        {
            PositionY = -100.0f,
            ObjectColor = SiteSettings.SiteColorMain,
            NextWaitTime = 0.75f,
            NextGameObjectBuilder = CreateEmptyBuilder(),
            NameAndDepth = Depth.OtokoFileLabel,
            FontSize = 20,
            Message = Message.OtokoFileLabel
        };
        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// Container for the point value and its unit label, created together as one step of the chain.
    /// </summary>
    private IVFGameObjectBuilder CreateEmptyBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OtokoFilePoint,
            Children =
            {
                CreateOtokoFilePointLabelBuilder(),
                CreateOtokoFileUnitLabelBuilder()
            }
        };
    }

    /// <summary>
    /// Neither this nor the unit label sets NextGameObjectBuilder, so both end the chain and both
    /// try to fire RankAnimationStart; see CreateRightCommonLabelBuilder.
    /// </summary>
    private IVFGameObjectBuilder CreateOtokoFilePointLabelBuilder()
    {
        var param = new AchievementParamDto
        {
            PositionY = -97.5f,
            ObjectColor = SiteSettings.SiteColorMain,
            NextWaitTime = 0.5f,
            NameAndDepth = Depth.OtokoFilePointLabel,
            FontSize = 32,
            Message = new VFMessage("[b]" + Dto.OtokoFilePoint + "       ")
        };
        return CreateRightCommonLabelBuilder(param);
    }

    private IVFGameObjectBuilder CreateOtokoFileUnitLabelBuilder()
    {
        var param = new AchievementParamDto
        {
            PositionY = -97.5f,
            ObjectColor = SiteSettings.SiteColorMain,
            NextWaitTime = 0.5f,
            NameAndDepth = Depth.OtokoFilePointLabel,
            FontSize = 29,
            Message = Message.FileCount
        };
        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// First step of the chain: a line that fills in 0.1 s, then after 0.5 s the label from
    /// CreateOtokoFileLabelBuilder.
    /// </summary>
    private IVFGameObjectBuilder CreateFirstLineBuilder()
    {
        var param = new AchievementParamDto
        {
            PositionY = -112.0f,
            ObjectColor = SiteSettings.SiteColorMain,
            NextWaitTime = 0.5f,
            NextGameObjectBuilder = CreateOtokoFileLabelBuilder(),
            NameAndDepth = Depth.FirstLine
        };
        var builder = CreateCommonLineBuilder(param);
        return builder;
    }

    private IVFGameObjectBuilder CreateEndDetailButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EndDetailButton,
            Texture = EventAchievementTexture.EndDetailButton,
            SE = ResourceSE.SE_01
        };
        // Opens the rank popup for Dto.RankHurdle.
        builder.OnClick += () => EventEndRankPopupBuildHelper.Create(Dto.RankHurdle);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private IVFGameObjectBuilder CreateNextButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.NextButton,
            Texture = EventAchievementTexture.NextButton,
            SE = ResourceSE.SE_01
        };
        // Moves the story on past this scene.
        builder.OnClick += () => StoryManager.ContinueStory();
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// Left-aligned single-line label typed at 25 characters per second. When typing finishes and a
    /// next builder is set, it waits NextWaitTime, creates that builder under this label's parent
    /// and plays the appear sound.
    /// </summary>
    private VFLabelBuilder CreateLeftCommonLabelBuilder(AchievementParamDto param)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = param.NameAndDepth,
            Message = param.Message,
            Width = 200,
            MaxLine = 1,
            FontSize = param.FontSize,
            FontColor = param.ObjectColor,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            CharactersPerSecond = 25,
            Position = new VFPosition(10, param.PositionY)
        };
        builder.OnFinished += () =>
        {
            if (param.NextGameObjectBuilder != null)
            {
                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                {
                    param.NextGameObjectBuilder.Create(builder.Parent);
                    ResourceSE.AchievementAppear.Play();
                }));
            }
        };
        return builder;
    }

    /// <summary>
    /// Right-aligned label that appears at four times its final scale and shrinks to
    /// DefaultLabelScale in about 0.1 s. After NextWaitTime it either creates the next builder
    /// under its parent or, when none is set, fires RankAnimationStart.
    /// </summary>
    private VFLabelBuilder CreateRightCommonLabelBuilder(AchievementParamDto param)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = param.NameAndDepth,
            Message = param.Message,
            Height = param.FontSize,
            Width = 0,
            FontSize = param.FontSize,
            FontColor = param.ObjectColor,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely
        };
        // The x position depends on the width the builder holds at that moment: x = 80 - Width / 2
        // / LabelMagnification, so wider text moves left; for example, width 100 at magnification
        // 2 gives x = 55.
        builder.AddSetting += (gameObject) => builder.Position = new VFPosition(80 - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, param.PositionY);

        var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        // Starts at 4x; gapScale is the 3x distance still to cover.
        var scale = DefaultLabelScale * 4.0f;
        var gapScale = scale - destinationScale.x;

        var isFinish = false;

        builder.UpdateScale += delegate
        {
            if (isFinish) return destinationScale;

            // Removes gapScale per 0.1 s of frame time. For example, with a default scale of 0.5
            // the start is 2.0 and the gap 1.5; at 60 fps each frame removes about 0.25, so the
            // label passes the target in about 6 or 7 frames.
            scale -= gapScale * Time.deltaTime / 0.1f;
            if (scale < destinationScale.x)
            {
                // Snaps to the final scale once it overshoots.
                scale = DefaultLabelScale;

                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }));
                }
                else
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        // Reading and clearing the action before calling it means only the first
                        // of the two chain-ending labels to get here plays the rank animation; the
                        // second finds null.
                        var start = RankAnimationStart;
                        RankAnimationStart = null;
                        if (start != null) start();
                    }));
                }

                // From now on the delegate returns the final scale and starts no more coroutines.
                isFinish = true;
                return destinationScale;
            }

            return new Vector3(scale, scale);
        };
        return builder;
    }

    /// <summary>
    /// Filled horizontal line sprite that grows from empty to full in 0.1 s, then, if a next
    /// builder is set, creates it under its parent after NextWaitTime.
    /// </summary>
    private VFGameObjectBuilder CreateCommonLineBuilder(AchievementParamDto param)
    {
        UIBasicSprite uiBasicSprite = null;
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            // Kept for the Update delegate, which relies on this creation callback having set it.
            uiBasicSprite = gameObject.GetComponent<UIBasicSprite>();
            uiBasicSprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            uiBasicSprite.fillAmount = 0.0f;
        })
        {
            NameAndDepth = param.NameAndDepth,
            Sprite = AchievementAtlas.HorizontalLine,
            SpriteType = UIBasicSprite.Type.Filled,
            ChangeColor = param.ObjectColor,
            Position = new VFPosition(-3, param.PositionY),
            Width = 170
        };

        var progressRate = 0f;
        var timer = 0.0f;

        var isFinish = false;
        builder.Update += delegate
        {
            if (isFinish) return;

            timer += Time.deltaTime;
            // For example, 0.05 s elapsed gives a half-filled line; at 0.1 s or more the rate is
            // clamped to 1 and the next step is started once.
            progressRate = timer / 0.1f;
            if (progressRate >= 1.0f)
            {
                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }));
                }

                isFinish = true;
                progressRate = 1f;
            }
            uiBasicSprite.fillAmount = progressRate * 1f;
        };
        return builder;
    }

    /// <summary>
    /// Coroutine started on the scene controller: waits the given seconds, then runs the action.
    /// </summary>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        yield return new WaitForSeconds(second);
        nextAction();
    }

    /// <summary>
    /// Settings for one step of the reveal chain; a null NextGameObjectBuilder marks a step with no
    /// follow-up builder.
    /// </summary>
    private class AchievementParamDto
    {
        public Enum NameAndDepth { get; set; }
        public float PositionY { get; set; }
        public Color ObjectColor { get; set; }
        public IVFGameObjectBuilder NextGameObjectBuilder { get; set; }
        public float NextWaitTime { get; set; }
        public int FontSize { get; set; }
        public IVFMessage Message { get; set; }
    }
}
