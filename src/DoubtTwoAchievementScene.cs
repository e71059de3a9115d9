/// <summary>
/// Builds the results screen for one Doubt Two play. Once the DAO hands over its AchievementDto, a
/// single background panel is built holding a background texture and an animation prefab. The
/// prefab's callback creates the frame, buttons, score images and optional bonus images off-screen,
/// hands each one to the prefab's animation controller, and starts the opening animation. When the
/// controller raises its cut-in callback, a chain of labels and lines is created one at a time
/// inside the frame, and each node starts the next after a short coroutine wait once its own
/// typing, scale-pop or fill effect ends. The last node raises RankAnimationStart, which plays the
/// controller's result animation, so Dto and Panel must already be set when the prefab callback
/// reads them.
/// </summary>
public class DoubtTwoAchievementScene : LANNEZO.Core.AbstractVFScene {
    /// <summary>
    /// Set by the DAO callback and read by the prefab callback and the score-row builders, so none
    /// of those may be built before it is filled.
    /// </summary>
    private AchievementDto Dto;
    /// <summary>
    /// Raised by the right-aligned label whose NextGameObjectBuilder is null, which is the final
    /// total row. It gets its handler in the prefab callback and is invoked without a null check,
    /// so that subscription must exist before the chain reaches its end.
    /// </summary>
    private System.Action RankAnimationStart;
    /// <summary>
    /// Recorded by the panel builder callback and used as the parent for every object the prefab
    /// callback creates.
    /// </summary>
    private UnityEngine.GameObject Panel;
    
    /// <summary>
    /// Computed once when the type is first used, as the reciprocal of the configured label
    /// magnification. With a magnification of 2, labels rest at scale 0.5. Right-aligned labels
    /// shrink to this value, and the same ratio converts their width to on-screen size.
    /// </summary>
    private static readonly float DefaultLabelScale = 1f / LANNEZO.Core.VFSettingManager.Config.LabelMagnification;
    
    /// <summary>
    /// Far outside the visible area. Objects handed to the animation controller start here, so
    /// nothing shows before the controller places them. It is also the fallback position for milume
    /// score labels.
    /// </summary>
    private static readonly LANNEZO.Core.VFPosition OutOfDisplayPos = new LANNEZO.Core.VFPosition(10000f, 10000f, 0f);
    
    /// <summary>
    /// Each read returns a new DAO whose callback stores the loaded DTO in Dto, replacing any
    /// earlier value.
    /// </summary>
    protected override LANNEZO.Core.IVFDao Dao {
        get {
            return new AchievementDao(new System.Action<AchievementDto>((AchievementDto dto) => {
                Dto = dto;
                return;
            } ));
        }
    }
    
    /// <summary>
    /// Each read builds a new list with one panel builder, and so also sends the conversion token
    /// again.
    /// </summary>
    public override System.Collections.Generic.IList<LANNEZO.Core.IVFPanelBuilder> PanelList {
        get {
            return new System.Collections.Generic.List<LANNEZO.Core.IVFPanelBuilder>(){CreateBackgroundPanelBuilder()};
        }
    }
    
    public override LANNEZO.Core.IVFResourceBGM BGM {
        get {
            return ResourceBGM.D2BGM08;
        }
    }
    
    /// <summary>
    /// Sends the story's conversion token through AdjustSettings.AdjustSend as a side effect of
    /// creating the builder. It returns a background-depth panel whose callback records the created
    /// object in Panel, with the background texture and the animation prefab as its children.
    /// </summary>
    private LANNEZO.Core.IVFPanelBuilder CreateBackgroundPanelBuilder() {
        AdjustSettings.AdjustSend(SessionManager.Story.ConversionToken);
        return new LANNEZO.Core.VFPanelBuilder(new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject gameObject) => {
            Panel = gameObject;
            return;
        } )){NameAndDepth = PanelDepth.Background, Children = {CreateBackgroundBuilder(), CreateAnimationPrefabBuilder()}};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateBackgroundBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = Depth.Background, Texture = AchievementTexture.Background};
    }
    
    /// <summary>
    /// The prefab's callback does the main setup. Each object it creates is parented to Panel
    /// rather than to the prefab, and its reference is passed to the controller found in the
    /// prefab's children.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateAnimationPrefabBuilder() {
        return new LANNEZO.Core.VFPrefabBuilder(new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject gameObject) => {
            DoubtTwoAchievementAnimationController controller = gameObject.GetComponentInChildren<DoubtTwoAchievementAnimationController>();
            this.CreateFrameBuilder().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject frame) => {
                controller.PopupBase = frame;
                // The label chain starts only when the controller raises CutinCallback, and it is
                // created under the frame, so every row becomes a child of the frame object.
                controller.CutinCallback += new System.Action(() => {
                    // Building the first row builds every later row builder at once, because each
                    // builder is given the next one as an already constructed object. The choice
                    // of whether to show the incentive rows is also made at this moment.
                    this.CreateDoubtPartLabelBuilder().Create(frame, null);
                    return;
                } );
                return;
            } ));
            this.CreateEndDetailButton().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject button) => {
                controller.EndDetailButton = button;
                return;
            } ));
            this.CreateEndSelectButton().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject button) => {
                controller.EndSelectButton = button;
                return;
            } ));
            this.CreateDoubtNumberBuilder().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject number) => {
                controller.DoubtNumber = number;
                return;
            } ));
            this.CreateMissWholeBuilder().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject miss) => {
                controller.DoubtMiss = miss;
                return;
            } ));
            this.CreateMilumeParentBuilder(this.Dto.DoubtPartScore).Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject milume) => {
                controller.DoubtMilume = milume;
                return;
            } ));
            // The early-clear image is created only for a positive bonus; otherwise
            // EarlyBonusMilume stays unset. The text rows for this bonus appear in the chain
            // whatever its value.
            if ((this.Dto.EarlyClearBonus) > (0)) {
                this.CreateOtherMilumeParentBuilder(this.Dto.EarlyClearBonus).Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject milume) => {
                    controller.EarlyBonusMilume = milume;
                    return;
                } ));
            }
            // The incentive image needs both a positive bonus and SubmissionFlag false.
            if ((this.Dto.InsentiveBonus) > (0)) {
                if (!(SessionManager.UserStatus.SubmissionFlag)) {
                    this.CreateOtherMilumeParentBuilder(this.Dto.InsentiveBonus).Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject milume) => {
                        controller.AppliBonusMilume = milume;
                        return;
                    } ));
                }
            }
            this.CreateRankImageBuilder().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject rank) => {
                controller.Rank = rank;
                return;
            } ));
            // When Decoration is null, no pattern object is created and Pattern stays unassigned.
            if ((this.Dto.Decoration) != (null)) {
                this.CreateDecorationBuilder().Create(this.Panel, new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject decoration) => {
                    controller.Pattern = decoration;
                    return;
                } ));
            }
            // The opening animation starts only after every object has been handed to the
            // controller. The result animation waits for RankAnimationStart, which the last total
            // row raises.
            controller.PlayAchievementStart();
            this.RankAnimationStart += new System.Action(() => {
                controller.PlayAchievementResult();
                return;
            } );
            return;
        } )){NameAndDepth = DoubtTwoAchievementScene.Depth.AnimationCutin, Prefab = new DoubtTwoAchievementPrefab()};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateRankImageBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.RankHeart, Texture = this.Dto.RankImage, Position = DoubtTwoAchievementScene.OutOfDisplayPos};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateDecorationBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.Decoration, Texture = this.Dto.Decoration, Position = DoubtTwoAchievementScene.OutOfDisplayPos};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateFrameBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.Frame, Texture = AchievementTexture.Frame, Position = OutOfDisplayPos};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateDoubtNumberBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.DoubtNumber, Texture = this.Dto.DoubtNumberImage, Position = DoubtTwoAchievementScene.OutOfDisplayPos};
    }
    
    /// <summary>
    /// The outer object is parked off-screen for the controller. The miss texture is its child,
    /// shifted 10 units down, and the count label is a child of that texture, so moving the outer
    /// object carries both.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateMissWholeBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.MissBase, Position = DoubtTwoAchievementScene.OutOfDisplayPos, Children = {this.CreateMissBaseBuilder()}};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateMissBaseBuilder() {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.MissBase, Texture = AchievementTexture.Miss, LocalPosition = new LANNEZO.Core.VFPosition(0f, -10f, 0f), Children = {this.CreateMissCountBuilder()}};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateMissCountBuilder() {
        // ShrinkContent in a 30 by 40 box keeps a large mistake count inside the badge by reducing
        // the text instead of letting it spill out.
        return new LANNEZO.Core.VFLabelBuilder(null){NameAndDepth = Depth.MissCount, Message = StringUtil.GetBoldAndFormatNumberMessage(Dto.Mistake), FontSize = 30, Height = 40, Width = 30, FontColor = StringUtil.HexToColor("#04186f", null), LocalPosition = new LANNEZO.Core.VFPosition(123f, -3f, 0f), Alignment = NGUIText.Alignment.Center, Overflow = UILabel.Overflow.ShrinkContent};
    }
    
    /// <summary>
    /// Main score image: the parent is parked off-screen, the Milume texture is shifted 70 right,
    /// and the score label sits 220 to the left of that texture.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateMilumeParentBuilder(int score) {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = Depth.CutinMilumeBase, Position = OutOfDisplayPos, Children = {CreateMilumeBaseBuilder(score)}};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateMilumeBaseBuilder(int score) {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.CutinMilumeBase, Texture = AchievementTexture.Milume, LocalPosition = new LANNEZO.Core.VFPosition(70f, 0f, 0f), Children = {this.CreateMilumeLabelBuilder(score, new LANNEZO.Core.VFPosition(-220f, -1f, 0f))}};
    }
    
    /// <summary>
    /// Same layout as the main score image, but with the MilumeOther texture and other offsets.
    /// Both the early-clear and incentive images use it, so all three score images share one depth
    /// value.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateOtherMilumeParentBuilder(int score) {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.CutinMilumeBase, Position = DoubtTwoAchievementScene.OutOfDisplayPos, Children = {CreateOtherMilumeBaseBuilder(score)}};
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateOtherMilumeBaseBuilder(int score) {
        return new LANNEZO.Core.VFGameObjectBuilder(null){NameAndDepth = DoubtTwoAchievementScene.Depth.CutinMilumeBase, Texture = AchievementTexture.MilumeOther, LocalPosition = new LANNEZO.Core.VFPosition(110f, 0f, 0f), Children = {this.CreateMilumeLabelBuilder(score, new LANNEZO.Core.VFPosition(-188f, 5f, 0f))}};
    }
    
    /// <summary>
    /// A null position falls back to OutOfDisplayPos; both callers pass an explicit offset.
    /// ClampContent in a 200-wide box cuts off text that does not fit rather than resizing it.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateMilumeLabelBuilder(int score, LANNEZO.Core.VFPosition localPosition = null) {
        return new LANNEZO.Core.VFLabelBuilder(null){NameAndDepth = Depth.CutinMilumeScore, Message = StringUtil.GetBoldAndFormatNumberMessage(score), FontSize = 125, Height = 125, Width = 200, FontColor = UnityEngine.Color.white, LocalPosition = localPosition ?? OutOfDisplayPos, Alignment = NGUIText.Alignment.Right, Overflow = UILabel.Overflow.ClampContent, Font = ResourceFont.CenturyGothic};
    }
    
    /// <summary>
    /// First row of the chain. With both bonuses non-zero, the order is: part label, part score,
    /// early label, early score, incentive label, incentive score, pink line, milume label, milume
    /// total, first blue line (carrying the second blue line), motedo label, motedo total. With
    /// InsentiveBonus zero, the early score leads straight to the pink line.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateDoubtPartLabelBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = 48f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        // In the bonus rows, the wait from a label to its score is 0.35 s and the wait from a
        // score to the next label is 0.03 s.
        dto.NextWaitTime = 0.35f;
        dto.NextGameObjectBuilder = this.CreateDoubtPartScoreBuilder();
        dto.NameAndDepth = Depth.DoubtPartScoreLabel;
        dto.FontSize = 16;
        dto.Message = Message.DoubtPartMilumeScore;
        return this.CreateLeftCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateDoubtPartScoreBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = 48f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        dto.NextWaitTime = 0.03f;
        dto.NextGameObjectBuilder = this.CreateEarlyClearLabelBuilder();
        dto.NameAndDepth = Depth.DoubtPartScore;
        dto.FontSize = 16;
        // Formatted without bold, unlike the two totals further down.
        dto.Message = StringUtil.GetFormatNumberMessage(this.Dto.DoubtPartScore);
        return this.CreateRightCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateEarlyClearLabelBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        // The rows step down in PositionY: 48 for the part row, 16 for early clear, -14 for
        // incentive and -38 for the pink line.
        dto.PositionY = 16f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        dto.NextWaitTime = 0.35f;
        dto.NextGameObjectBuilder = this.CreateEarlyClearScoreBuilder();
        dto.NameAndDepth = Depth.EarlyClearBonusLabel;
        dto.FontSize = 16;
        dto.Message = Message.EarlyClearBonus;
        return this.CreateLeftCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateEarlyClearScoreBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = 16f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        dto.NextWaitTime = 0.03f;
        // Chosen when this builder is constructed, not when it runs. Zero skips the incentive
        // rows, and any other value, including a negative one, shows them.
        dto.NextGameObjectBuilder = ((this.Dto.InsentiveBonus) == (0) ? this.CreatePinkLineBuilder() : this.CreateInsentiveLabelBuilder());
        dto.NameAndDepth = Depth.EarlyLabelBonusScore;
        dto.FontSize = 16;
        dto.Message = StringUtil.GetFormatNumberMessage(this.Dto.EarlyClearBonus);
        return this.CreateRightCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateInsentiveLabelBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -14f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        dto.NextWaitTime = 0.35f;
        dto.NextGameObjectBuilder = this.CreateInsentiveScoreBuilder();
        dto.NameAndDepth = Depth.AppliInsentiveBonusLabel;
        dto.FontSize = 16;
        dto.Message = Message.AppliInsentiveBonus;
        return this.CreateLeftCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateInsentiveScoreBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -14f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        // No wait: the pink line begins as soon as the incentive score settles.
        dto.NextWaitTime = 0f;
        dto.NextGameObjectBuilder = this.CreatePinkLineBuilder();
        dto.NameAndDepth = Depth.AppliInsentiveBonusScore;
        dto.FontSize = 16;
        dto.Message = StringUtil.GetFormatNumberMessage(this.Dto.InsentiveBonus);
        return this.CreateRightCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreatePinkLineBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -38f;
        dto.ObjectColor = StringUtil.HexToColor("#e856a7", null);
        dto.NextWaitTime = 0.03f;
        dto.NextGameObjectBuilder = this.CreateDoubtMilumeLabelBuilder();
        dto.NameAndDepth = Depth.PinkLine;
        return this.CreateCommonLineBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateDoubtMilumeLabelBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -70f;
        dto.ObjectColor = StringUtil.HexToColor("#e3007e", null);
        dto.NextWaitTime = 0.2f;
        dto.NextGameObjectBuilder = this.CreateMilumeSumScoreBuilder();
        dto.NameAndDepth = Depth.FirstDoubtMilumeLabel;
        dto.FontSize = 16;
        // The localized pattern is filled with DoubtNumberText through string.Format, so the
        // number appears only where the pattern has a {0} placeholder.
        dto.Message = new LANNEZO.Core.VFMessage(string.Format(Message.AchievementDoubtMilume.Message, this.Dto.DoubtNumberText));
        return this.CreateLeftCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateMilumeSumScoreBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -72f;
        dto.ObjectColor = StringUtil.HexToColor("#e3007e", null);
        dto.NextWaitTime = 0.2f;
        dto.NextGameObjectBuilder = this.CreateFirstBlueLineBuilder();
        dto.NameAndDepth = Depth.FirstDoubtMilumeScore;
        dto.FontSize = 24;
        // The totals are bold and use size 24, against 16 for the bonus rows.
        dto.Message = StringUtil.GetBoldAndFormatNumberMessage(this.Dto.TotalMilume);
        return this.CreateRightCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateFirstBlueLineBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -100f;
        dto.ObjectColor = StringUtil.HexToColor("#2d5576", null);
        // Zero wait hands off to the motedo label as soon as the fill completes.
        dto.NextWaitTime = 0f;
        dto.NextGameObjectBuilder = this.CreateDoubtMotedoLabelBuilder();
        dto.NameAndDepth = Depth.FirstBlueLine;
        LANNEZO.Core.VFGameObjectBuilder buildDto = this.CreateCommonLineBuilder(dto);
        // Added as a child, so the second line is created together with the first and fills at the
        // same time instead of waiting its turn in the chain.
        buildDto.Children.Add(this.CreateSecondBlueLineBuilder());
        return buildDto;
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateDoubtMotedoLabelBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -128f;
        dto.ObjectColor = StringUtil.HexToColor("#2d5576", null);
        dto.NextWaitTime = 0.2f;
        dto.NextGameObjectBuilder = this.CreateMotedoSumScoreBuilder();
        dto.NameAndDepth = Depth.FirstDoubtMotedoLabel;
        dto.FontSize = 16;
        dto.Message = new LANNEZO.Core.VFMessage(string.Format(Message.AchievementDoubtMotedo.Message, this.Dto.DoubtNumberText));
        return this.CreateLeftCommonLabelBuilder(dto);
    }
    
    private LANNEZO.Core.IVFGameObjectBuilder CreateMotedoSumScoreBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -130f;
        dto.ObjectColor = StringUtil.HexToColor("#2d5576", null);
        dto.NextWaitTime = 0f;
        // Null ends the chain: when this score finishes shrinking, RankAnimationStart is raised
        // instead of another row being created.
        dto.NextGameObjectBuilder = null;
        dto.NameAndDepth = Depth.FirstDoubtMotedoScore;
        dto.FontSize = 24;
        // Read from the session's user status, not from Dto.
        dto.Message = StringUtil.GetBoldAndFormatNumberMessage(SessionManager.UserStatus.DoubtTwoMotedoScore);
        return this.CreateRightCommonLabelBuilder(dto);
    }
    
    /// <summary>
    /// Its NextGameObjectBuilder is null, and a line does nothing further when its fill ends.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateSecondBlueLineBuilder() {
        DoubtTwoAchievementScene.AchievementParamDto dto = new DoubtTwoAchievementScene.AchievementParamDto();
        dto.PositionY = -153f;
        dto.ObjectColor = StringUtil.HexToColor("#2d5576", null);
        dto.NextWaitTime = 0f;
        dto.NextGameObjectBuilder = null;
        dto.NameAndDepth = Depth.SecondBlueLine;
        return this.CreateCommonLineBuilder(dto);
    }
    
    /// <summary>
    /// Clicking opens the detail popup for the current Dto. The prefab callback hands the created
    /// button to the controller as EndDetailButton.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateEndDetailButton() {
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder(null);
        builder.NameAndDepth = Depth.EndDetailButton;
        builder.Sprite = AchievementAtlas.EndDetailButton;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += new System.Action(() => {
            EndDetailPopupBuildHelper.Create(Dto);
            return;
        } );
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }
    
    /// <summary>
    /// Clicking moves to the DoubtTwoEndSelect scene. It uses the same sound and press effect as
    /// the detail button.
    /// </summary>
    private LANNEZO.Core.IVFGameObjectBuilder CreateEndSelectButton() {
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder(null);
        builder.NameAndDepth = Depth.EndSelectButton;
        builder.Sprite = AchievementAtlas.EndSelectButton;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += new System.Action(() => {
            Scene.DoubtTwoEndSelect.Move();
            return;
        } );
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }
    
    /// <summary>
    /// Left-aligned text at x -30 in a 240-wide clamped box, typed out at 30 characters per second.
    /// When typing finishes, it waits NextWaitTime, creates the next row under the same parent, and
    /// plays the appear sound. Each left label here is followed by a score, so the sound
    /// accompanies every score as it appears.
    /// </summary>
    private LANNEZO.Core.VFLabelBuilder CreateLeftCommonLabelBuilder(DoubtTwoAchievementScene.AchievementParamDto param) {
        LANNEZO.Core.VFLabelBuilder builder = new LANNEZO.Core.VFLabelBuilder(null);
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        builder.Width = 240;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.CharactersPerSecond = 30;
        builder.Position = new LANNEZO.Core.VFPosition(-30f, param.PositionY, 0f);
        builder.OnFinished += new EventDelegate.Callback(() => {
            if (param.NextGameObjectBuilder != null) {
                LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(param.NextWaitTime, new System.Action(() => {
                    // builder.Parent is read when the wait ends, and gives the object this label
                    // was created under.
                    param.NextGameObjectBuilder.Create(builder.Parent, null);
                    ResourceSE.AchievementAppear.Play();
                    return;
                } )));
            }
            return;
        } );
        return builder;
    }
    
    private LANNEZO.Core.VFLabelBuilder CreateRightCommonLabelBuilder(DoubtTwoAchievementScene.AchievementParamDto param) {
        LANNEZO.Core.VFLabelBuilder builder = new LANNEZO.Core.VFLabelBuilder(null);
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        // Width 0 with ResizeFreely lets the label size itself to its text, while the height
        // follows the font size.
        builder.Height = param.FontSize;
        builder.Width = 0;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        // Reads Width when this setting runs, then halves it and divides by the magnification to
        // get the on-screen half-width at DefaultLabelScale. A width of 80 with magnification 2
        // gives x = 120 - 20 = 100, so numbers of different lengths end near the same right edge.
        builder.AddSetting += new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject gameObject) => {
            builder.Position = new LANNEZO.Core.VFPosition(120f - builder.Width / 2f / LANNEZO.Core.VFSettingManager.Config.LabelMagnification, param.PositionY, 0f);
            return;
        } );
        // Scale pop: the label starts at four times its resting scale and falls linearly to rest
        // in 0.1 s. With magnification 2, rest is 0.5, the start is 2.0 and the gap is 1.5. At 60
        // fps each frame removes about 0.25, so it settles in about six or seven frames.
        UnityEngine.Vector3 destinationScale = new UnityEngine.Vector3(DoubtTwoAchievementScene.DefaultLabelScale, DoubtTwoAchievementScene.DefaultLabelScale);
        float scale = DoubtTwoAchievementScene.DefaultLabelScale * 4f;
        float gapScale = scale - destinationScale.x;
        // Makes the handoff fire once: later calls return the resting scale without scheduling
        // anything again.
        bool isFinish = false;
        builder.UpdateScale += new System.Func<UnityEngine.Vector3>(() => {
            if (isFinish) {
                return destinationScale;
            }
            scale -= gapScale * UnityEngine.Time.deltaTime / 0.1f;
            // An overshoot below the resting value is snapped back before the handoff.
            if (scale < destinationScale.x) {
                scale = DoubtTwoAchievementScene.DefaultLabelScale;
                if (param.NextGameObjectBuilder != null) {
                    LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(param.NextWaitTime, new System.Action(() => {
                        param.NextGameObjectBuilder.Create(builder.Parent, null);
                        return;
                    } )));
                } else {
                    // Only the final total reaches this branch.
                    this.RankAnimationStart.Invoke();
                }
                isFinish = true;
                return destinationScale;
            }
            return new UnityEngine.Vector3(scale, scale);
        } );
        return builder;
    }
    
    /// <summary>
    /// A horizontal line sprite 298 wide at x -3, filled from 0 to 1 over 0.2 s.
    /// gameObjectComponent is captured in the creation callback, so Update depends on that callback
    /// having run first.
    /// </summary>
    private LANNEZO.Core.VFGameObjectBuilder CreateCommonLineBuilder(DoubtTwoAchievementScene.AchievementParamDto param) {
        UIBasicSprite gameObjectComponent = null;
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder(new System.Action<UnityEngine.GameObject>((UnityEngine.GameObject gameObject) => {
            gameObjectComponent = gameObject.GetComponent<UIBasicSprite>();
            // Starting the fill at zero keeps the line hidden until Update begins filling it.
            gameObjectComponent.fillAmount = 0f;
            return;
        } ));
        builder.NameAndDepth = param.NameAndDepth;
        builder.Sprite = AchievementAtlas.HorizontalLine;
        builder.SpriteType = UIBasicSprite.Type.Filled;
        builder.Width = 298;
        builder.ChangeColor = param.ObjectColor;
        builder.Position = new LANNEZO.Core.VFPosition(-3f, param.PositionY, 0f);
        float progressRate = 0f;
        float timer = 0f;
        bool isFinish = false;
        builder.Update += new System.Action(() => {
            if (isFinish) {
                return;
            }
            timer += UnityEngine.Time.deltaTime;
            // After 0.1 s the line is half filled. At 0.2 s or later the rate is clamped to 1, the
            // next row is scheduled once, and later updates return early.
            progressRate = timer / 0.2f;
            if (progressRate >= 1f) {
                if (param.NextGameObjectBuilder != null) {
                    LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(param.NextWaitTime, new System.Action(() => {
                        param.NextGameObjectBuilder.Create(builder.Parent, null);
                        return;
                    } )));
                }
                isFinish = true;
                progressRate = 1f;
            }
            gameObjectComponent.fillAmount = progressRate * 1f;
            return;
        } );
        return builder;
    }
    
    /// <summary>
    /// Started on the scene controller, so the delayed creation depends on that component staying
    /// active, not on the row that scheduled it.
    /// </summary>
    private System.Collections.IEnumerator WaitNextAction(float second, System.Action nextAction) {
        yield return new UnityEngine.WaitForSeconds(second);
        nextAction.Invoke();
    }
    
    /// <summary>
    /// Per-row settings passed to the three common builders. NextGameObjectBuilder links the rows
    /// into the chain, and null marks the end.
    /// </summary>
    private class AchievementParamDto {
        
        public AchievementParamDto() {
        }
        
        public System.Enum NameAndDepth {
            get;
            set;
        }
        
        public float PositionY {
            get;
            set;
        }
        
        public UnityEngine.Color ObjectColor {
            get;
            set;
        }
        
        public LANNEZO.Core.IVFGameObjectBuilder NextGameObjectBuilder {
            get;
            set;
        }
        
        public float NextWaitTime {
            get;
            set;
        }
        
        /// <summary>
        /// Not read by the line builder; for right-aligned labels it also sets the label height.
        /// </summary>
        public int FontSize {
            get;
            set;
        }
        
        public LANNEZO.Core.IVFMessage Message {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Its values are passed as NameAndDepth to the builders. CutinMilumeBase and MissBase are each
    /// shared by several builders.
    /// </summary>
    private enum Depth {
        Background,
        Frame,
        PinkLine,
        FirstBlueLine,
        SecondBlueLine,
        QuestionHeart,
        Decoration,
        RankHeart,
        EndDetailButton,
        EndSelectButton,
        DoubtPartScoreLabel,
        DoubtPartScore,
        EarlyClearBonusLabel,
        EarlyLabelBonusScore,
        AppliInsentiveBonusLabel,
        AppliInsentiveBonusScore,
        FirstDoubtMilumeLabel,
        FirstDoubtMilumeScore,
        FirstDoubtMotedoLabel,
        FirstDoubtMotedoScore,
        AnimationCutin,
        DoubtNumber,
        MissBase,
        MissCount,
        CutinMilumeBase,
        CutinMilumeScore,
    }
}
