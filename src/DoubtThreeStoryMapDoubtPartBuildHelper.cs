/*
 * Builds and animates a scrollable story map in which each entry of the session's doubt list is a
 * chess piece on a perspective board. One shared float, CurrentPosition, drives it: its integer
 * part is the entry at rest and its fraction is the progress toward the next entry. Dragging, the
 * arrows and the end popup only write TargetPosition or CurrentPosition, and the pieces, board,
 * goal and blur read those statics in their Update callbacks to recompute position, scale and
 * alpha each frame. Whenever the position settles on a whole number, the root spawns a control
 * panel for that entry, and any move destroys it again, while the clear-animation flow coordinates
 * through IsAnimationPlay and IsMaskDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtThreeStoryMapDoubtPartBuildHelper
{

    // チェスボード

    private const float SquareMagnification = 1.15f;

    /// <summary>
    /// 1.15 squared, about 1.3225: the board's scale at the end of each half step in
    /// CreateChessBoardBuilder.
    /// </summary>
    private static readonly float ForwardMagnification = Mathf.Pow(SquareMagnification, 2);

    /// <summary>
    /// Scroll position in entry units, kept between 0 and DoubtDtoList.Count - 1 by ClampPosition;
    /// 2.25 means a quarter of the way from entry 2 to entry 3.
    /// </summary>
    private static float CurrentPosition;

    /// <summary>
    /// Whole-number destination set by drag release, the arrows or the end popup; while it is
    /// non-null the drag field's Update eases CurrentPosition toward it and clears it on arrival.
    /// </summary>
    private static int? TargetPosition;

    /// <summary>
    /// True while a clear animation plays; it hides the arrows, fades the top blur, destroys the
    /// goal and holds back the select button's fade-in.
    /// </summary>
    private static bool IsAnimationPlay;

    /// <summary>
    /// Set when the select button finishes fading in; the mask panel's IsDestroy reads it.
    /// </summary>
    private static bool IsMaskDestroy;

    /// <summary>
    /// Vertical position and scale for each even board rank. A rank is twice an entry's distance
    /// ahead of CurrentPosition plus 2, so rank 2 is the resting entry at scale 1 and rank 0 sits
    /// below it at 1.3225. Ranks 8 and 10 share Y -29, which the piece fade turns fully
    /// transparent.
    /// </summary>
    private static readonly Dictionary<int, ChessPiecePosition> ChessBoardY = new Dictionary<int, ChessPiecePosition> {
        { 0, new ChessPiecePosition(-109.0f, CalcPieceMagnification(0)) },
        { 2, new ChessPiecePosition(-79.0f, CalcPieceMagnification(2)) },
        { 4, new ChessPiecePosition(-57.5f, CalcPieceMagnification(4)) },
        { 6, new ChessPiecePosition(-39.5f, CalcPieceMagnification(6)) },
        { 8, new ChessPiecePosition(-29.0f, CalcPieceMagnification(8)) },
        { 10, new ChessPiecePosition(-29.0f, CalcPieceMagnification(10)) }
    };

    /// <summary>
    /// Pairs a column of -1 (left), 0 (centre) or 1 (right) with a rank; the side columns narrow
    /// from ±168 at rank 0 to ±48.5 at rank 10, while Y and scale come from ChessBoardY.
    /// GetChessPiecePosition only looks up these 18 keys.
    /// </summary>
    private static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition = new Dictionary<Vector2, ChessPiecePosition> {
        { new Vector2(-1, 0), new ChessPiecePosition(ChessBoardY[0], -168) },
        { new Vector2(-1, 2), new ChessPiecePosition(ChessBoardY[2], -125.5f) },
        { new Vector2(-1, 4), new ChessPiecePosition(ChessBoardY[4], -96) },
        { new Vector2(-1, 6), new ChessPiecePosition(ChessBoardY[6], -72) },
        { new Vector2(-1, 8), new ChessPiecePosition(ChessBoardY[8], -51.5f) },
        { new Vector2(-1, 10), new ChessPiecePosition(ChessBoardY[10], -48.5f) },
        { new Vector2(0, 0), new ChessPiecePosition(ChessBoardY[0], 0) },
        { new Vector2(0, 2), new ChessPiecePosition(ChessBoardY[2], 0) },
        { new Vector2(0, 4), new ChessPiecePosition(ChessBoardY[4], 0) },
        { new Vector2(0, 6), new ChessPiecePosition(ChessBoardY[6], 0) },
        { new Vector2(0, 8), new ChessPiecePosition(ChessBoardY[8], 0) },
        { new Vector2(0, 10), new ChessPiecePosition(ChessBoardY[10], 0) },
        { new Vector2(1, 0), new ChessPiecePosition(ChessBoardY[0], 168) },
        { new Vector2(1, 2), new ChessPiecePosition(ChessBoardY[2], 125.5f) },
        { new Vector2(1, 4), new ChessPiecePosition(ChessBoardY[4], 96) },
        { new Vector2(1, 6), new ChessPiecePosition(ChessBoardY[6], 72) },
        { new Vector2(1, 8), new ChessPiecePosition(ChessBoardY[8], 51.5f) },
        { new Vector2(1, 10), new ChessPiecePosition(ChessBoardY[10], 48.5f) }
    };

    /// <summary>
    /// Immutable X, Y and scale triple; the shorter constructors build rank entries with X 0 and
    /// copy a rank entry with a column X.
    /// </summary>
    private class ChessPiecePosition
    {

        public ChessPiecePosition(float x, float y, float magnification)
        {
            X = x;
            Y = y;
            Magnification = magnification;
        }

        public ChessPiecePosition(float y, float magnification) :
            this(0.0f, y, magnification)
        {

        }

        public ChessPiecePosition(ChessPiecePosition position, float x) :
            this(x, position.Y, position.Magnification)
        {

        }

        public float X { get; }

        public float Y { get; }

        public float Magnification { get; }

    }

    /// <summary>
    /// Entry reached or passed: the floor of CurrentPosition, e.g. 2 for 2.25.
    /// </summary>
    private static int CurrentIndex => Mathf.FloorToInt(CurrentPosition);

    /// <summary>
    /// Entry being approached: the ceiling of CurrentPosition, equal to CurrentIndex only on whole
    /// numbers.
    /// </summary>
    private static int ForwardIndex => Mathf.CeilToInt(CurrentPosition);

    /// <summary>
    /// Fraction between CurrentIndex and ForwardIndex: 0.25 for 2.25 and 0 at rest.
    /// </summary>
    private static float ProgressRate => CurrentPosition % 1.0f;

    /// <summary>
    /// Entry list held in the session; every index used here refers to it.
    /// </summary>
    private static IList<StoryMapDoubtDto> DoubtDtoList => SessionManager.DoubtThreeStoryMap.DoubtDtoList;

    private static StoryMapDoubtDto CurrentDto => DoubtDtoList[CurrentIndex];

    /// <summary>
    /// True only between whole positions; builders use it to destroy per-entry UI as soon as the
    /// map scrolls and to rebuild once it settles.
    /// </summary>
    private static bool IsMove => CurrentIndex != ForwardIndex;

   

    /// <summary>
    /// Places CurrentPosition on the latest episode before any child is built, because pieces, the
    /// goal, the control panel and the end popup all read it. Then resets the two animation flags,
    /// assembles the background, board and piece panels, and starts the tutorial for the current
    /// registration step.
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {

        InitCurrentPosition();

        IsAnimationPlay = false;

        IsMaskDestroy = false;

        // Past registration step 150 a pending end popup may be shown.
        if ((int)SessionManager.UserStatus.RegStep > 150)
        {
            InitEndPopup();
        }

        GameObject parent = null;

        var hasControl = false;

        // The callback captures the created root so control panels can be parented to it later.
        var builder = new VFGameObjectBuilder(gameObject => parent = gameObject);
        builder.Name = "DoubtParent";
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateChessBoardPanelBuilder());
        builder.Children.Add(CreateChessPiecePanelBuilder());

        // チュートリアル作成
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15Popup1Arrow1);
        }
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA02)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TA02Guide);
        }

        // Builds a control panel whenever the map is at rest; the panel destroys itself on the
        // next move and its AfterDestroy clears hasControl, so at most one panel exists at a time
        // and a new one appears at the next resting entry.
        builder.Update += () =>
        {
            if (hasControl)
            {
                return;
            }
            if (IsMove)
            {
                return;
            }
            var panelBuilder = CreateControlPanelBuilder();
            panelBuilder.IsDestroy += () => IsMove;
            panelBuilder.AfterDestroy += () => hasControl = false;
            panelBuilder.Create(parent);
            hasControl = true;
        };

        return builder;

    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = BackgroundDepth.Background,
            LocalPosition = new VFPosition(0, 104, 0),
            Texture = StoryMapDoubtPartTexture.Background
        };
    }

    private enum BackgroundDepth
    {
        Background
    }

    /// <summary>
    /// Soft-clips the board to a strip 270 high across the full display width; zero softness gives
    /// a hard edge.
    /// </summary>
    private static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessBoard;
        builder.LocalPosition = new VFPosition(0.0f, -207.0f, 0.0f);
        builder.Children.Add(CreateChessBoardBuilder());
        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            panel.baseClipRegion = new Vector4(0.0f, 0, ScreenUtil.DisplayWidth, 270);
        };
        return builder;
    }
    private static IVFGameObjectBuilder CreateChessBoardBuilder()
    {

        var scale = 1.0f;

        var position = new VFPosition(0, 0, 0);

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessBoardDepth.ChessBoard;
        builder.Texture = StoryMapDoubtPartTexture.ChessBoard;
        builder.LocalScale = new Vector3(scale, scale, scale);
        builder.Update += () =>
        {
            //半分は、拡大のみの挙動
            var progressRate = ProgressRate * 2 % 1.0f;
            // Scale runs from 1 to 1.3225 and Y from 0 to -70 within each half step: at
            // ProgressRate 0.25 or 0.75 the local rate is 0.5, giving scale 1.16125 and Y -35, and
            // at 0.5 both return to 1 and 0.
            scale = CalcProgress(1.0f, ForwardMagnification, progressRate);
            position.Y = -70 * progressRate;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => new Vector3(scale, scale, 1.0f);
        return builder;

    }

    private enum ChessBoardDepth
    {
        ChessBoard
    }

    /// <summary>
    /// Children are added in list order: the top blur first, then one child per entry, then the
    /// read background, the drag field and the goal.
    /// </summary>
    private static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessPiece;
        builder.Children.Add(CreateTopBlurBuilder());
        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            var dto = DoubtDtoList[i];
            // An entry flagged for clear animation gets an invisible controller instead of a
            // piece.
            if (dto.IsClearAnimation)
            {
                builder.Children.Add(CreateClearAnimationControlBuilder(i));
                continue;
            };
            // The last entry gets no piece unless it is flagged for clear animation.
            if (i == DoubtDtoList.Count - 1)
            {
                continue;
            }
            builder.Children.Add(CreateChessPieceBuilder(i, dto));
        }
        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());
        builder.Children.Add(CreateGoalBuilder());
        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            // Clips the pieces to an area 640 high whose centre is 26 below the panel origin.
            panel.baseClipRegion = new Vector4(0.0f, -26.0f, ScreenUtil.DisplayWidth, 640.0f);
        };
        return builder;
    }

    /// <summary>
    /// Goal scale tracks CurrentIndex relative to entry 11, interpolated toward ForwardIndex. At
    /// CurrentIndex 9 the scale is 1.15^-4, about 0.572, and Y becomes 207 + (572 * 0.572 - 572) /
    /// 2, about 84.5, so the goal drops by half of 572 times its shrink.
    /// </summary>
    private static IVFGameObjectBuilder CreateGoalBuilder()
    {
        var magnification = CalcGoalMagnification();
        var position = new VFPosition(0.0f, 207.0f + ((572.0f * magnification - 572.0f) / 2.0f), 0.0f);

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.Goal;
        builder.LocalPosition = position;
        builder.LocalScale = new Vector3(magnification, magnification, 1.0f);
        builder.Texture = DoubtThreeStoryMapDoubtPartTexture.Goal;
        builder.Update += () => magnification = CalcGoalMagnification();
        builder.UpdatePosition += () =>
        {
            position.Y = 207.0f + ((572.0f * magnification - 572.0f) / 2.0f);
            return position;
        };
        builder.UpdateScale += () => new Vector3(magnification, magnification, 1.0f);
        // Removed as soon as a clear animation starts; the clear-animation controller builds a
        // fresh goal after its animation is destroyed.
        builder.IsDestroy += () => IsAnimationPlay;
        return builder;
    }

    /// <summary>
    /// Overlay behind the pieces that fades from 1 to 0 over 0.2 seconds once a clear animation
    /// starts, e.g. alpha 0.5 after 0.1 seconds. Any later move restores full opacity and rearms
    /// the fade.
    /// </summary>
    private static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        var timer = 0.0f;
        var progressRate = 0.0f;
        UITexture uiTexture = null;
        float alpha = 1;
        var isAnimation = false;
        var builder = new VFGameObjectBuilder(gameObject => {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ChessPieceDepth.TopBlur;
        builder.LocalPosition = new VFPosition(0f, -75, 0f);
        builder.Texture = DoubtThreeStoryMapDoubtPartTexture.TopBlur;
        builder.Update += () =>
        {
            if (!isAnimation && IsAnimationPlay)
            {
                isAnimation = true;
            }
            if (isAnimation)
            {
                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(1.0f - timer / 0.2f);
                alpha = progressRate;
                if (IsMove)
                {
                    isAnimation = false;
                    timer = 0.0f;
                    progressRate = 0.0f;
                    alpha = 1;
                }
            }
            uiTexture.alpha = alpha;
        };
        return builder;
    }

    /// <summary>
    /// Piece for entry doubtIndex. Its layout is recomputed from CurrentPosition each frame, and
    /// when the map rests on this entry it overlays the selected texture. The base sprite is then
    /// hidden through fillAmount, which leaves alpha to the fade logic.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapDoubtDto doubtDto)
    {

        GameObject piece = null;
        UITexture uiTexture = null;
        float alpha = 0;

        var chessPiecePosition = GetChessPiecePosition(doubtIndex);
        var position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y, 0.0f);
        var scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1.0f);
        var isSelected = false;
        var isVisible = true;

        var builder = new VFGameObjectBuilder(gameObject => {
            piece = gameObject;
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
            uiTexture.type = UIBasicSprite.Type.Filled;
            uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
        });
        builder.Name = "DoubtPiece" + (doubtIndex + 1);
        // Lower entries draw in front of higher ones: entry 0 gets depth 18 and entry 8 gets depth
        // 10.
        builder.Depth = (int)ChessPieceDepth.Doubt1Piece - doubtIndex;
        builder.Texture = doubtDto.ChessPieceOff;
        builder.LocalPosition = position;
        builder.LocalScale = scale;
        builder.Update += () => {
            chessPiecePosition = GetChessPiecePosition(doubtIndex);
            position.X = chessPiecePosition.X;
            position.Y = chessPiecePosition.Y;
            scale.x = chessPiecePosition.Magnification;
            scale.y = scale.x;

            //Index4と5が縮小効果がいらないように上下にブレがあるので、上下の範囲にフェードイン、フェードアウトを定義
            if (position.Y < -109)
            {
                alpha = 0;
            }
            else if (position.Y < -104)
            {
                // Fades in over the 5 units above the lowest rank: Y -106.5 gives alpha 0.5, and a
                // piece exactly at -109 takes this branch with alpha 0.
                alpha = (position.Y - -109) / 5;
            } 
            else if (position.Y > -29) {
                alpha = 0;
            }
            else if (position.Y > -34) {
                // Fades out over the 5 units below -29: Y -31.5 gives alpha 0.5. Because ranks 8
                // and 10 both sit at -29, pieces that far ahead end here with alpha 0.
                alpha = (-29 - position.Y) / 5;
            }
            else {
                alpha = 1;
            }
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;

        builder.Update += () => {
            uiTexture.alpha = alpha;
        };
        // Adds the selected overlay once the map rests on this entry, and isSelected keeps it from
        // being created twice. When a move destroys the overlay, its AfterDestroy clears
        // isSelected and makes the base sprite visible again.
        builder.Update += () =>
        {
            if (isSelected)
            {
                return;
            }
            if (IsMove)
            {
                return;
            }
            if (doubtIndex != CurrentIndex)
            {
                return;
            }
            var selectedBuilder = CreateSelectedChessPieceBuilder(
                doubtDto.ChessPieceOn,
                () => isVisible = false
            );
            selectedBuilder.IsDestroy += () => IsMove;
            selectedBuilder.AfterDestroy += () => {
                isSelected = false;
                isVisible = true;
            };
            selectedBuilder.Create(piece);
            isSelected = true;

        };
        // fillAmount 0 hides the off texture once the overlay has fully faded in.
        builder.Update += () => uiTexture.fillAmount = isVisible ? 1 : 0;
        return builder;

    }
	
    /// <summary>
    /// Fades the given texture in over 0.07 seconds, e.g. alpha 0.5 after 0.035 seconds; the
    /// callback runs on every frame after alpha reaches 1, not only once.
    /// </summary>
    private static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        var timer = 0.0f;
        var progressRate = 0.0f;
        UITexture uiTexture = null;
        var builder = new VFGameObjectBuilder(gameObject => {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = 0;
        });
        builder.NameAndDepth = ChessPieceDepth.SelectedDoubtPiece;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(0f, 0, 0f);
        builder.Update += () => {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.07f);
            uiTexture.alpha = progressRate;
            if (progressRate == 1.0f) {
                callback();
            }
        };
        return builder;
    }

    /// <summary>
    /// Invisible controller for an entry flagged for clear animation. While the map moves it clears
    /// IsAnimationPlay; at rest on this entry it spawns the clear animation and sets
    /// IsAnimationPlay. isSelected limits this to once until a move destroys the animation, after
    /// which a new goal is built under this controller's parent.
    /// </summary>
    private static IVFGameObjectBuilder CreateClearAnimationControlBuilder(int doubtIndex)
    {
        var isSelected = false;
        GameObject obj = null;

        var builder = new VFGameObjectBuilder(gameObject => { obj = gameObject; });
        builder.NameAndDepth = ChessPieceDepth.ClearAnimationController;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.Update += () =>
        {
            if (isSelected)
            {
                return;
            }
            
            if (IsMove)
            {
                IsAnimationPlay = false;
                return;
            }
            if (doubtIndex != CurrentIndex)
            {
                return;
            }
            var animationBuilder = CreateClearAnimationBuilder();
            animationBuilder.IsDestroy += () => IsMove;
            animationBuilder.AfterDestroy += () =>
            {
                isSelected = false;
                CreateGoalBuilder().Create(builder.Parent);
            };
            animationBuilder.Create(obj);
            isSelected = true;
            IsAnimationPlay = true;
        };
        return builder;
    }

    /// <summary>
    /// Instantiates the clear-effect prefab, gives its controller the gate textures and the door
    /// textures (each pair shares one texture), and starts normal playback.
    /// </summary>
    private static VFPrefabBuilder CreateClearAnimationBuilder() 
    {

        VFDebug.LogMethodStart();

        var builder = new VFPrefabBuilder(gameObject => {
            var controller = gameObject.GetComponent<DoubtThreeMapClearAnimationController>();
            controller.SetGateTexture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectGate.GetTexture());

            controller.SetGate2Texture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectGate.GetTexture());

            controller.SetDoorATexture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectDoor2.GetTexture());
            controller.SetDoorA2Texture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectDoor2.GetTexture());
            controller.SetDoorBTexture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectDoor3.GetTexture());
            controller.SetDoorB2Texture(DoubtThreeStoryMapDoubtPartTexture.D3StorymapEffectDoor3.GetTexture());
            controller.PlayNormal();
        });
        builder.LocalPosition = new VFPosition(0, 12, 0);
        builder.Prefab = new DoubtThreeMapClearPrefab();
        builder.NameAndDepth = ChessPieceDepth.ClearAnimation;
        builder.AddSetting += gameObject =>
        {
            var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            // At the end of the child animation, IsAnimationPlay is cleared and the session
            // records that the clear animation has played.
            animationController.OnAnimationEnd += () =>
            {
                IsAnimationPlay = false;
                SessionManager.DoubtThreeStoryMap.IsClearAnimationPlayed = true;
            };
        };
        return builder;
        
    }

    /// <summary>
    /// Draw order in the piece panel, higher in front: the clear animation sits above the pieces,
    /// the pieces in front of the goal and blur, and the read background and drag field above
    /// everything.
    /// </summary>
    private enum ChessPieceDepth
    {
        ClearAnimationController = 0,
        CuspAnimationController = 1,
        Goal = 2,
        TopBlur = 3,
        Dummy6Piece = 4,
        Dummy5Piece = 5,
        Dummy4Piece = 6,
        Dummy3Piece = 7,
        Dummy2Piece = 8,
        Dummy1Piece = 9,
        Doubt9Piece = 10,
        Doubt8Piece = 11,
        Doubt7Piece = 12,
        Doubt6Piece = 13,
        Doubt5Piece = 14,
        Doubt4Piece = 15,
        Doubt3Piece = 16,
        Doubt2Piece = 17,
        Doubt1Piece = 18,
        SelectedDoubtPiece = 19,
        ClearAnimation = 20,
        CuspAnimation = 21,
        ReadButtonBackground = 100,
        DragField = 101
    }

    /// <summary>
    /// Input area 628 high and the full display width that turns vertical drags into scrolling.
    /// OnDrag receives a list of drag positions, or null when the drag ends; Update eases
    /// CurrentPosition to TargetPosition.
    /// </summary>
    private static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        var startPosition = (float?)null;
        IList<VFPosition> dragPositionList = null;
        IList<float> inertiaList = new List<float>();
        float timer = 0;
        float progressRate = 0;


        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.DragField;
        builder.LocalPosition = new VFPosition(0f, -20f, 0f);
        builder.Height = 628;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.OnDrag += positionList => {
            // A release only acts after a drag with at least two points, which also means
            // inertiaList is non-empty when it is averaged.
            if (positionList == null) {
                if (dragPositionList != null) {
                    dragPositionList = null;

                    var sum = 0.0f;
                    foreach (var inertia in inertiaList) {
                        sum += inertia;
                    }
                    var average = sum / inertiaList.Count;
                    inertiaList.Clear();

                    // Average velocity in entries per second times 0.2 gives the fling distance:
                    // an average of 2.0 adds 0.4, so from 3.3 the clamped sum 3.7 rounds to target
                    // 4.
                    var offsetProgressRate = average * 0.2f;

                    var targetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + offsetProgressRate));
                    TargetPosition = targetPosition;
                }
            } else {
                // Two points are needed to measure the latest step.
                if (positionList.Count < 2) {
                    return;
                }

                dragPositionList = positionList;

                var y1 = dragPositionList[dragPositionList.Count - 1].Y;

                var y2 = dragPositionList[dragPositionList.Count - 2].Y;

                // Previous Y minus latest Y, scaled by 0.003: a step from Y 200 to Y 100 moves the
                // map forward 0.3 entries, and the reverse step moves it back.
                var offset = (y2 - y1) * 0.003f;

                CurrentPosition = ClampPosition(CurrentPosition + offset);

                // Keeps the last ten per-frame velocities for the release average.
                inertiaList.Add(offset / Time.deltaTime);
                if (inertiaList.Count > 10) {
                    inertiaList.RemoveAt(0);
                }
            }
        };
        builder.Update += () =>
        {

            var targetPosition = TargetPosition;
            if (targetPosition == null) {
                return;
            }
            // The start is captured on the first frame of each move, so interpolation runs from
            // wherever the drag or the last rest left CurrentPosition.
            if (startPosition == null) {
                startPosition = CurrentPosition;
                Debug.Log("startPosition : " + startPosition);
            }
            timer += Time.deltaTime;
            // Ease-out cubic over 0.5 seconds: at 0.25 seconds the rate is 1 - 0.5^3 = 0.875. Past
            // 0.5 seconds the cubed term turns negative and the clamp holds the rate at 1, which
            // ends the move and clears the target.
            progressRate = Mathf.Clamp01(1.0f - Mathf.Pow(1.0f - timer / 0.5f, 3));
            CurrentPosition = CalcProgress((float)startPosition, (int)targetPosition, progressRate);
            Debug.Log("CurrentPosition : " + CurrentPosition);
            if (progressRate == 1.0f) {
                timer = 0.0f;
                progressRate = 0.0f;
                startPosition = null;
                TargetPosition = null;
            }
        };
        return builder;
    }
    /// <summary>
    /// Chooses the controls for the entry at rest. Arrows appear except at the ends of the list. A
    /// clear-animation entry gets only the select button, and the last entry gets a mask plus the
    /// select button. Any other entry gets the read button, plus the invalid-end image for entry 0,
    /// end and rank buttons when cleared, or the explain-end button, with play status and rank help
    /// when playing on entries after 1.
    /// </summary>
    private static VFPanelBuilder CreateControlPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;
        if (CurrentIndex != DoubtDtoList.Count - 1)
        {
            builder.Children.Add(CreateUpArrowBuilder());
        }
        if (CurrentIndex != 0)
        {
            builder.Children.Add(CreateDownArrowBuilder());
        }

        if (CurrentDto.IsClearAnimation)
        {
            builder.Children.Add(CreateDoubtSelectButtonBuilder());
            return builder;
        };

        if (CurrentIndex == DoubtDtoList.Count - 1)
        {

            builder.Children.Add(CreateMaskPanelBuilder());
            //クリアアニメーション後は下に項目追加（物語を選択に戻る）
            builder.Children.Add(CreateDoubtSelectButtonBuilder());
        }

        else
        {
            builder.Children.Add(CreateReadDoubtButtonBuilder());
            if (CurrentIndex == 0)
            {
                builder.Children.Add(CreateExplainInvalidEndButtonBuilder());
                return builder;
            }
            
            if (CurrentDto.IsCleared)
            {
                builder.Children.Add(CreateReadEndButtonBuilder());
                builder.Children.Add(CreateRankButtonBuilder());
            }
            else
            {
                builder.Children.Add(CreateExplainEndButtonBuilder());
                if (CurrentDto.IsPlaying && CurrentIndex != (int)IndexPosition.FirstDoubt)
                {
                    builder.Children.Add(CreatePlayStatusBaseBuilder());
                    builder.Children.Add(CreateQuestionRankIconButton());
                }
            }
        }
        return builder;
    }
    /// <summary>
    /// Play-status plate 164 above the panel origin carrying the early-clear bonus label.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.PlayStatus,
            LocalPosition = new VFPosition(0.0f, 164.0f, 0.0f),
            Texture = DoubtThreeStoryMapDoubtPartTexture.PlayStatusBase,
            Children = { CreateEarlyClearBonusLabelBuilder() }
        };

    }

    private static IVFGameObjectBuilder CreateEarlyClearBonusLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.EarlyClearBonusLabel,
            Position = new VFPosition(64, 150, 0),
            Message = CurrentDto.EarlyClearBonus,
            Height = 32,
            Width = 320
        };
    }
    /// <summary>
    /// Label for the current entry's AppliInsentiveBonus text, placed 43 units below the
    /// early-clear label's position.
    /// </summary>
    private static IVFGameObjectBuilder CreateAppliInsentiveBonusLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.AppliInsentiveBonusLabel,
            Position = new VFPosition(64, 107, 0),
            Message = CurrentDto.AppliInsentiveBonus,
            Height = 32,
            Width = 320
        };
    }
    /// <summary>
    /// Rank button that grows from scale 0 at Y 0 to full size at Y 153 over 0.5 seconds with
    /// ease-out cubic, then drifts around that point. wiggleTimer starts at -0.5 and negative times
    /// are passed as 0, so it holds still for half a second before drifting. On its first settled
    /// frame it spawns four end buttons once, each flying out from the rank button's resting point.
    /// </summary>
    private static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        UITexture uiTexture = null;
        var timer = 0.0f;
        var progressRate = 0.0f;
        var wiggleTimer = -0.5f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(1, 0.0f, 0);
        var targetPosition = new VFPosition(1, 153, 0);
        var scale = Vector3.zero;
        float alpha = 0;
        var HasChildren = false;

        var builder = new VFButtonBuilder(gameObject => { 
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.RankButton;
        builder.LocalPosition = position;
        builder.Texture = CurrentDto.RankImage;
        // A missing rank image logs an error and falls back to a plain white texture.
        if (CurrentDto.RankImage == null) {
            Debug.LogError("ランクが設定されていません");
            builder.Texture = new VFTexture("whiteBG.png");
        }
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () => {
            //タップしたら、ランク画面に適用
            StoryMapAchievementBuildHelper.Create(CurrentDto);
        };
        builder.Update += () => {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1.0f - Mathf.Pow(1.0f - timer / 0.5f, 3));
            position.Y = CalcProgress(0, targetPosition.Y, progressRate);
            scale.x = progressRate;
            scale.y = scale.x;
            alpha = progressRate;
            if (progressRate < 1.0f)
            {
                return;
            }
            // Wiggle returns a new position object, which replaces the captured one that
            // UpdatePosition returns.
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer < 0 ? 0.0f : wiggleTimer);
            wiggleTimer += Time.deltaTime;
            if (HasChildren)
            {
                return;
            }

            var EndButton1Builder = CreateEndButtonBuilder(
                CurrentDto.IsTrueEndRelease ? StoryMapDoubtPartTexture.TrueEndButtonOn : StoryMapDoubtPartTexture.TrueEndButtonOff,
                targetPosition,
                new VFPosition(-175, 229, 0)
            );
            EndButton1Builder.Create(builder.Parent);

            var EndButton2Builder = CreateEndButtonBuilder(
                CurrentDto.IsSecretEndRelease ? StoryMapDoubtPartTexture.SecretEndButtonOn : StoryMapDoubtPartTexture.SecretEndButtonOff,
                targetPosition,
                new VFPosition(-175, 107, 0)
            );
            EndButton2Builder.Create(builder.Parent);

            var EndButton3Builder = CreateEndButtonBuilder(
                CurrentDto.IsLoveEndRelease ? StoryMapDoubtPartTexture.LoveEndButtonOn : StoryMapDoubtPartTexture.LoveEndButtonOff,
                targetPosition,
                new VFPosition(174, 229, 0)
            );
            EndButton3Builder.Create(builder.Parent);

            var EndButton4Builder = CreateEndButtonBuilder(
                CurrentDto.IsDameoEndRelease ? DoubtThreeStoryMapDoubtPartTexture.DamemberEndButtonOn : DoubtThreeStoryMapDoubtPartTexture.DamemberEndButtonOff,
                targetPosition,
                new VFPosition(174, 107, 0)
            );
            EndButton4Builder.Create(builder.Parent);
            HasChildren = true;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        builder.Update += () => {
            //挙動的に解放されていないのにランク画面にいけるとこがあるので見えなくする
            uiTexture.alpha = alpha < 0.8f ? 0 : alpha; 

        };
        return builder;
    }

    /// <summary>
    /// End button that slides from startPosition to targetPosition over 0.5 seconds with ease-out
    /// cubic, then wiggles around the target from time 0. It stays fully transparent until alpha
    /// reaches 0.8, which with this easing happens at about 0.21 seconds.
    /// </summary>
    private static IVFGameObjectBuilder CreateEndButtonBuilder(IVFTexture texture, VFPosition startPosition, VFPosition targetPosition)
    {

        UITexture uiTexture = null;
        var timer = 0.0f;
        var progressRate = 0.0f;
        var wiggleTimer = 0.0f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(startPosition.X, startPosition.Y, 0);
        float alpha = 0;
        var builder = new VFButtonBuilder(gameObject => { 
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.EndButton;
        builder.Texture = texture;
        builder.LocalPosition = position;
        // Opens the end view for the entry at rest.
        builder.OnClick += () => {

            DoubtThreeStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        };
        builder.SE = ResourceSE.SE_01;
        builder.Update += () => {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1.0f - Mathf.Pow(1.0f - timer / 0.5f, 3));
            position.X = CalcProgress(startPosition.X, targetPosition.X, progressRate);
            position.Y = CalcProgress(startPosition.Y, targetPosition.Y, progressRate);
            alpha = progressRate;
            if (progressRate < 1.0f)
            {
                return;
            }
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer);
            wiggleTimer += Time.deltaTime;
        };
        builder.UpdatePosition += () => position;
        builder.Update += () => {
            //挙動的に解放されていないのにランク画面にいけるとこがあるので見えなくする
            uiTexture.alpha = alpha < 0.8f ? 0 : alpha;
        };
        return builder;
    }
    private static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        return new VFGameObjectBuilder {
            NameAndDepth = ChessPieceDepth.ReadButtonBackground,
            LocalPosition = new VFPosition(0, -282, 0),
            Texture = StoryMapDoubtPartTexture.ReadBackground
        };
    }

    /// <summary>
    /// Button back to doubt selection. It waits while a clear animation plays, then fades in over
    /// 0.5 seconds. On the frame it reaches full alpha it lets the mask panel be destroyed and,
    /// depending on session flags, opens the follow-up tutorial directly or after the release
    /// popup, clearing those flags. Later frames return early at progressRate 1.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtSelectButtonBuilder()
    {
        var timer = 0.0f;
        var progressRate = 0.0f;
        UITexture uiTexture = null;
        float alpha = 0;
        var builder = new VFButtonBuilder(gameObject => {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(0f, -293f, 0f);
        builder.Texture = StoryMapDoubtPartTexture.DoubtSelectButton;
        builder.SE = ResourceSE.SE_01;
        builder.Disabled = Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () => {
            Scene.SelectDoubt.Move();
        };
        builder.Update += () => {
            if (IsAnimationPlay)
            {
                return;
            }
            if (progressRate == 1.0f)
            {
                return;
            }
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.5f);
            uiTexture.alpha = progressRate;
            if (progressRate == 1.0f)
            {
                IsMaskDestroy = true;

                if (SessionManager.StoryMap.IsFromDoubtTwoEntryPopup)
                {
                    GoToDoubtTwoTutorialBuildHelper.Create();
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                }
                else if (SessionManager.StoryMap.IsDisplayLovePartReleasePopup)
                {
                    LovePartYuikawaReleasePopupBuildHelper.Create(() => {
                        GoToDoubtTwoTutorialBuildHelper.Create();
                    });
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                    SessionManager.StoryMap.IsDisplayLovePartReleasePopup = false;
                }
            }
        };
        return builder;
    }
    /// <summary>
    /// Opens the end view for the entry at rest, with a New badge when it has an unread end.
    /// </summary>
    private static IVFGameObjectBuilder CreateReadEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104.0f, -293.0f, 0.0f);
        builder.Texture = StoryMapDoubtPartTexture.ReadEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            DoubtThreeStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        };
        if (CurrentDto.HasUnreadEnd)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }
        return builder;

    }

    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.NewIcon,
            Position = new VFPosition(-163, -266.0f, 0.0f),
            Texture = DoubtThreeStoryMapDoubtPartTexture.EndNewIcon,
            HasBoxCollider = false
        }; 
    }

    private static IVFGameObjectBuilder CreateExplainEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104.0f, -293.0f, 0.0f);
        builder.Texture = StoryMapDoubtPartTexture.ExplainEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            DoubtThreeStoryMapDoubtEndExplainBuildHelper.Create();
        };
        return builder;
    }
    /// <summary>
    /// Plain image with no click handler in the end-button slot, shown for entry 0.
    /// </summary>
    private static IVFGameObjectBuilder CreateExplainInvalidEndButtonBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            Name = "InvalidEndExplanationButton",
            LocalPosition = new VFPosition(-104.0f, -293.0f, 0.0f),
            Texture = DoubtThreeStoryMapDoubtPartTexture.InvalidEndExplanation
        };
    }
    /// <summary>
    /// Draw order inside the control panel, higher in front; the mask also uses ReadEndButton.
    /// </summary>
    private enum ControlDepth
    {
        ReadEndButton = 0,
        NewIcon = 1,
        ReadDoubtButton = 2,
        NextLoveStoryButton = 3,
        ChapterProgressLabel = 4,
        FreeIcon = 5,
        EndButton = 6,
        RankButton = 7,
        PlayStatus = 8,
        EarlyClearBonusLabel = 9, 
        AppliInsentiveBonusLabel = 10,
        UpArrow = 11,
        DownArrow = 12,
        RankQuestionIcon = 13
    }
    /// <summary>
    /// Read button placed 105 right of centre. Entry 0 shows a free badge and other entries a
    /// read/total chapter label. A tap starts the story directly when it is in progress, or
    /// uncleared and playable; otherwise a confirmation with the restart message comes first. Entry
    /// 0 is always enabled and the others only when playable.
    /// </summary>
    private static IVFGameObjectBuilder CreateReadDoubtButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadDoubtButton;
        builder.LocalPosition = new VFPosition(105.0f, -293.0f, 0.0f);
        builder.Texture = CurrentDto.ReadDoubtButton;
        if (CurrentIndex == (int)IndexPosition.Prologue)
        {
            builder.Children.Add(CreateReadFreeIconBuilder());
        }
        else
        {
            builder.Children.Add(CreateChapterProgressLabelBuilder());
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            // During the TD15 tutorial a tap also moves the tutorial to its waiting step.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
            {
                StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15WaitTriggerNext);
            }

            if (CurrentDto.IsPlaying)
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
            }
            else if (!CurrentDto.IsCleared && CurrentDto.IsPlayable)
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
            }
            else
            {
                StoryMapDoubtAttentionBuildHelper.Create(new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName)), () =>
                {
                    StoryManager.SelectStoryStart(CurrentDto.StoryId);
                });
            }
        };
        builder.IsEnabled += () =>
        {
            if (CurrentIndex == (int)IndexPosition.Prologue)
            {
                return true;
            }
            return CurrentDto.IsPlayable;
        };
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            // Lets the tutorial's second arrow fire the same click handler.
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, builder.OnClick);
        }
        return builder;
    }
    private static IVFGameObjectBuilder CreateChapterProgressLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.ChapterProgressLabel,
            LocalPosition = new VFPosition(0f + 27.5f, -11.5f, 0f),
            Message = new VFMessage(CurrentDto.ReadChapter + " / " + CurrentDto.TotalChapter)
        };
    }

    private static IVFGameObjectBuilder CreateReadFreeIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.FreeIcon,
            LocalPosition = new VFPosition(0 + 82, 28.0f, 0.0f),
            Texture = DoubtThreeStoryMapDoubtPartTexture.FreeIcon,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// Up arrow that requests the next entry. The control panel only exists at rest, so
    /// CurrentPosition + 1 is whole, and the clamp keeps it inside the list. The TD15 tutorial gets
    /// the same action. Alpha starts at 0 and each frame becomes 0 during a clear animation and 1
    /// otherwise.
    /// </summary>
    private static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0.0f;
        Action MoveNextDoubt = () => { TargetPosition = (int)ClampPosition(CurrentPosition + 1); };
        var builder = new VFButtonBuilder(gameObject => {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.UpArrow;
        builder.LocalPosition = new VFPosition(-210.0f, -100.0f, 0.0f);
        builder.Texture = StoryMapDoubtPartTexture.UpArrow;
        builder.OnClick += MoveNextDoubt;
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetExecuteAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, MoveNextDoubt);
        }
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
                return;
            }
            uiTexture.alpha = 1;
        };
        return builder;
    }

    /// <summary>
    /// Mirror of the up arrow that requests the previous entry and has no tutorial hook.
    /// </summary>
    private static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0.0f;
        var builder = new VFButtonBuilder(gameObject => {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ControlDepth.DownArrow;
        builder.LocalPosition = new VFPosition(-210.0f, -200.0f, 0.0f);
        builder.Texture = StoryMapDoubtPartTexture.DownArrow;
        builder.OnClick += () => {
            TargetPosition = (int)ClampPosition(CurrentPosition - 1);
        };
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
                return;
            }
            uiTexture.alpha = 1;
        };

        return builder;
    }
    /// <summary>
    /// Rank help icon: a tap stores the entry's episode id in the story session and runs
    /// AchievementDao, whose callback stores the id again before opening the end info screen.
    /// </summary>
    private static VFButtonBuilder CreateQuestionRankIconButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.RankQuestionIcon;
        builder.LocalPosition = new VFPosition(-102, 157f, 0.0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        builder.Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton;
        builder.OnClick += () =>
        {
            SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;
            new AchievementDao(dto =>
            {
                SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;
                DoubtPartEndInfoBuildHelper.CreateFromStoryMap();
            }).Execute();
            
        };
        return builder;
    }

    /// <summary>
    /// Rests the map on the entry whose episode id matches the map's pending id, or the story
    /// session's id when none is pending; the pending id is cleared so it applies once. With no
    /// match, CurrentPosition keeps its previous value.
    /// </summary>
    private static void InitCurrentPosition()
    {
        // 最新のエピソードIDを取得
        var episodeId = SessionManager.DoubtThreeStoryMap.EpisodeId ?? SessionManager.Story.EpisodeId;
        SessionManager.DoubtThreeStoryMap.EpisodeId = null;
        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            if (episodeId == DoubtDtoList[i].EpisodeId)
            {
                CurrentPosition = i;
                break;
            }
        }
    }

    /// <summary>
    /// Shows the end popup once when the session flags it; its callback scrolls one entry forward,
    /// clamped at the last entry.
    /// </summary>
    private static void InitEndPopup()
    {
        if (!SessionManager.DoubtThreeStoryMap.IsDisplayEndPopup)
        {
            return;
        }
        SessionManager.DoubtThreeStoryMap.IsDisplayEndPopup = false;
        DoubtThreeStoryMapDoubtEndBuildHelper.Create(CurrentIndex, () =>
        {
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        });
    }

    /// <summary>
    /// Keeps positions inside the list: 0 to Count - 1, e.g. 0 to 9 for ten entries.
    /// </summary>
    private static float ClampPosition(float position)
    {
        return Mathf.Clamp(position, 0.0f, DoubtDtoList.Count - 1.0f);
    }

    /// <summary>
    /// Maps an entry to screen placement. positionY is twice the entry's distance ahead of
    /// CurrentPosition; its floor and ceiling give two ranks as index * 2 + 2, clamped to 0–10, and
    /// the result interpolates between them by the fraction. For entry 3 at 2.25, positionY is 1.5,
    /// the ranks are 4 and 6 and the fraction is 0.5, giving X 84, Y -48.5 and a scale halfway
    /// between 1.15^-2 and 1.15^-4.
    /// </summary>
    private static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        var positionY = ((float)doubtIndex - CurrentPosition) * 2.0f;
        var firstIndex = Mathf.FloorToInt(positionY);
        var lastIndex = Mathf.CeilToInt(positionY);
        var progressRate = positionY - firstIndex;
        var firstPositionY = Mathf.Clamp((firstIndex * 2 + 2), 0, 10);
        var lastPositionY = Mathf.Clamp((lastIndex * 2 + 2), 0, 10);
        var positionX = 0;
        // Entries 9 and up sit in the centre column, odd entries on the right and even entries on
        // the left.
        if (doubtIndex >= 9)
        {
            positionX = 0;
        }
        else if (doubtIndex % 2 == 1)
        {
            positionX = 1;
        }
        else
        {
            positionX = -1;
        }
        var firstChessPiecePosition = ChessBoardPosition[new Vector2(positionX, firstPositionY)];
        var lastChessPiecePosition = ChessBoardPosition[new Vector2(positionX, lastPositionY)];
        var x = CalcProgress(firstChessPiecePosition.X, lastChessPiecePosition.X, progressRate);
        var y = CalcProgress(firstChessPiecePosition.Y, lastChessPiecePosition.Y, progressRate);
        var magnification = CalcProgress(firstChessPiecePosition.Magnification, lastChessPiecePosition.Magnification, progressRate);
        return new ChessPiecePosition(x, y, magnification);
    }

    /// <summary>
    /// Linear interpolation without clamping: progressRate 0 returns current and 1 returns forward.
    /// </summary>
    private static float CalcProgress(float current, float forward, float progressRate)
    {
        return current + (forward - current) * progressRate;
    }

    /// <summary>
    /// Entry 11 would be at scale 1, and each entry before it divides the scale by 1.3225.
    /// </summary>
    private static float CalcGoalMagnification()
    {
        var currentMagnification = Mathf.Pow(SquareMagnification, (CurrentIndex - 11) * 2);
        var forwardMagnification = Mathf.Pow(SquareMagnification, (ForwardIndex - 11) * 2);
        return CalcProgress(currentMagnification, forwardMagnification, ProgressRate);
    }

    /// <summary>
    /// Scale for a rank is 1.15^(2 - rank): rank 0 gives 1.3225, rank 2 gives 1 and rank 10 about
    /// 0.327.
    /// </summary>
    private static float CalcPieceMagnification(int rankIndex)
    {
        var index = 2 - rankIndex;
        return Mathf.Pow(SquareMagnification, index);
    }

    /// <summary>
    /// Random drift parameters per instance: each field draws its own factor from 0.8 to 1.0 and
    /// the amplitudes a random sign, so buttons created together drift differently.
    /// </summary>
    private class WiggleDto
    {

        public readonly float freqX = 0.3f * RandomMagnification;

        public readonly float ampX = 5.0f * RandomMagnification * RandomSign;

        public readonly float octavesX = 1.0f * RandomMagnification;

        public readonly float ampMultX = 0.5f * RandomMagnification * RandomSign;

        public readonly float timeMagX = 1.2f * RandomMagnification;

        public readonly float freqY = 0.3f * RandomMagnification;

        public readonly float ampY = 5.0f * RandomMagnification * RandomSign;

        public readonly float octavesY = 1.0f * RandomMagnification;

        public readonly float ampMultY = 0.5f * RandomMagnification * RandomSign;

        public readonly float timeMagY = 1.0f * RandomMagnification;

        private static float RandomMagnification => UnityEngine.Random.Range(0.8f, 1.0f);

        private static float RandomSign => UnityEngine.Random.value > 0.5f ? 1.0f : -1.0f;

    }

    /// <summary>
    /// Offsets basePosition on each axis separately, with each axis's time scaled by its own
    /// factor.
    /// </summary>
    private static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        var x = Wiggle(
            dto.freqX,
            dto.ampX,
            dto.octavesX,
            dto.ampMultX,
            time * dto.timeMagX
        );

        var y = Wiggle(
            dto.freqY,
            dto.ampY,
            dto.octavesY,
            dto.ampMultY,
            time * dto.timeMagY
        );

        return new VFPosition(basePosition.X + x, basePosition.Y + y, 0.0f);

    }
    /// <summary>
    /// Sum of two sines: amp at freq cycles per second plus ampMult at octaves cycles per second.
    /// With freq 0.3, amp 5, octaves 1 and ampMult 0.5 at time 0.8333, the first term is 5 *
    /// sin(π/2) = 5 and the second 0.5 * sin(5π/3), about -0.433.
    /// </summary>
    private static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        var baseValue = amp * Mathf.Sin((Mathf.PI * 2) * freq * time);
        var addValue = ampMult * Mathf.Sin((Mathf.PI * 2) * octaves * time);
        return baseValue + addValue;
    }

    /// <summary>
    /// Mask on the popup-mask layer, removed once the select button's fade-in sets IsMaskDestroy.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskPanelBuilder()
    {
        var parentBuilder = new VFPanelBuilder();
        parentBuilder.NameAndDepth = PanelDepth.PopupMask;
        parentBuilder.Children.Add(CreateMaskBuilder());
        parentBuilder.IsDestroy += () => IsMaskDestroy;

        return parentBuilder;
    }

    /// <summary>
    /// Object sized to the full display that forms the mask.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.DisplayHeight;

        return builder;
    }

    /// <summary>
    /// Named list positions: entry 0 and entry 1.
    /// </summary>
    private enum IndexPosition
    {
        Prologue,
        FirstDoubt
    }
}
