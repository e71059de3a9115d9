/*
 * Builds the achievement result screen: a DAO callback stores the score data in Dto, and one
 * background panel holds the scene background and an animation prefab. When the prefab is created,
 * its callback makes the frame, buttons, rank number, miss counter, score plates, rank and
 * decoration, and hands each to the prefab's controller. When the controller raises its cutin
 * callback, a chain of labels and lines appears inside the frame one by one, each creating the
 * next after its own animation and a short wait. The last label in the chain runs
 * RankAnimationStart, which starts the controller's result animation, and Dto must be loaded
 * before the prefab callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class AchievementScene : AbstractVFScene
{
    /// <summary>
    /// Reciprocal of the configured label magnification, used as the resting scale of the
    /// right-aligned score labels; with magnification 2 it is 0.5.
    /// </summary>
    private static readonly float DefaultLabelScale = 1.0f / VFSettingManager.Config.LabelMagnification;
    /// <summary>
    /// Starting position, far outside the view, for every object handed to the animation
    /// controller, so nothing is seen where it was first created.
    /// </summary>
    private static readonly VFPosition OutOfDisplayPos = new VFPosition(10000, 10000);
    /// <summary>
    /// Filled by the DAO callback and read by nearly every builder below, so a null here fails at
    /// the first builder that reads it.
    /// </summary>
    private AchievementDto Dto;
    /// <summary>結果アニメーション</summary>
    private Action RankAnimationStart;
    /// <summary>
    /// Set by the background panel's creation callback; the prefab callback creates its objects
    /// under it, so it must already be assigned by then.
    /// </summary>
    private GameObject Panel;

    /// <summary>
    /// Each read makes a new DAO whose callback stores the loaded data in Dto.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new AchievementDao(dto =>
            {
                Dto = dto;
            });
        }
    }

    /// <summary>
    /// Each member is the NameAndDepth of one object; the values follow declaration order, so
    /// inserting a member changes the value of every member after it.
    /// </summary>
    private enum Depth
    {
        // シーン背景用情報
        Background,
        // メインフレーム
        Frame,
        // 罪悪感部分の見出しの横ライン
        PinkLine,

        // 総合の見出しの横ライン(1)
        FirstBlueLine,
        // 総合の見出しの横ライン(2)
        SecondBlueLine,
        // 装飾オブジェクト(背景)
        QuestionHeart,
        // 装飾オブジェクト(ハート)
        Decoration,
        // ランクオブジェクト
        RankHeart,
        // ボタン
        EndDetailButton,
        // ボタン
        EndSelectButton,
        // ラベル
        DoubtPartScoreLabel,
        // ラベル
        DoubtPartScore,
        // ラベル
        EarlyClearBonusLabel,
        // ラベル
        EarlyLabelBonusScore,
        // ラベル
        AppliInsentiveBonusLabel,
        // ラベル
        AppliInsentiveBonusScore,
        // ラベル
        FirstDoubtMilumeLabel,
        // ラベル
        FirstDoubtMilumeScore,
        // ラベル
        FirstDoubtMotedoLabel,
        // ラベル
        FirstDoubtMotedoScore,

        // カットイン
        AnimationCutin,
        // 罪悪感
        DoubtNumber,
        // ミスベース
        MissBase,
        // ミスカウント(ミスベースの子供)
        MissCount,
        // ミルーム(カットイン)
        CutinMilumeBase,
        // 実際に表示される数字(ミルームベースの子供)
        CutinMilumeScore,
    }

    /// <summary>
    /// Settings for one step of the label and line chain: where and in what color to draw it, what
    /// message and font size to use, and which builder to create after how many seconds; line steps
    /// leave FontSize and Message unset.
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

    public override IList<IVFPanelBuilder> PanelList
    {
        // A new list and builder on every read, so the side effects in
        // CreateBackgroundPanelBuilder run again each time this is read.
        get { return new List<IVFPanelBuilder> { CreateBackgroundPanelBuilder() }; }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    /// <summary>
    /// Besides building the panel, this logs the story's conversion token, passes it to
    /// AdjustSettings.AdjustSend, and starts the tutorial helper when the user is at tutorial step
    /// TD14.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        Debug.Log(SessionManager.Story.ConversionToken);
        AdjustSettings.AdjustSend(SessionManager.Story.ConversionToken);
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD14)
        {
            AchievementTutorialHelper.Create();
        }

        // The creation callback stores the panel object in Panel for the prefab callback.
        return new VFPanelBuilder(gameObject => Panel = gameObject)
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateAnimationPrefabBuilder(),
            }
        };
    }

    /// <summary>シーン背景</summary>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = AchievementTexture.Background,
        };
    }

    /// <summary>
    /// The prefab callback creates every object the controller needs and assigns each to a
    /// controller field, registers the tutorial hook, and only then calls PlayAchievementStart.
    /// </summary>
    private IVFGameObjectBuilder CreateAnimationPrefabBuilder()
    {
        return new VFPrefabBuilder(gameObject =>
        {
            // Found among the prefab instance's children; every object created below is attached
            // to this one instance.
            var controller = gameObject.GetComponentInChildren<AchievementAnimationController>();

            // メインフレーム
            CreateFrameBuilder().Create(Panel, frame =>
            {
                controller.PopupBase = frame;
                // The chain's first label is built only when the cutin callback fires, and is
                // created inside the frame, so every later step, made under builder.Parent, also
                // lands in the frame.
                controller.CutinCallback += () =>
                {
                    // 罪悪感部分見出し
                    CreateDoubtPartLabelBuilder().Create(frame);
                };
            });

            // 戻るボタン
            CreateEndDetailButton().Create(Panel, button => controller.EndDetailButton = button);

            CreateEndSelectButton().Create(Panel, button => controller.EndSelectButton = button);

            // 罪悪感ナンバー
            CreateDoubtNumberBuilder().Create(Panel, number => controller.DoubtNumber = number);

            // ミスベース
            CreateMissBaseBuilder().Create(Panel, miss => controller.DoubtMiss = miss);

            // ミルームベース
            CreateMilumeBaseBuilder(Dto.DoubtPartScore).Create(Panel, milume => controller.DoubtMilume = milume);

            // 早期クリアボーナス
            if (Dto.EarlyClearBonus > 0)
            {
                // The early-clear plate is made only for a positive bonus; otherwise
                // EarlyBonusMilume is never assigned here.
                CreateOtherMilumeBaseBuilder(Dto.EarlyClearBonus).Create(Panel, milume => controller.EarlyBonusMilume = milume);
            }

            // 爆発的応募ボーナス
            if (Dto.InsentiveBonus > 0 && !SessionManager.UserStatus.SubmissionFlag)
            {
                // The incentive plate needs both a positive bonus and a false SubmissionFlag.
                CreateOtherMilumeBaseBuilder(Dto.InsentiveBonus).Create(Panel, milume => controller.AppliBonusMilume = milume);
            }

            // ランク
            CreateRankImageBuilder().Create(Panel, rank => controller.Rank = rank);

            // 装飾 「Decoration」がnullでないかで判断
            if (Dto.Decoration != null)
            {
                // With no decoration texture in Dto, no pattern object is created and Pattern
                // stays unassigned here.
                CreateDecorationBuilder().Create(Panel, decoration => controller.Pattern = decoration);
            }

            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD14)
            {
                // During tutorial step TD14 the controller's Tutorial event moves the tutorial
                // helper to its TD14Popup1_1 step.
                controller.Tutorial += () =>
                {
                    AchievementTutorialHelper.SetTutorialNumber(AchievementTutorialHelper.Achievement.TD14Popup1_1);
                };
            }

            // Called after every controller field above is set; the handler added next is what the
            // chain's last label runs.
            controller.PlayAchievementStart();

            // 演出開始
            RankAnimationStart += () => { controller.PlayAchievementResult(); };
        })
        {
            // The prefab instance itself uses the AnimationCutin depth.
            NameAndDepth = Depth.AnimationCutin,
            Prefab = new AchievementPrefab()
        };
    }

    /// <summary>
    /// Rank texture comes from Dto and starts off-screen like the other controller objects.
    /// </summary>
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RankHeart,
            Texture = Dto.RankImage,
            Position = OutOfDisplayPos,
        };
    }

    private IVFGameObjectBuilder CreateDecorationBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Decoration,
            Texture = Dto.Decoration,
            Position = OutOfDisplayPos,
        };
    }

    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Texture = AchievementTexture.Frame,
            Position = OutOfDisplayPos,
        };
    }

    /// <summary>
    /// Number image comes from Dto, so its content depends on the loaded data.
    /// </summary>
    private IVFGameObjectBuilder CreateDoubtNumberBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DoubtNumber,
            Texture = Dto.DoubtNumberImage,
            Position = OutOfDisplayPos,
        };
    }

    /// <summary>
    /// Miss plate whose child label shows the mistake count.
    /// </summary>
    private IVFGameObjectBuilder CreateMissBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MissBase,
            Texture = AchievementTexture.Miss,
            Position = OutOfDisplayPos,
            Children =
            {
                CreateMissCountBuilder(),
            }
        };
    }

    private IVFGameObjectBuilder CreateMissCountBuilder()
    {
        // Child label offset 123 to the right of the miss plate's center, shrinking the text to
        // fit the 30-wide box.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.MissCount,
            Message = Dto.Mistake.GetBoldAndFormatNumberMessage(),
            FontSize = 30,
            Height = 40,
            Width = 30,
            LocalPosition = new VFPosition(123, -3),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    /// <summary>
    /// Plate for the doubt-part score, with its label at local offset (-220, -1).
    /// </summary>
    private IVFGameObjectBuilder CreateMilumeBaseBuilder(int score)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CutinMilumeBase,
            Texture = AchievementTexture.Milume,
            Position = OutOfDisplayPos,
            Children =
            {
                CreateMilumeLabelBuilder(score, new VFPosition(-220 ,-1)),
            }
        };
    }

    /// <summary>
    /// Same depth as the doubt-part plate but with the other texture and the label at (-188, 5);
    /// used for both bonus plates.
    /// </summary>
    private IVFGameObjectBuilder CreateOtherMilumeBaseBuilder(int score)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CutinMilumeBase,
            Texture = AchievementTexture.MilumeOther,
            Position = OutOfDisplayPos,
            Children =
            {
                CreateMilumeLabelBuilder(score, new VFPosition(-188, 5)),
            }
        };
    }

    /// <summary>
    /// A null localPosition falls back to OutOfDisplayPos; both callers here pass a position.
    /// </summary>
    private IVFGameObjectBuilder CreateMilumeLabelBuilder(int score, VFPosition localPosition = null)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CutinMilumeScore,
            Message = score.GetBoldAndFormatNumberMessage(),
            FontSize = 125,

            Height = 125,
            Width = 200,
            FontColor = Color.white,
            LocalPosition = localPosition ?? OutOfDisplayPos,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            Font = ResourceFont.CenturyGothic,
        };
    }

    /// <summary>
    /// Start of the chain. Because each step builds its next step's builder at once, calling this
    /// builds the whole chain: doubt-part row, early-clear row, incentive row when
    /// Dto.InsentiveBonus is non-zero, first line, doubt-milume row, blue lines, then the motedo
    /// row.
    /// </summary>
    private IVFGameObjectBuilder CreateDoubtPartLabelBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = 48,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.35f,
            NextGameObjectBuilder = CreateDoubtPartScoreBuilder(),
            NameAndDepth = Depth.DoubtPartScoreLabel,
            FontSize = 16,
            Message = Message.DoubtPartMilumeScore,
        };
        // Left labels type out their text, then create the next step after NextWaitTime.
        return CreateLeftCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateDoubtPartScoreBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = 48,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.03f,
            NextGameObjectBuilder = CreateEarlyClearLabelBuilder(),
            NameAndDepth = Depth.DoubtPartScore,
            FontSize = 16,
            Message = Dto.DoubtPartScore.GetFormatNumberMessage(),
        };
        // Right labels scale in, then create the next step after NextWaitTime.
        return CreateRightCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateEarlyClearLabelBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = 16,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.35f,
            NextGameObjectBuilder = CreateEarlyClearScoreBuilder(),
            NameAndDepth = Depth.EarlyClearBonusLabel,
            FontSize = 16,
            Message = Message.EarlyClearBonus
        };
        return CreateLeftCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateEarlyClearScoreBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = 16,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.03f,
            NextGameObjectBuilder = Dto.InsentiveBonus == 0 ? CreatePinkLineBuilder() : CreateInsentiveLabelBuilder(),
            NameAndDepth = Depth.EarlyLabelBonusScore,
            FontSize = 16,
            Message = Dto.EarlyClearBonus.GetFormatNumberMessage(),
        };
        return CreateRightCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateInsentiveLabelBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -14,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.35f,
            NextGameObjectBuilder = CreateInsentiveScoreBuilder(),
            NameAndDepth = Depth.AppliInsentiveBonusLabel,
            FontSize = 16,
            Message = Message.AppliInsentiveBonus,
        };
        return CreateLeftCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateInsentiveScoreBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -14,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0,
            NextGameObjectBuilder = CreatePinkLineBuilder(),
            NameAndDepth = Depth.AppliInsentiveBonusScore,
            FontSize = 16,
            Message = Dto.InsentiveBonus.GetFormatNumberMessage(),
        };
        return CreateRightCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreatePinkLineBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -38,
            ObjectColor = "#e856a7".HexToColor(),
            NextWaitTime = 0.03f,
            NextGameObjectBuilder = CreateDoubtMilumeLabelBuilder(),
            NameAndDepth = Depth.PinkLine,
        };
        return CreateCommonLineBuilder(dto);
    }

    private IVFGameObjectBuilder CreateDoubtMilumeLabelBuilder()
    {
        // The message is the format string with DoubtNumberText inserted at its placeholder.
        var dto = new AchievementParamDto
        {
            PositionY = -70,
            ObjectColor = "#e3007e".HexToColor(),
            NextWaitTime = 0.2f,
            NextGameObjectBuilder = CreateMilumeSumScoreBuilder(),
            NameAndDepth = Depth.FirstDoubtMilumeLabel,
            FontSize = 16,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMilume.Message, Dto.DoubtNumberText)),
        };
        return CreateLeftCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateMilumeSumScoreBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -72,
            ObjectColor = "#e3007e".HexToColor(),
            NextWaitTime = 0.2f,
            NextGameObjectBuilder = CreateFirstBlueLineBuilder(),
            NameAndDepth = Depth.FirstDoubtMilumeScore,
            FontSize = 24,
            Message = Dto.TotalMilume.GetBoldAndFormatNumberMessage(),
        };
        return CreateRightCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateFirstBlueLineBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -100,
            ObjectColor = "#2d5576".HexToColor(),
            NextWaitTime = 0,
            NextGameObjectBuilder = CreateDoubtMotedoLabelBuilder(),
            NameAndDepth = Depth.FirstBlueLine,
        };
        // Both blue lines exist before the chain moves on, since the second is a child of the
        // first.
        var builder = CreateCommonLineBuilder(dto);

        // Added as a child, so it is created and fills together with the first line, and its null
        // next step leaves the chain to the first line.
        builder.Children.Add(CreateSecondBlueLineBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateDoubtMotedoLabelBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -128,
            ObjectColor = "#2d5576".HexToColor(),
            NextWaitTime = 0.2f,
            NextGameObjectBuilder = CreateMotedoSumScoreBuilder(),
            NameAndDepth = Depth.FirstDoubtMotedoLabel,
            FontSize = 16,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMotedo.Message, Dto.DoubtNumberText)),
        };
        return CreateLeftCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateMotedoSumScoreBuilder()
    {
        // Last step: a null next builder makes the right label run RankAnimationStart instead of
        // creating another step.
        var dto = new AchievementParamDto
        {
            PositionY = -130,
            ObjectColor = "#2d5576".HexToColor(),
            NextWaitTime = 0,
            NextGameObjectBuilder = null,
            NameAndDepth = Depth.FirstDoubtMotedoScore,
            FontSize = 24,
        };
        // The season picks which motedo score is shown; any season other than DoubtTwo and
        // DoubtThree uses the general MotedoScore.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            dto.Message = SessionManager.UserStatus.DoubtTwoMotedoScore.GetBoldAndFormatNumberMessage();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            dto.Message = SessionManager.UserStatus.DoubtThreeMotedoScore.GetBoldAndFormatNumberMessage();
        }
        else
        {
            dto.Message = SessionManager.UserStatus.MotedoScore.GetBoldAndFormatNumberMessage();
        }
        return CreateRightCommonLabelBuilder(dto);
    }

    private IVFGameObjectBuilder CreateSecondBlueLineBuilder()
    {
        var dto = new AchievementParamDto
        {
            PositionY = -153,
            ObjectColor = "#2d5576".HexToColor(),
            NextWaitTime = 0,
            NextGameObjectBuilder = null,
            NameAndDepth = Depth.SecondBlueLine,
        };
        return CreateCommonLineBuilder(dto);
    }

    private IVFGameObjectBuilder CreateEndDetailButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EndDetailButton,
            Sprite = AchievementAtlas.EndDetailButton,
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Opens the detail popup built from the same loaded data.
                EndDetailPopupBuildHelper.Create(Dto);
            },
        };
        // Adds a scale-up effect while the button is pressed.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private IVFGameObjectBuilder CreateEndSelectButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EndSelectButton,
            Sprite = AchievementAtlas.EndSelectButton,
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Leaves this scene for the end-select scene.
                Scene.EndSelect.Move();
            },
        };

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// Left label at x -30 that types at 30 characters per second; when typing finishes, its
    /// OnFinished handler starts a coroutine that waits NextWaitTime and then creates the next
    /// step.
    /// </summary>
    private VFLabelBuilder CreateLeftCommonLabelBuilder(AchievementParamDto param)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = param.NameAndDepth,
            Message = param.Message,
            Width = 240,
            FontSize = param.FontSize,
            FontColor = param.ObjectColor,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            CharactersPerSecond = 30,
            Position = new VFPosition(-30, param.PositionY),
        };
        builder.OnFinished += () =>
             {
                 if (param.NextGameObjectBuilder != null)
                 {
                     VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                     {
                         // builder.Parent is the object this label was created under, so the next
                         // step joins it there; only left-label steps also play the appear sound.
                         param.NextGameObjectBuilder.Create(builder.Parent);
                         ResourceSE.AchievementAppear.Play();
                     }));
                 }
             };
        return builder;
    }

    /// <summary>
    /// Right label whose width grows to fit its text and whose x is worked out after creation,
    /// followed by a shrink from four times the resting scale.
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
            Overflow = UILabel.Overflow.ResizeFreely,
        };
        builder.AddSetting += gameObject =>
        {
            if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
            {
                // The x is 140 in DoubtThree and 120 otherwise, minus half of builder.Width
                // divided by the magnification; with Width 80 and magnification 2 it is 120 - 20 =
                // 100.
                builder.Position = new VFPosition(140 - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, param.PositionY);
            }
            else
            {
                builder.Position = new VFPosition(120 - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, param.PositionY);
            }
        };
        // Scale starts at four times the resting scale and loses gapScale every 0.1 seconds of
        // frame time; with a resting scale of 0.5 it starts at 2.0, gap 1.5, and at 0.02 s per
        // frame drops 0.3 each frame.
        var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        var scale = DefaultLabelScale * 4;
        var gapScale = scale - destinationScale.x;
        var isFinish = false;
        builder.UpdateScale += () =>
        {
            if (isFinish)
            {
                return destinationScale;
            }

            // The value shrinks before it is first returned, so the full four-times scale is never
            // shown.
            scale -= gapScale * Time.deltaTime / 0.1f;
            // While still at or above the resting scale the shrinking value is shown; the first
            // frame below it falls through to finish.
            if (scale >= destinationScale.x)
            {
                return new Vector3(scale, scale);
            }
            // Once it drops below, the scale is set to exactly the resting value before the next
            // step starts.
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
                RankAnimationStart.Invoke();
            }
            // isFinish makes sure the next step or the rank animation is started only once, after
            // which the resting scale is always returned.
            isFinish = true;
            return destinationScale;
        };
        return builder;
    }

    /// <summary>
    /// Horizontal line drawn as a filled sprite whose fill grows from 0 to full over 0.2 seconds,
    /// then creates the next step after NextWaitTime.
    /// </summary>
    private VFGameObjectBuilder CreateCommonLineBuilder(AchievementParamDto param)
    {
        // Set by the creation callback and used by the Update handler, so Update must not run
        // before the object exists.
        UIBasicSprite uiBasicSprite = null;
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            uiBasicSprite = gameObject.GetComponent<UIBasicSprite>();
            uiBasicSprite.fillAmount = 0f;    // fillAmountを0にすることで最初には見えないようにする
        })
        {
            NameAndDepth = param.NameAndDepth,
            Sprite = AchievementAtlas.HorizontalLine,
            SpriteType = UIBasicSprite.Type.Filled,
            ChangeColor = param.ObjectColor,
            Width = 298,
            Position = new VFPosition(-3, param.PositionY)
        };

        var progressRate = 0f;
        var timer = 0f;
        var isFinish = false;
        builder.Update += () =>
        {
            if (isFinish)
            {
                return;
            }

            timer += Time.deltaTime;
            // Fill is elapsed time over 0.2 seconds; at 0.1 seconds it is 0.5.
            progressRate = timer / 0.2f;
            // On the frame the fill reaches 1, the next step is scheduled once and the fill is
            // clamped to exactly 1.
            if (progressRate >= 1)
            {
                if (param.NextGameObjectBuilder !=  null)
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }));
                }
                isFinish = true;
                progressRate = 1;
            }
            uiBasicSprite.fillAmount = progressRate * 1f;
        };
        return builder;
    }

    /// <summary>
    /// Runs on the scene controller's coroutine runner: waits the given seconds in Unity's scaled
    /// time, then runs the action.
    /// </summary>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        yield return new WaitForSeconds(second);
        nextAction.Invoke();
    }
}
