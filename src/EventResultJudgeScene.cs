/*
 * Shows the event result judgement: the frame with the clear condition, then a typed miss count
 * title, then the miss count shrinking into place, and finally a success or miss effect. Dto is
 * set by the dao callback; if it is null, only the background and the next button appear. The
 * reveal runs as a chain of WaitNextAction coroutines on the scene controller, each step creating
 * the next builder under the same parent. The next button is present from the start and continues
 * the story.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventResultJudgeScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        Frame,
        MissCountTitleLabel,
        MissCountLabel,
        ClearConditionTitleLabel,
        ClearConditionLabel,
        NextButton,
        Effect
    }

    /// <summary>
    /// Horizontal centre for the frame and next button; the labels are placed relative to it.
    /// </summary>
    private const float CenterPosX = -5.0f;

    /// <summary>
    /// 1 / LabelMagnification, the final scale of the shrinking miss count label.
    /// </summary>
    private static readonly float DefaultLabelScale = 1.0f / VFSettingManager.Config.LabelMagnification;

    /// <summary>
    /// Set by the dao callback; null means there is no judgement to show.
    /// </summary>
    private EventResultJudgeDto Dto;

    protected override IVFDao Dao
    {
        get
        {
            // Each read makes a new dao that stores its result in Dto.
            return new EventResultJudgeDao((dto) => this.Dto = dto);
        }
    }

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
        // The next button is a child from the start, so the player can continue before the effect
        // plays. With no judgement (a null Dto) the frame is left out and only the button goes on.
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                Dto == null ? null : CreateFrameBuilder(),
                CreateNextButtonBuilder()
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
    /// The clear condition labels are children from the start; the miss count title is added 0.5 s
    /// after the frame is created.
    /// </summary>
    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.5f, () =>
            {
                CreateMissCountTitleLabelBuilder().Create(gameObject);
            }));
        })
        {
            NameAndDepth = Depth.Background,
            Texture = EventAchievementTexture.PopupBg,
            LocalPosition = new VFPosition(CenterPosX, 44),
            Children =
            {
                CreateClearConditionTitleLabelBuilder(),
                CreateClearConditionLabelBuilder()
            }
        };
    }

    /// <summary>
    /// Typed at 25 characters per second; 0.8 s after typing finishes, the miss count value is
    /// created under the same parent.
    /// </summary>
    private IVFGameObjectBuilder CreateMissCountTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.MissCountTitleLabel,
            Message = Message.MissCountTitle,
            Width = 200,
            Height = 16,
            MaxLine = 1,
            FontSize = 16,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            CharactersPerSecond = 25,
            LocalPosition = new VFPosition(CenterPosX - 26, -134)
        };
        builder.OnFinished += () =>
        {
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.8f, () =>
            {
                CreateMissCountLabelBuilder().Create(builder.Parent);
            }));
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateClearConditionTitleLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ClearConditionTitleLabel,
            Message = Message.MissCountTitle,
            Width = 200,
            Height = 16,
            MaxLine = 1,
            FontSize = 16,
            FontColor = "#8395a3".HexToColor(),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(CenterPosX - 26, -234)
        };
    }

    /// <summary>
    /// Shows the miss count, with two text variants: one with a 回 suffix and one bare number. It
    /// shrinks from four times DefaultLabelScale to that scale in about 0.1 s, then waits 0.8 s and
    /// picks the effect.
    /// </summary>
    private IVFGameObjectBuilder CreateMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.MissCountLabel,
            Message = new VFMessage(Dto.UserMissCount + "回", Dto.UserMissCount + string.Empty),
            Height = 16,
            Width = 60,
            FontSize = 16,
            SpacingX = 2,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely,
        };
        // x = CenterPosX + 120 - Width / 2 / LabelMagnification, so the value moves left as its
        // text widens; the clear condition value uses the same rule at y -234.
        builder.AddSetting += (gameObject) => builder.LocalPosition = new VFPosition((CenterPosX + 120) - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, -134);

        var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        var scale = DefaultLabelScale * 4.0f;
        var gapScale = scale - destinationScale.x;

        var isFinish = false;

        builder.UpdateScale += delegate
        {
            if (isFinish) return destinationScale;

            scale -= gapScale * Time.deltaTime / 0.1f;
            if (scale < destinationScale.x)
            {
                scale = DefaultLabelScale;

                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.8f, () =>
                {
                    // Success when misses are at or under the condition: 3 misses against a
                    // condition of 3 gives success, 4 gives a miss.
                    if (Dto.UserMissCount <= Dto.ClearCondition)
                    {
                        CreateEffectPrefabBuilder(new EventResultJudgeSuccessPrefab()).Create(builder.Parent);
                    }
                    else
                    {
                        CreateEffectPrefabBuilder(new EventResultJudgeMissPrefab()).Create(builder.Parent);
                    }
                }));

                // Stops further coroutines; later calls return the final scale.
                isFinish = true;
                return destinationScale;
            }

            return new Vector3(scale, scale);
        };
        return builder;
    }

    /// <summary>
    /// Effect prefab placed at the screen centre.
    /// </summary>
    private IVFGameObjectBuilder CreateEffectPrefabBuilder(IVFResource prefab)
    {
        return new VFPrefabBuilder
        {
            NameAndDepth = Depth.Effect,
            Position = new VFPosition(VFPositionType.Center),
            Prefab = prefab
        };
    }

    /// <summary>
    /// Same width-based placement as the miss count, 100 units lower.
    /// </summary>
    private IVFGameObjectBuilder CreateClearConditionLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.ClearConditionLabel,
            Message = new VFMessage(Dto.ClearCondition + "回以下", "Under " + Dto.ClearCondition),
            Height = 16,
            Width = 60,
            FontSize = 16,
            SpacingX = 2,
            FontColor = "#8395a3".HexToColor(),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely
        };
        builder.AddSetting += (gameObject) => builder.LocalPosition = new VFPosition((CenterPosX + 120) - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, -234);
        return builder;
    }

    private IVFGameObjectBuilder CreateNextButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.NextButton,
            Texture = EventAchievementTexture.NextButton,
            SE = ResourceSE.SE_01,
            Position = new VFPosition(CenterPosX, -330)
        };
        // Same action as the achievement scene's next button.
        builder.OnClick += () => StoryManager.ContinueStory();
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// Waits the given seconds inside a coroutine on the scene controller, then runs the action.
    /// </summary>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        yield return new WaitForSeconds(second);
        nextAction();
    }
}
