/*
 * Builds the sequel story map screen: a background, a clipped chess-board panel whose board scales
 * and slides as the map scrolls, a column of chess-piece images with one per sequel event, and a
 * control panel of buttons for the event in focus. Every builder reads one shared static value,
 * CurrentPosition, measured in event indices. Dragging writes it directly, while the arrows and
 * drag release set TargetPosition, which the drag field's update eases toward over half a second.
 * Each frame, every piece's slot, scale and fade are worked out from CurrentPosition by
 * interpolating between fixed board slots. While CurrentPosition is a whole number, the control
 * panel and the highlighted piece for that index exist; both are destroyed once scrolling resumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapSequelPartBuildHelper
{
    /// <summary>
    /// Scroll position in event indices, shared by every builder here. A whole value means the map
    /// is at rest on that event; 2.4 means it lies between events 2 and 3, with ProgressRate 0.4.
    /// </summary>
    private static float CurrentPosition;
    /// <summary>
    /// Index the map should ease to; null means no snap is running. The arrows, drag release and
    /// the end-popup callback set it, and the drag field's update clears it when the ease finishes.
    /// </summary>
    private static int? TargetPosition;
    /// <summary>
    /// While true, the up and down arrows are drawn fully transparent and the top blur starts its
    /// fade-out. Create resets it to false.
    /// </summary>
    private static bool IsAnimationPlay;
    /// <summary>
    /// Polled by the mask panel's IsDestroy, so setting it true removes the mask.
    /// </summary>
    private static bool IsMaskDestroy;
    /// <summary>
    /// Set on each read-story click to whether any event in the list is playing.
    /// </summary>
    private static bool PlayingSequelFlag;

    /// <summary>
    /// Scale step for one board row. Rank keys go up in steps of 2, so neighbouring keys differ by
    /// 1.15 squared.
    /// </summary>
    private const float SquareMagnification = 1.15f;
    /// <summary>
    /// Equals 1.15 squared; the board grows from 1 to this scale as it scrolls one row, the same
    /// ratio as between neighbouring rank keys.
    /// </summary>
    private static readonly float ForwardMagnification = 1.3225f;

    /// <summary>
    /// Vertical slot and scale for each rank key from 0 to 10 in steps of 2. Scale is 1.15^(2 -
    /// rank): rank 2 gives 1, rank 0 gives 1.3225 and rank 10 about 0.327. Ranks 8 and 10 share Y
    /// -29, so motion between them only changes scale. It must stay above ChessBoardPosition, whose
    /// initializer reads it; static initializers run in textual order.
    /// </summary>
    private static readonly Dictionary<int, ChessPiecePosition> ChessBoardY
        = new Dictionary<int, ChessPiecePosition>
    {
        { 0, new ChessPiecePosition(-109f, CalcPieceMagnification(0)) },
        { 2, new ChessPiecePosition(-79f, CalcPieceMagnification(2)) },
        { 4, new ChessPiecePosition(-57.5f, CalcPieceMagnification(4)) },
        { 6, new ChessPiecePosition(-39.5f, CalcPieceMagnification(6)) },
        { 8, new ChessPiecePosition(-29f, CalcPieceMagnification(8)) },
        { 10, new ChessPiecePosition(-29f, CalcPieceMagnification(10)) },
    };

    /// <summary>
    /// Slot table keyed by (column, rank). Columns -1 and 1 mirror each other in X, column 0 keeps
    /// X at 0, and every entry copies Y and scale from ChessBoardY. A key outside this table makes
    /// the lookup in GetChessPiecePosition throw KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition
        = new Dictionary<Vector2, ChessPiecePosition>
    {
        { new Vector2(-1f,  0f), new ChessPiecePosition(ChessBoardY[0], -168f) },
        { new Vector2(-1f,  2f), new ChessPiecePosition(ChessBoardY[2], -125.5f) },
        { new Vector2(-1f,  4f), new ChessPiecePosition(ChessBoardY[4], -96f) },
        { new Vector2(-1f,  6f), new ChessPiecePosition(ChessBoardY[6], -72f) },
        { new Vector2(-1f,  8f), new ChessPiecePosition(ChessBoardY[8], -51.5f) },
        { new Vector2(-1f, 10f), new ChessPiecePosition(ChessBoardY[10], -48.5f) },
        { new Vector2( 0f,  0f), new ChessPiecePosition(ChessBoardY[0], 0f) },
        { new Vector2( 0f,  2f), new ChessPiecePosition(ChessBoardY[2], 0f) },
        { new Vector2( 0f,  4f), new ChessPiecePosition(ChessBoardY[4], 0f) },
        { new Vector2( 0f,  6f), new ChessPiecePosition(ChessBoardY[6], 0f) },
        { new Vector2( 0f,  8f), new ChessPiecePosition(ChessBoardY[8], 0f) },
        { new Vector2( 0f, 10f), new ChessPiecePosition(ChessBoardY[10], 0f) },
        { new Vector2( 1f,  0f), new ChessPiecePosition(ChessBoardY[0], 168f) },
        { new Vector2( 1f,  2f), new ChessPiecePosition(ChessBoardY[2], 125.5f) },
        { new Vector2( 1f,  4f), new ChessPiecePosition(ChessBoardY[4], 96f) },
        { new Vector2( 1f,  6f), new ChessPiecePosition(ChessBoardY[6], 72f) },
        { new Vector2( 1f,  8f), new ChessPiecePosition(ChessBoardY[8], 51.5f) },
        { new Vector2( 1f, 10f), new ChessPiecePosition(ChessBoardY[10], 48.5f) },
    };
    
    /// <summary>
    /// Immutable slot holding a piece's X, Y and scale. The shorter constructors either build a
    /// centred slot from a Y and a scale, or copy another slot's Y and scale under a new X.
    /// </summary>
    private class ChessPiecePosition
    {
        public ChessPiecePosition(float x, float y, float magnification)
        {
            X = x;
            Y = y;
            Magnification = magnification;
        }

        public ChessPiecePosition(float y, float magnification)
            : this(0f, y, magnification)
        {
        }

        public ChessPiecePosition(ChessPiecePosition position, float x)
            : this(x, position.Y, position.Magnification)
        {
        }

        public float X { get; private set; }
        public float Y { get; private set; }
        public float Magnification { get; private set; }
    }

    private enum BackgroundDepth
    {
        Background,
    }

    private enum ChessBoardDepth
    {
        ChessBoard,
    }

    /// <summary>
    /// Member order fixes each numeric value: Doubt1Piece is 17 and Doubt9Piece is 9.
    /// CreateChessPieceBuilder reproduces this as 17 - doubtIndex, so inserting or reordering
    /// members above Doubt1Piece breaks that match.
    /// </summary>
    private enum ChessPieceDepth
    {
        ClearAnimationController,
        Goal,
        TopBlur,
        Dummy6Piece,
        Dummy5Piece,
        Dummy4Piece,
        Dummy3Piece,
        Dummy2Piece,
        Dummy1Piece,
        Doubt9Piece,
        Doubt8Piece,
        Doubt7Piece,
        Doubt6Piece,
        Doubt5Piece,
        Doubt4Piece,
        Doubt3Piece,
        Doubt2Piece,
        Doubt1Piece,
        SelectedDoubtPiece,
        ClearAnimation,
        ReadButtonBackground,
        DragField,
    }

    private enum ControlDepth
    {
        StoryInfoButton,
        CharaRootSelectButton,
        ExplainSequelEventButton,
        NewIcon,
        ReadStoryButton,
        NextLoveStoryButton,
        ChapterProgressLabel,
        EndButton,
        RankButton,
        Mask,
        PlayStatus,
        EarlyClearBonusLabel,
        AppliInsentiveBonusLabel,
        UpArrow,
        DownArrow,
        RankQuestionIcon,
        WebView,
    }

    /// <summary>
    /// Event at or before the scroll position; Mathf.FloorToInt turns 2.7 into 2.
    /// </summary>
    private static int CurrentIndex
    {
        get
        {
            return Mathf.FloorToInt(CurrentPosition);
        }
    }

    /// <summary>
    /// Event at or after the scroll position; 2.7 gives 3, and a whole value gives the same index
    /// as CurrentIndex.
    /// </summary>
    private static int ForwardIndex
    {
        get
        {
            return Mathf.CeilToInt(CurrentPosition);
        }
    }

    /// <summary>
    /// Fraction of the way from CurrentIndex to ForwardIndex; CurrentPosition is clamped to be
    /// non-negative, so this lies in [0, 1).
    /// </summary>
    private static float ProgressRate
    {
        get
        {
            return CurrentPosition % 1f;
        }
    }

    /// <summary>
    /// Read from the session on every access rather than cached; every index in this class points
    /// into this list.
    /// </summary>
    private static IList<StoryMapSequelDto> SequelDtoList
    {
        get
        {
            return SessionManager.StoryMap.SequelDtoList;
        }
    }

    /// <summary>
    /// Dto of the event at the floor of the scroll position; this needs a non-empty list.
    /// </summary>
    private static StoryMapSequelDto CurrentDto
    {
        get
        {
            return SequelDtoList[CurrentIndex];
        }
    }

    /// <summary>
    /// Returns the root builder and captures the created root object in parent for the control
    /// panel. InitCurrentPosition leaves CurrentPosition on a whole index, so the first update at
    /// rest adds the control panel.
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {
        InitCurrentPosition();

        IsAnimationPlay = false;
        IsMaskDestroy = false;
        GameObject parent = null;
        var hasControl = false;

        var builder = new VFGameObjectBuilder(gameObject => parent = gameObject) { Name = "DoubtParent" };
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateChessBoardPanelBuilder());
        builder.Children.Add(CreateChessPiecePanelBuilder());

        // Adds the control panel only while the map is at rest and no panel exists. IsDestroy
        // removes the panel as soon as scrolling starts, and AfterDestroy clears hasControl, so a
        // new panel built for the new CurrentDto appears at the next rest point.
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

            var control = CreateControlPanelBuilder();
            control.IsDestroy += () => IsMove;
            control.AfterDestroy += () => hasControl = false;
            control.Create(parent);
            hasControl = true;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = BackgroundDepth.Background,
            LocalPosition = new VFPosition(0f, 104f),
            Texture = StoryMapDoubtPartTexture.Background,
        };
    }

    /// <summary>
    /// Holds the board texture. Soft clipping with zero softness gives hard edges, cutting the
    /// scaled board to the full display width and 270 units of height.
    /// </summary>
    private static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MapChessBoard,
            LocalPosition = new VFPosition(0f, -207f),
        };

        builder.Children.Add(CreateChessBoardBuilder());

        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0f, 0f);
            panel.baseClipRegion = new Vector4(0f, 0f, ScreenUtil.DisplayWidth, 270f);
        };

        return builder;
    }

    /// <summary>
    /// Board image that loops with scrolling, twice per index step, because pieces move two rows
    /// per index. ProgressRate 0.75 gives (1.5 % 1) = 0.5, so scale is 1 + 0.3225 * 0.5 = 1.16125
    /// and Y is -35. Each loop starts again from scale 1 and Y 0.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessBoardBuilder()
    {
        var scale = 1f;
        var position = new VFPosition(0f, 0f);
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = ChessBoardDepth.ChessBoard,
            Texture = StoryMapDoubtPartTexture.ChessBoard,
            LocalScale = new Vector3(scale, scale, scale),
        };

        builder.Update += () =>
        {
            var progressRate = (ProgressRate * 2f) % 1f;
            scale = CalcProgress(1f, ForwardMagnification, progressRate);
            position.Y = (-70f) * progressRate;
        };

        builder.UpdatePosition += () => position;
        // Z is kept at 1, even though the initial LocalScale set all three axes.
        builder.UpdateScale += () => new Vector3(scale, scale, 1f);

        return builder;
    }

    /// <summary>
    /// Children go in this order: the top blur, one piece per event in list order, the read-button
    /// background, then the drag field.
    /// </summary>
    private static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.MapChessPiece };

        builder.Children.Add(CreateTopBlurBuilder());

        for (var i = 0; i < SequelDtoList.Count; i++)
        {
            var sequelDto = SequelDtoList[i];
            builder.Children.Add(CreateChessPieceBuilder(i, sequelDto));
        }

        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());

        return builder;
    }

    /// <summary>
    /// Overlay that fades from alpha 1 to 0 over 0.2 seconds once IsAnimationPlay turns true, and
    /// snaps back to 1 when scrolling starts.
    /// </summary>
    private static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;
        UITexture uiTexture = null;
        var alpha = 1f;
        var isAnimation = false;

        var builder = new VFGameObjectBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); uiTexture.alpha = alpha; });
        builder.NameAndDepth = ChessPieceDepth.TopBlur;
        builder.LocalPosition = new VFPosition(0f, -75f);
        builder.Texture = StoryMapDoubtPartTexture.TopBlur;

        builder.Update += () =>
        {
            // Latches the start, so the fade carries on even if IsAnimationPlay goes false partway
            // through.
            if (!isAnimation && IsAnimationPlay)
            {
                isAnimation = true;
            }

            if (isAnimation)
            {
                timer += Time.deltaTime;
                // Example: 0.05 s in gives 1 - 0.25 = 0.75; from 0.2 s on it stays at 0.
                progressRate = Mathf.Clamp01(1f - timer / 0.2f);
                alpha = progressRate;

                // Resets on movement; if IsAnimationPlay is still true, the next frame latches
                // again and the fade restarts.
                if (IsMove)
                {
                    isAnimation = false;
                    timer = 0f;
                    progressRate = 0f;
                    alpha = 1f;
                }
            }

            // Written every frame, including frames with no fade running.
            uiTexture.alpha = alpha;
        };

        return builder;
    }

    /// <summary>
    /// Builds one piece per event. Each frame it takes its slot from GetChessPiecePosition, fades
    /// near the clip limits, and spawns the highlighted overlay when the map rests on its index.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapSequelDto sequelDto)
    {
        GameObject piece = null;
        UITexture uiTexture = null;
        var alpha = 0f;
        var chessPiecePosition = GetChessPiecePosition(doubtIndex);
        var position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y);
        var scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1f);
        var isSelected = false;
        var isVisible = true;

        // Depth 17 - doubtIndex equals the ChessPieceDepth value of Doubt(n)Piece for n =
        // doubtIndex + 1, up to 9. The Filled type with vertical fill lets fillAmount hide the
        // whole piece while its overlay covers it.
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            piece = gameObject;
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
            uiTexture.type = UIBasicSprite.Type.Filled;
            uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
        })
        { Name = "DoubtPiece" + (doubtIndex + 1), Depth = 17 - doubtIndex };

        builder.Texture = new DlTexture(sequelDto.ChessPieceOff);
        builder.LocalPosition = position;
        builder.LocalScale = scale;

        builder.Update += () =>
        {
            chessPiecePosition = GetChessPiecePosition(doubtIndex);
            position.X = chessPiecePosition.X;
            position.Y = chessPiecePosition.Y;
            scale.x = chessPiecePosition.Magnification;
            scale.y = scale.x;

            // Fades across the 5 units inside each limit; Y -106 gives (-106 + 109) / 5 = 0.6.
            // Rank 0 sits at -109 and ranks 8 and 10 at -29, and all of these work out to alpha 0.
            // Only pieces between those ranks show, fully opaque at ranks 2, 4 and 6.
            if (position.Y < -109)
            {
                // 上に隠れている
                alpha = 0f;
            }
            else if (position.Y < -109 + 5)
            {
                // 上にギリギリ隠れている
                alpha = (position.Y - -109) / 5f;
            }
            else if (position.Y > -29)
            {
                // 下に隠れている
                alpha = 0f;
            }
            else if (position.Y > -29 - 5)
            {
                // 下にギリギリ隠れている
                alpha = (-29 - position.Y) / 5f;
            }
            else
            {
                // 見えている
                alpha = 1f;
            }

        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;

        builder.Update += () => uiTexture.alpha = alpha;

        // Creates the highlighted overlay once per rest, and only when no overlay exists, the map
        // is still and this piece's index equals CurrentIndex. The overlay is a child of this
        // piece and is destroyed when scrolling starts. Its AfterDestroy shows the base piece
        // again and allows a new overlay at the next rest.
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

            // The callback hides the base piece once the overlay reaches full opacity, so the base
            // stops showing beneath it.
            var selected = CreateSelectedChessPieceBuilder(new DlTexture(sequelDto.ChessPieceOn), () => isVisible = false);
            selected.IsDestroy += () => IsMove;
            selected.AfterDestroy += () => { isSelected = false; isVisible = true; };
            selected.Create(piece);
            isSelected = true;
        };

        // A fillAmount of 0 empties the Filled texture, which hides the piece without touching its
        // alpha.
        builder.Update += () => uiTexture.fillAmount = isVisible ? 1f : 0f;

        return builder;
    }

    /// <summary>
    /// Fades the given texture in over 0.07 seconds at its parent's origin. The callback fires on
    /// every frame from the one where alpha reaches 1, so it must be safe to repeat; here it only
    /// sets a flag.
    /// </summary>
    private static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        var timer = 0f;
        var progressRate = 0f;
        UITexture uiTexture = null;

        var builder = new VFGameObjectBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); uiTexture.alpha = 0f; });
        builder.NameAndDepth = ChessPieceDepth.SelectedDoubtPiece;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(0f, 0f);

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.07f);
            uiTexture.alpha = progressRate;

            if (progressRate == 1f)
            {
                callback();
            }
        };

        return builder;
    }


    /// <summary>
    /// Invisible touch area, 628 units tall and as wide as the display. It turns vertical drags
    /// into scroll position and, on release, into a snap target based on recent drag speed. Its
    /// update runs the 0.5 second ease toward TargetPosition, whichever code set the target.
    /// </summary>
    private static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        IList<VFPosition> dragPositionList = null;
        IList<float> inertiaList = new List<float>();
        var timer = 0f;
        var progressRate = 0f;
        float? startPosition = null;


        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.DragField;
        builder.LocalPosition = new VFPosition(0, -20f);
        builder.Height = 1004 - 376;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        builder.OnDrag += positionList =>
        {
            // A null list marks the end of a drag. A non-null dragPositionList means at least one
            // movement sample was taken, so a release without movement leaves TargetPosition
            // unchanged.
            if (positionList == null)
            {
                if (dragPositionList != null)
                {
                    dragPositionList = null;

                    float sum = 0;
                    foreach (var inertia in inertiaList)
                    {
                        sum += inertia;
                    }

                    // This is the mean of the recent speed samples, in positions per second. The
                    // list always holds at least one entry here, because a sample is added
                    // whenever dragPositionList is set.
                    var inertiaSpeed = sum / inertiaList.Count;
                    // Cleared so this drag's samples don't carry into the next one.
                    inertiaList.Clear();
                    // 自然に停止するまでに計算する
                    // 自然に停止すまでの移動 = inertiaSpeed * 0.2f
                    var inertiaSpeedAfterStop = inertiaSpeed * 0.2f;

                    // Example: a mean speed of 2.4 positions per second adds 0.48, so 1.3 becomes
                    // 1.78, which rounds to 2. Clamping before rounding keeps the target between
                    // the first and last index.
                    TargetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + inertiaSpeedAfterStop));
                }
                return;
            }

            // A single point gives no delta, so nothing is recorded until the list holds two.
            if (positionList.Count < 2)
            {
                return;
            }


            dragPositionList = positionList;

            // Only the last two points are used, so each call moves by the latest step alone.
            var currentProcess = dragPositionList[dragPositionList.Count - 1].Y;
            var lastProcess = dragPositionList[dragPositionList.Count - 2].Y;

            // A drop of 100 in Y between those points advances the scroll by 0.3 events; a rise
            // moves it back.
            var pro = (lastProcess - currentProcess) * 0.003f;

            CurrentPosition = ClampPosition(CurrentPosition + pro);

            // Speed sample in positions per second; only the latest ten are kept for the release
            // average.
            inertiaList.Add(pro / Time.deltaTime);

            if (inertiaList.Count > 10)
            {
                inertiaList.RemoveAt(0);
            }
        };

        // Eases CurrentPosition from its value when the target appeared toward the target, with an
        // ease-out cubic over 0.5 s; at 0.25 s the rate is 1 - 0.5^3 = 0.875. After 0.5 s the
        // cubed term goes negative and the clamp holds the rate at 1, which ends the ease and
        // resets the state.
        builder.Update += () =>
        {
            if (TargetPosition == null)
            {
                return;
            }

            if (startPosition == null)
            {
                // Captured once per target; if TargetPosition changes partway through the ease,
                // this start and the running timer are kept.
                startPosition = CurrentPosition;
                Debug.Log("startPosition : " + startPosition);
            }

            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1f - Mathf.Pow(1f - timer / 0.5f, 3));

            CurrentPosition = CalcProgress((float)startPosition, (float)TargetPosition, progressRate);
            Debug.Log("CurrentPosition : " + CurrentPosition);

            if (progressRate == 1f)
            {
                timer = 0f;
                progressRate = 0f;
                startPosition = null;
                TargetPosition = null;
            }
        };

        return builder;
    }

    /// <summary>
    /// Built fresh at each rest from the current event's flags. The last event gets no up arrow and
    /// the first no down arrow. Exactly one of the root-select and explain buttons is added, both
    /// at the same spot. Cleared events not in play get the rank button, events in play get the
    /// play status and question icon, and other events get neither.
    /// </summary>
    private static VFPanelBuilder CreateControlPanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Control };

        if (CurrentIndex != SequelDtoList.Count - 1)
        {
            builder.Children.Add(CreateUpArrowBuilder());
        }

        if (CurrentIndex != 0)
        {
            builder.Children.Add(CreateDownArrowBuilder());
        }

        builder.Children.Add(CreateReadStoryButtonBuilder());

        if (CurrentDto.IsRootRelease)
        {
            builder.Children.Add(CreateCharaRootSelectButtonBuilder());
        }
        else
        {
            builder.Children.Add(CreateExplainSequelButtonBuilder());
        }

        if (CurrentDto.IsCleared && !CurrentDto.IsPlaying)
        {
            builder.Children.Add(CreateRankButtonBuilder());
        }
        else if (CurrentDto.IsPlaying)
        {
            builder.Children.Add(CreatePlayStatusBaseBuilder());
            builder.Children.Add(CreateQuestionRankIconButton());
        }

        return builder;
    }

    /// <summary>
    /// When a second bonus text exists, the sequel base texture is used with two labels; otherwise
    /// the doubt-part base holds one.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.PlayStatus;
        builder.LocalPosition = new VFPosition(0f, 164f);

        if (CurrentDto.SecondEarlyClearBonus != null)
        {
            builder.Texture = StoryMapSequelPartTexture.SequelPlayStatusBase;
            builder.Children.Add(CreateFirstEarlyClearBonusLabelBuilder(new VFPosition(68f, 184f)));
            builder.Children.Add(CreateSecondEarlyClearBonusLabelBuilder(new VFPosition(68f, 106f)));
        }
        else
        {
            builder.Texture = StoryMapDoubtPartTexture.PlayStatusBase;
            builder.Children.Add(CreateFirstEarlyClearBonusLabelBuilder(new VFPosition(64f, 147f)));
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateFirstEarlyClearBonusLabelBuilder(VFPosition position)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.EarlyClearBonusLabel,
            Position = position,
            Message = CurrentDto.FirstEarlyClearBonus,
            Height = 32,
            Width = 320,
        };
    }

    /// <summary>
    /// Both bonus labels share one depth value and a 320 by 32 box, and differ only in text and
    /// position.
    /// </summary>
    private static IVFGameObjectBuilder CreateSecondEarlyClearBonusLabelBuilder(VFPosition position)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.EarlyClearBonusLabel,
            Position = position,
            Message = CurrentDto.SecondEarlyClearBonus,
            Height = 32,
            Width = 320,
        };
    }

    /// <summary>
    /// Rank image that rises from Y 0 to 153 while growing from scale 0 to 1 over 0.5 s, then
    /// drifts around (1, 153) through Wiggle. Clicking it opens the sequel event detail popup.
    /// </summary>
    private static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        UITexture uiTexture = null;
        var timer = 0f;
        var progressRate = 0f;
        // Starts at -0.5 and is passed to Wiggle as 0 while negative, so the button holds still at
        // its target for half a second after the rise before it drifts.
        var wiggleTimer = -0.5f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(1f, 0f);
        var targetPosition = new VFPosition(1f, 153f);
        var scale = new UnityEngine.Vector3(0f, 0f);
        var alpha = 0f;
        bool HasChildren=false;

        
        var builder = new VFButtonBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); uiTexture.alpha = alpha; });
        builder.NameAndDepth = ControlDepth.RankButton;
        builder.LocalPosition = position;

        builder.Texture = CurrentDto.RankImage;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () => SequelEventStorymapDetailPopup.Create(CurrentDto.SequelEventId, CurrentDto.IsEntry, CurrentDto.IsPlaying);

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1f - Mathf.Pow(1f - timer / 0.5f, 3));
            position.Y = CalcProgress(0f, 153f, progressRate);
            scale.x = progressRate;
            scale.y = scale.x;
            alpha = progressRate;

            // Until the rise ends only the growth values change. After that, position is replaced
            // each frame by a new wiggled object, which the UpdatePosition lambda reads through
            // the captured variable.
            if (progressRate < 1f)
            {
                return;
            }

            position = Wiggle(targetPosition, wiggleDto, wiggleTimer < 0 ? 0f : wiggleTimer);
            wiggleTimer += Time.deltaTime;

            if (HasChildren)
            {
                return;
            }

            HasChildren = true;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        // Alpha below 0.8 is drawn as 0, so the button appears partway through the rise, at about
        // 0.21 s, where (1 - t / 0.5)^3 = 0.2.
        builder.Update += () => uiTexture.alpha = alpha < 0.8f ? 0f : alpha;


        return builder;
    }

    /// <summary>
    /// Static backdrop at Y -282. It belongs to the chess-piece panel, so it remains when the
    /// control panel is destroyed.
    /// </summary>
    private static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.ReadButtonBackground;
        builder.LocalPosition = new VFPosition(0f, -282f);
        builder.Texture = StoryMapDoubtPartTexture.ReadBackground;
        return builder;
    }

    /// <summary>
    /// Full-screen mask panel that stays until IsMaskDestroy is set true.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.PopupMask };

        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => IsMaskDestroy;

        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.StoryInfoButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
        };
    }

    /// <summary>
    /// Starts the character route selection story for the current event, after recording the sequel
    /// season and event id in the session.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaRootSelectButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.StoryInfoButton;
        builder.LocalPosition = new VFPosition(-104f, -293f);
        builder.Texture = new DlTexture(CurrentDto.JumpCharaRootButton);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonId.Sequel;
            SessionManager.Story.SequelEventId = CurrentDto.SequelEventId;
            StoryManager.SelectStoryStart(CurrentDto.CharaRootSelectStoryId);
        };

        return builder;
    }

    /// <summary>
    /// Opens a web view whose URL carries the event's explanation template name, encrypted, in the
    /// tf parameter; no callback is passed.
    /// </summary>
    private static IVFGameObjectBuilder CreateExplainSequelButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.StoryInfoButton;
        builder.LocalPosition = new VFPosition(-104f, -293f);
        builder.Texture = new DlTexture(CurrentDto.StoryInfoButton);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        builder.OnClick += () =>
        {
            var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptType.Cryption.Encrypt(CurrentDto.ExplainTemplateFileName);
            WebViewPopupBuildHelper.Create(url, null);
        };

        return builder;
    }
    // -- ストーリーを読む
    private static IVFGameObjectBuilder CreateReadStoryButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadStoryButton;
        builder.LocalPosition = new VFPosition(105f, -293f);
        builder.Texture = new DlTexture(CurrentDto.ReadStoryButton);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        // Scans all events so that a sequel already in play elsewhere triggers the restart
        // confirmation before entering another. The flag is static and is recomputed on each
        // click.
        builder.OnClick += () =>
        {
            PlayingSequelFlag = false;
            foreach (var dto in SequelDtoList)
            {
                if (dto.IsPlaying)
                {
                    PlayingSequelFlag = true;
                }
            }
            // Three cases. An event already in play resumes its StoryId at once, after clearing
            // the stored SNS and evidence-bar state. An event not yet entered joins through
            // EntryExecute, behind a restart confirmation if another event is in play. An entered
            // event not in play asks for confirmation, then starts FirstStoryId with the entry
            // flag set.
            if (CurrentDto.IsPlaying)
            {
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                SessionManager.Story.SeasonId = SeasonId.Sequel;
                SessionManager.Story.SequelEventId = CurrentDto.SequelEventId;
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
            }
            else if (!CurrentDto.IsEntry)
            {
                // The current event is not playing here, so only another event can have set this
                // flag.
                if (PlayingSequelFlag)
                {
                    SessionManager.Story.SeasonId = SeasonId.Sequel;
                    SessionManager.Story.SequelEventId = CurrentDto.SequelEventId;
                    SessionManager.Story.SequelEventEntryFlag = false;
                    StoryMapDoubtAttentionBuildHelper.Create(new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName)), () => EntryExecute());
                }
                else
                {
                    EntryExecute();
                }

            }
            else
            {
                SessionManager.Story.SeasonId = SeasonId.Sequel;
                SessionManager.Story.SequelEventId = CurrentDto.SequelEventId;
                SessionManager.Story.SequelEventEntryFlag = true;
                StoryMapDoubtAttentionBuildHelper.Create(new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName)), () => StoryManager.SelectStoryStart(CurrentDto.FirstStoryId));
            }
        };
        
        // Reads CurrentDto each time it is checked; the panel is rebuilt at each rest, so it
        // follows the event in focus.
        builder.IsEnabled += () => CurrentDto.IsPlayable;
        
        return builder;
    }


    //--参加実行
    private static void EntryExecute()
    {
        // Runs once the entry request returns, whatever the result. It reads CurrentDto at that
        // moment, not when the button was pressed, then shows the start web view and starts the
        // story when the web view calls back.
        Action callback = () =>
        {
            StorySnsPrefs.ResetPrefs();
            EvidenceBarPrefs.ResetPrefs();
            SessionManager.Story.SeasonId = SeasonId.Sequel;
            var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptType.Cryption.Encrypt(CurrentDto.StartTemplateFileName);
            Action webViewCallBack = () => StoryManager.StartStory();
            WebViewPopupBuildHelper.Create(url, webViewCallBack);

        };

        // Session flags are set before the request is sent.
        SessionManager.StoryMap.EntryExecuteFlag = false;

        SessionManager.StoryMap.CurrentSequelEventId = CurrentDto.SequelEventId;

        // The result is ignored; the callback only runs the steps above.
        new SequelEventEntryDao(result => callback()).Execute(null);
    }

    /// <summary>
    /// The arrow exists only at rest, so CurrentPosition is whole: from 2 it targets 3, and the
    /// clamp stops it at the last index.
    /// </summary>
    private static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;
        Action MoveNextDoubt = () => TargetPosition = (int)ClampPosition(CurrentPosition + 1f);

        var builder = new VFButtonBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); uiTexture.alpha = alpha; });
        builder.NameAndDepth = ControlDepth.UpArrow;
        builder.LocalPosition = new VFPosition(-210f, -100f);
        builder.Texture = StoryMapDoubtPartTexture.UpArrow;
        builder.OnClick += () => MoveNextDoubt();
        // Alpha is set from IsAnimationPlay alone each frame, so the alpha variable only matters
        // for the first frame after creation.
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0f;
            }
            else
            {
                uiTexture.alpha = 1f;
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); uiTexture.alpha = alpha; });
        builder.NameAndDepth = ControlDepth.DownArrow;
        builder.LocalPosition = new VFPosition(-210f, -200f);
        builder.Texture = StoryMapDoubtPartTexture.DownArrow;
        // Mirrors the up arrow: from 2 it targets 1, and the clamp stops it at 0.
        builder.OnClick += () => TargetPosition = (int)ClampPosition(CurrentPosition - 1f);

        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0f;
            }
            else
            {
                uiTexture.alpha = 1f;
            }
        };

        return builder;
    }
    
    /// <summary>
    /// Shown for events in play in place of the rank button, and opens the same detail popup.
    /// </summary>
    private static VFButtonBuilder CreateQuestionRankIconButton()
    {
        var builder = new VFButtonBuilder();
    
        builder.NameAndDepth = ControlDepth.RankQuestionIcon;
        builder.LocalPosition = new VFPosition(-102f, 157f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        
        builder.Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton;
        builder.OnClick += () =>
        {
            SequelEventStorymapDetailPopup.Create(CurrentDto.SequelEventId,CurrentDto.IsEntry,CurrentDto.IsPlaying);
        };

        return builder;
    }

    /// <summary>
    /// Puts the map on the event whose id matches the session's SequelEventId, or on index 0 when
    /// none matches, and clears the session's EpisodeId. The result is always a whole index, so the
    /// map starts at rest.
    /// </summary>
    private static void InitCurrentPosition()
    {
        var sequelEventId = SessionManager.Story.SequelEventId;
        SessionManager.StoryMap.EpisodeId = null;
        var isMatch = false;

        for (var i = 0; i < SequelDtoList.Count; i++)
        {
            if (sequelEventId == SequelDtoList[i].SequelEventId)
            {
                CurrentPosition = i;
                isMatch = true;
                break;
            }
        }

        if (!isMatch)
        {
            CurrentPosition = 0;
        }
    }

    /// <summary>
    /// Shows the end popup once per raising of the session flag, clearing the flag first; the
    /// popup's callback scrolls to the next event.
    /// </summary>
    private static void InitEndPopup()
    {
        if (!SessionManager.StoryMap.IsDisplayEndPopup)
        {
            return;
        }

        SessionManager.StoryMap.IsDisplayEndPopup = false;

        StoryMapDoubtEndBuildHelper.Create(CurrentIndex, () => TargetPosition = (int)ClampPosition(CurrentPosition + 1f));
    }

    /// <summary>
    /// Keeps a position between 0 and the last index; 4.7 with five events becomes 4.
    /// </summary>
    private static float ClampPosition(float position)
    {
        return Mathf.Clamp(position, 0f, SequelDtoList.Count - 1f);
    }

    /// <summary>
    /// True whenever CurrentPosition has a fraction; controls, overlays and the top blur use it to
    /// tell scrolling from rest.
    /// </summary>
    private static bool IsMove
    {
        get
        {
            return CurrentIndex != ForwardIndex;
        }
    }


    /// <summary>
    /// Maps an event index to its on-screen slot. Each index step moves two rows: the event in
    /// focus sits on rank 2, later events go higher and earlier ones lower, clamped to ranks 0 and
    /// 10. Even indices use the left column and odd ones the right. Example: index 3 at
    /// CurrentPosition 2.25 gives 1.5, ranks 4 and 6 at rate 0.5, so X = 84, Y = -48.5, and scale
    /// lies midway between 1.15^-2 and 1.15^-4.
    /// </summary>
    private static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        var position = (doubtIndex - CurrentPosition) * 2f;
        var currentPosition = Mathf.FloorToInt(position);
        var forwardPosition = Mathf.CeilToInt(position);
        var positionRate = position - currentPosition;
        var currentY = Mathf.Clamp(currentPosition * 2 + 2, 0, 10);
        var forwardY = Mathf.Clamp(forwardPosition * 2 + 2, 0, 10);
        int currentX = 0;

        if (doubtIndex % 2 == 0)
        {
            currentX = -1;
        }
        else
        {
            currentX = 1;
        }

        var currentChessPiecePosition = ChessBoardPosition[new Vector2(currentX, currentY)];
        var forwardChessPiecePosition = ChessBoardPosition[new Vector2(currentX, forwardY)];

        var x = CalcProgress(currentChessPiecePosition.X, forwardChessPiecePosition.X, positionRate);
        var y = CalcProgress(currentChessPiecePosition.Y, forwardChessPiecePosition.Y, positionRate);
        var magnification = CalcProgress(currentChessPiecePosition.Magnification, forwardChessPiecePosition.Magnification, positionRate);

        return new ChessPiecePosition(x, y, magnification);
    }

    /// <summary>
    /// Linear interpolation without a clamp, so a rate outside 0 to 1 extrapolates. Example: 96 to
    /// 72 at 0.5 gives 84.
    /// </summary>
    private static float CalcProgress(float current, float forward, float progressRate)
    {
        return current + ((forward - current) * progressRate);
    }

    /// <summary>
    /// Scale that is 1 at index 9 and shrinks by 1.15 squared for each index below it, interpolated
    /// by ProgressRate; index 8 gives about 0.756.
    /// </summary>
    private static float CalcGoalMagnification()
    {
        var currentMag = Mathf.Pow(SquareMagnification, (CurrentIndex - 9) * 2);
        var forwardMag = Mathf.Pow(SquareMagnification, (ForwardIndex - 9) * 2);

        return CalcProgress(currentMag, forwardMag, ProgressRate);
    }

    /// <summary>
    /// Scale for a rank key is 1.15^(2 - rank), so rank 4 gives 1 / 1.3225, about 0.756.
    /// </summary>
    private static float CalcPieceMagnification(int rankIndex)
    {
        var powIndex = 2 - rankIndex;

        return Mathf.Pow(SquareMagnification, powIndex);
    }

    /// <summary>
    /// Offsets a base position by two independent sine sums, one per axis, each scaled in time by
    /// its own dto factor.
    /// </summary>
    private static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        var x = Wiggle(dto.freqX, dto.ampX, dto.octavesX, dto.ampMultX, time * dto.timeMagX);
        var y = Wiggle(dto.freqY, dto.ampY, dto.octavesY, dto.ampMultY, time * dto.timeMagY);

        return new VFPosition(basePosition.X + x, basePosition.Y + y);
    }

    /// <summary>
    /// Adds two sines. At time 0 both are 0, so the result starts at the base, and its size never
    /// exceeds |amp| + |ampMult|.
    /// </summary>
    private static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        var w1 = amp * Mathf.Sin((2f * Mathf.PI) * freq * time);
        var w2 = ampMult * Mathf.Sin((2f * Mathf.PI) * octaves * time);

        return w1 + w2;
    }

    /// <summary>
    /// Random wiggle parameters drawn once per instance. Each field reads RandomMagnification and
    /// RandomSign separately, so each gets its own factor in 0.8 to 1.0 and its own sign. With amp
    /// 5 and ampMult 0.5, the offset stays within 5.5 units per axis.
    /// </summary>
    private class WiggleDto
    {
        public readonly float freqX = 0.3f * RandomMagnification;
        public readonly float ampX = 5f * RandomMagnification * RandomSign;
        public readonly float octavesX = 1f * RandomMagnification;
        public readonly float ampMultX = 0.5f * RandomMagnification * RandomSign;
        public readonly float timeMagX = 1.2f * RandomMagnification;
        public readonly float freqY = 0.3f * RandomMagnification;
        public readonly float ampY = 5f * RandomMagnification * RandomSign;
        public readonly float octavesY = 1f * RandomMagnification;
        public readonly float ampMultY = 0.5f * RandomMagnification * RandomSign;
        public readonly float timeMagY = 1f * RandomMagnification;

        private static float RandomMagnification
        {
            get
            {
                return UnityEngine.Random.Range(0.8f, 1.0f);
            }
        }

        private static float RandomSign
        {
            get
            {
                // Random.value lies between 0 and 1, so each sign comes up about half the time.
                return UnityEngine.Random.value > 0.5f ? 1f : -1f;
            }
        }
    }
}
