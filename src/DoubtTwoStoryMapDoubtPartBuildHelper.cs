/*
 * Builds a scrolling chess-board map for a list of story entries and animates it every frame from
 * one shared float, CurrentPosition. The whole part of CurrentPosition is the selected entry in
 * DoubtDtoList, and the fraction is how far a move toward the next entry has gone. Drags change it
 * directly; arrows, drag release and the end popup set TargetPosition, which the drag field tweens
 * toward. Pieces, board, goal and animations read the value each frame to place and scale
 * themselves. When it sits on a whole number, a control panel for that entry is built, and any
 * move destroys it again. Static flags carry state between separately built children, and Create
 * resets them first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoStoryMapDoubtPartBuildHelper
{
    #region const
    private enum BackgroundDepth
    {
        Background
    }

    private enum ChessBoardDepth
    {
        ChessBoard
    }

    /// <summary>
    /// Each name's ordinal is a depth in the piece panel: DarkMask is 0, Doubt1Piece is 19 and
    /// CuspAnimation is 23. The two explicit values, 100 and 101, put the read background and the
    /// drag field above every other child of that panel.
    /// </summary>
    private enum ChessPieceDepth
    {
        DarkMask,
        ClearAnimationController,
        CuspAnimationController,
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
        /// <summary>
        /// CreateChessPieceBuilder uses this value minus the entry index. Entry 0 gets 19, entry 8
        /// gets 11 (Doubt9Piece), and entries from 9 on fall to 10 and below, into the Dummy range.
        /// </summary>
        Doubt1Piece,
        SelectedDoubtPiece,
        ChessShadow,
        ClearAnimation,
        CuspAnimation,
        ReadButtonBackground = 100,
        DragField = 101,
    }

    /// <summary>
    /// Ordinals are depths inside the control panel; several builders reuse ReadEndButton as their
    /// depth.
    /// </summary>
    private enum ControlDepth
    {
        ReadEndButton,
        NewIcon,
        ReadDoubtButton,
        NextLoveStoryButton,
        ChapterProgressLabel,
        FreeIcon,
        EndButton,
        RankButton,
        PlayStatus,
        EarlyClearBonusLabel,
        AppliInsentiveBonusLabel,
        UpArrow,
        DownArrow,
        RankQuestionIcon
    }

    /// <summary>
    /// The prologue is entry 0 and the first doubt is entry 1; Prologue is also the lower bound in
    /// ClampPosition and GetChessPiecePosition.
    /// </summary>
    private enum IndexPosition
    {
        Prologue,
        FirstDoubt
    }

    /// <summary>
    /// Scale step between neighbouring ranks. CalcPieceMagnification and CalcGoalMagnification
    /// raise it to a power, so two ranks apart differ by 1.15^2 = 1.3225.
    /// </summary>
    private const float SquareMagnification = 1.15f;
    /// <summary>
    /// Equals SquareMagnification squared (1.15 × 1.15 = 1.3225); the board grows from 1 to this
    /// scale over each half entry of scrolling.
    /// </summary>
    private static readonly float ForwardMagnification;
    #endregion

    #region static field
    /// <summary>
    /// Shared scroll position: 2.0 means entry 2 is selected, and 2.4 means a move from entry 2
    /// toward 3 is 40% done. Being static, it keeps its value between Create calls unless
    /// InitCurrentPosition finds a matching episode.
    /// </summary>
    private static float CurrentPosition = 0.0f;
    /// <summary>
    /// Whole-entry destination for the tween in the drag field's Update. The arrows, drag release
    /// and end-popup callback set it, and it is cleared when the tween finishes.
    /// </summary>
    private static int? TargetPosition;
    /// <summary>
    /// True while a clear animation for the selected entry plays; the goal, top blur, arrows and
    /// select button read it to hide or wait.
    /// </summary>
    private static bool IsAnimationPlay = false;
    /// <summary>
    /// Set when the select button finishes fading in; the mask panel destroys itself while this is
    /// true, and only Create resets it.
    /// </summary>
    private static bool IsMaskDestroy;

    /// <summary>
    /// Maps an even rank from 0 to 10 to a y and a scale, with x left at 0. Rank 0 is the lowest
    /// and largest row, and ranks 8 and 10 share y -29.
    /// </summary>
    private static readonly Dictionary<int, ChessPiecePosition> ChessBoardY;
    /// <summary>
    /// Key is (column, rank), where column -1 is left, 0 is centre and 1 is right. Each value takes
    /// y and scale from ChessBoardY plus an x that narrows with rank, from ±168 at rank 0 down to
    /// ±48.5 at rank 10.
    /// </summary>
    private static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition;
    #endregion

    #region static property
    /// <summary>
    /// Selected entry, the floor of CurrentPosition, so 2.7 gives 2.
    /// </summary>
    private static int CurrentIndex
    {
        get
        {
            return Mathf.FloorToInt(CurrentPosition);
        }
    }

    /// <summary>
    /// Entry being moved toward, the ceiling of CurrentPosition, so 2.7 gives 3 and 2.0 gives 2.
    /// </summary>
    private static int ForwardIndex
    {
        get
        {
            return Mathf.CeilToInt(CurrentPosition);
        }
    }

    /// <summary>
    /// Fraction of the current move: 2.7 gives about 0.7, and any whole number gives 0.
    /// </summary>
    private static float ProgressRate
    {
        get
        {
            return CurrentPosition % 1;
        }
    }

    private static IList<StoryMapDoubtDto> DoubtDtoList
    {
        get
        {
            return SessionManager.DoubtTwoStoryMap.DoubtDtoList;
        }
    }

    /// <summary>
    /// Indexes by CurrentIndex, so it is valid only while CurrentPosition stays in the list's index
    /// range, which ClampPosition keeps for drag and arrow input.
    /// </summary>
    private static StoryMapDoubtDto CurrentDto
    {
        get
        {
            return DoubtDtoList[CurrentIndex];
        }
    }

    /// <summary>
    /// True whenever CurrentPosition has a fractional part. Builders treat false as settled on an
    /// entry, and only then create their per-entry objects.
    /// </summary>
    private static bool IsMove
    {
        get
        {
            return CurrentIndex != ForwardIndex;
        }
    }
    #endregion

    #region static constructor
    /// <summary>
    /// Fills both lookup tables once. CalcPieceMagnification(r) is 1.15^(2 - r), so rank 0 scales
    /// 1.3225, rank 2 scales 1 and rank 4 about 0.756.
    /// </summary>
    static DoubtTwoStoryMapDoubtPartBuildHelper()
    {
        ForwardMagnification = 1.3225f;

        // ChessBoardY must be filled first because every ChessBoardPosition entry copies y and
        // scale from it.
        ChessBoardY = new Dictionary<int, ChessPiecePosition>();
        ChessBoardY.Add(0, new ChessPiecePosition(-109, CalcPieceMagnification(0)));
        ChessBoardY.Add(2, new ChessPiecePosition(-79, CalcPieceMagnification(2)));
        ChessBoardY.Add(4, new ChessPiecePosition(-57.5f, CalcPieceMagnification(4)));
        ChessBoardY.Add(6, new ChessPiecePosition(-39.5f, CalcPieceMagnification(6)));
        ChessBoardY.Add(8, new ChessPiecePosition(-29, CalcPieceMagnification(8)));
        ChessBoardY.Add(10, new ChessPiecePosition(-29, CalcPieceMagnification(10)));

        // Holds all 18 keys GetChessPiecePosition can request: three columns times six ranks. That
        // method only produces even ranks clamped to 0..10.
        ChessBoardPosition = new Dictionary<Vector2, ChessPiecePosition>();
        ChessBoardPosition.Add(new Vector2(-1, 0), new ChessPiecePosition(ChessBoardY[0], -168));
        ChessBoardPosition.Add(new Vector2(-1, 2), new ChessPiecePosition(ChessBoardY[2], -125.5f));
        ChessBoardPosition.Add(new Vector2(-1, 4), new ChessPiecePosition(ChessBoardY[4], -96));
        ChessBoardPosition.Add(new Vector2(-1, 6), new ChessPiecePosition(ChessBoardY[6], -72));
        ChessBoardPosition.Add(new Vector2(-1, 8), new ChessPiecePosition(ChessBoardY[8], -51.5f));
        ChessBoardPosition.Add(new Vector2(-1, 10), new ChessPiecePosition(ChessBoardY[10], -48.5f));
        ChessBoardPosition.Add(new Vector2(0, 0), new ChessPiecePosition(ChessBoardY[0], 0));
        ChessBoardPosition.Add(new Vector2(0, 2), new ChessPiecePosition(ChessBoardY[2], 0));
        ChessBoardPosition.Add(new Vector2(0, 4), new ChessPiecePosition(ChessBoardY[4], 0));
        ChessBoardPosition.Add(new Vector2(0, 6), new ChessPiecePosition(ChessBoardY[6], 0));
        ChessBoardPosition.Add(new Vector2(0, 8), new ChessPiecePosition(ChessBoardY[8], 0));
        ChessBoardPosition.Add(new Vector2(0, 10), new ChessPiecePosition(ChessBoardY[10], 0));
        ChessBoardPosition.Add(new Vector2(1, 0), new ChessPiecePosition(ChessBoardY[0], 168));
        ChessBoardPosition.Add(new Vector2(1, 2), new ChessPiecePosition(ChessBoardY[2], 125.5f));
        ChessBoardPosition.Add(new Vector2(1, 4), new ChessPiecePosition(ChessBoardY[4], 96));
        ChessBoardPosition.Add(new Vector2(1, 6), new ChessPiecePosition(ChessBoardY[6], 72));
        ChessBoardPosition.Add(new Vector2(1, 8), new ChessPiecePosition(ChessBoardY[8], 51.5f));
        ChessBoardPosition.Add(new Vector2(1, 10), new ChessPiecePosition(ChessBoardY[10], 48.5f));
    }
    #endregion

    #region public method
    /// <summary>
    /// Resets shared position and flags, may open the end popup, and returns a root builder with
    /// background, board panel and piece panel. The root's Update adds a control panel whenever
    /// scrolling has settled.
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {
        // Must run before InitEndPopup, which passes CurrentIndex to the popup.
        InitCurrentPosition();
        IsAnimationPlay = false;
        IsMaskDestroy = false;

        // Only users whose registration step is past TUTORIAL_TD15 can get the end popup.
        if (SessionManager.UserStatus.RegStep > UStatusRegStep.TUTORIAL_TD15)
        {
            InitEndPopup();
        }

        GameObject parent = null;
        bool hasControl = false;

        // The constructor callback captures the built root object; the Update below uses it as the
        // parent of each new control panel.
        var builder = new VFGameObjectBuilder(gameObject => parent = gameObject);
        builder.Name = "DoubtParent";

        //- Background
        builder.Children.Add(CreateBackgroundBuilder());

        //- ChessBoardPanel
        builder.Children.Add(CreateChessBoardPanelBuilder());

        builder.Children.Add(CreateChessPiecePanelBuilder());

        // During these two tutorial steps, a tutorial overlay is created and set to its first
        // stage for that step.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15Popup1Arrow1);
        }

        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA02)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TA02Guide);
        }

        // Runs every frame. It does nothing while a panel exists or CurrentPosition is fractional,
        // so at most one control panel exists and it matches the settled entry.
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

            var panel = CreateControlPanelBuilder();
            // The panel is destroyed on the first frame of any move; AfterDestroy then clears
            // hasControl so the next settled frame builds a fresh panel.
            panel.IsDestroy += () => IsMove;
            panel.AfterDestroy += () => { hasControl = false; };
            panel.Create(parent);
            hasControl = true;
        };

        return builder;
    }
    #endregion

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = BackgroundDepth.Background,
            LocalPosition = new VFPosition(0, 104, 0),
            Texture = StoryMapDoubtPartTexture.Background,
        };
    }

    /// <summary>
    /// Clips the board to a band as wide as the display and 270 high around the panel origin, so
    /// the moving, scaled board never draws outside it.
    /// </summary>
    private static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessBoard;
        builder.LocalPosition = new VFPosition(0, -207, 0);
        builder.Children.Add(CreateChessBoardBuilder());
        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0.0f, 0.0f);
            panel.baseClipRegion = new Vector4(0f, 0f, ScreenUtil.DisplayWidth, 270f);
        };
        return builder;
    }

    /// <summary>
    /// Fakes forward motion by looping the board every half entry. ProgressRate 0.25 gives
    /// progressRate 0.5, scale about 1.16 and y -35; at 0.5 it wraps to 0, in step with pieces that
    /// move one table row per half entry.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessBoardBuilder()
    {
        var scale = 1f;
        var position = new VFPosition(0, 0, 0);

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessBoardDepth.ChessBoard;
        builder.Texture = StoryMapDoubtPartTexture.ChessBoard;
        builder.LocalScale = new Vector3(scale, scale, scale);
        builder.Update += () =>
        {
            var progressRate = (ProgressRate * 2) % 1;
            scale = CalcProgress(1f, ForwardMagnification, progressRate);
            position.Y = -70f * progressRate;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => new Vector3(scale, scale, 1f);

        return builder;
    }

    /// <summary>
    /// Adds the mask and the cusp controller, then one child per entry. Entries with
    /// IsClearAnimation get a clear-animation controller instead of a piece, and the last entry
    /// gets nothing when it has no clear animation.
    /// </summary>
    private static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessPiece;

        builder.Children.Add(CreateDarkMaskBuilder());

        builder.Children.Add(CreateCuspAnimationControlBuilder());

        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            var dto = DoubtDtoList[i];
            if (dto.IsClearAnimation)
            {
                builder.Children.Add(CreateClearAnimationControlBuilder(i));
            }
            else if (i != DoubtDtoList.Count - 1)
            {
                builder.Children.Add(CreateChessPieceBuilder(i, dto));
            }
        }

        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());
        builder.Children.Add(CreateGoalBuilder());
        // Clip region is as wide as the display, 640 high and centred 26 below the panel origin.
        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0.0f, 0.0f);
            panel.baseClipRegion = new Vector4(0.0f, -26f, ScreenUtil.DisplayWidth, 640f);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDarkMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChessPieceDepth.DarkMask,
            LocalPosition = new VFPosition(0, 0, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.DarkMask,
        };
    }

    /// <summary>
    /// Ties the goal's y to its scale with y = 121 + (393·m − 393)/2. At CurrentIndex 11 m is 1 and
    /// y is 121; at index 10 m is about 0.756 and y is about 73.
    /// </summary>
    private static IVFGameObjectBuilder CreateGoalBuilder()
    {
        UITexture uiTexture = null;
        var isInAnimation = false;

        var magnification = CalcGoalMagnification();
        var position = new VFPosition(2, 121 + ((393f * magnification - 393) / 2), 0);

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.Goal;
        builder.LocalPosition = position;
        builder.LocalScale = new Vector3(magnification, magnification, 1);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.Goal;
        builder.AddSetting += gameobject =>
        {
             uiTexture = gameobject.GetComponent<UITexture>();
        };
        // Recomputes scale each frame. Once a clear animation starts, the goal is held at alpha 0
        // until the next move begins, then set back to 1.
        builder.Update += () =>
        {
            magnification = CalcGoalMagnification();

            if (!isInAnimation && IsAnimationPlay)
            {
                isInAnimation = true;
            }

            if (isInAnimation)
            {
                if (uiTexture.alpha != 0)
                {
                    uiTexture.alpha = 0;
                }

                if (IsMove)
                {
                    isInAnimation = false;

                    uiTexture.alpha = 1;
                }
            }


        };
        builder.UpdatePosition += () =>
        {
            position.Y = 121 + ((393f * magnification - 393) / 2);
            return position;
        };
        builder.UpdateScale += () => new Vector3(magnification, magnification, 1);
        return builder;
    }

    /// <summary>
    /// After a clear animation starts, fades from alpha 1 to 0 over 0.2 s (0.1 s gives 0.5), and
    /// resets to full alpha at the next move. The constructor callback applies the alpha at build
    /// time so the first frame matches.
    /// </summary>
    private static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;
        UITexture uiTexture = null;
        var alpha = 1f;
        var isAnimation = false;

        var builder = new VFGameObjectBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ChessPieceDepth.TopBlur;
        builder.LocalPosition = new VFPosition(0, -75, 0);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TopBlur;
        builder.Update += () =>
        {
            if (!isAnimation && IsAnimationPlay)
            {
                isAnimation = true;
            }

            if (isAnimation)
            {
                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(1 - (timer / 0.2f));
                alpha = progressRate;
                if (IsMove)
                {
                    isAnimation = false;
                    timer = 0;
                    progressRate = 0;
                    alpha = 1f;
                }
            }

            uiTexture.alpha = alpha;
        };
        return builder;
    }

    /// <summary>
    /// Creates one entry's piece. Each frame it re-reads its place from GetChessPiecePosition and
    /// fades near the table's y limits. When scrolling settles on its index, it adds a selected
    /// overlay child that hides this texture through fillAmount.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapDoubtDto doubtDto)
    {
        GameObject piece = null;
        UITexture uiTexture = null;
        var alpha = 0f;

        var chessPiecePosition = GetChessPiecePosition(doubtIndex);
        var position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y, 0f);
        var scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1f);

        var isSelected = false;
        var isVisible = true;

        var builder = new VFGameObjectBuilder(
            gameObject =>
            {
                piece = gameObject;
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
                // Filled type lets fillAmount hide the whole texture later without touching alpha.
                uiTexture.type = UIBasicSprite.Type.Filled;
                uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
            });
        builder.Name = "DoubtPiece" + (doubtIndex + 1);
        builder.Depth = (int)ChessPieceDepth.Doubt1Piece - doubtIndex;
        builder.Texture = doubtDto.ChessPieceOff;
        builder.LocalPosition = position;
        builder.LocalScale = scale;

        // Only entries with an episode name get a shadow child.
        if (!string.IsNullOrEmpty(doubtDto.EpisodeName))
        {
            builder.Children.Add(CreateChessShadowBuilder());
        }

        builder.Update += () =>
        {
            chessPiecePosition = GetChessPiecePosition(doubtIndex);
            position.X = chessPiecePosition.X;
            position.Y = chessPiecePosition.Y;
            scale.x = chessPiecePosition.Magnification;
            scale.y = scale.x;

            // Fades within 5 units of the table's y limits, -109 and -29: y -106.5 gives 0.5 and y
            // -31 gives 0.4. Exactly -109 or -29 gives 0, so pieces on ranks 0, 8 and 10 are
            // hidden.
            if (position.Y < -109f)
            {
                alpha = 0;
            }
            else if (position.Y < -104f)
            {
                alpha = (position.Y - (-109)) / 5;
            }
            else if (position.Y > -29)
            {
                alpha = 0;
            }
            else if (position.Y > -34)
            {
                alpha = ((-29) - position.Y) / 5;
            }
            else
            {
                alpha = 1;
            }


        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        builder.Update += () => uiTexture.alpha = alpha;
        // Builds the overlay once per settle. isSelected blocks repeats, the overlay's IsDestroy
        // removes it at the next move, and AfterDestroy clears isSelected and shows this piece
        // again.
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

            // The callback runs when the overlay reaches full alpha, so the base texture is hidden
            // only after the overlay covers it.
            var selectedBuilder = CreateSelectedChessPieceBuilder(doubtDto.ChessPieceOn, () => isVisible = false);
            selectedBuilder.IsDestroy += () => IsMove;
            selectedBuilder.AfterDestroy += () =>
            {
                isSelected = false;
                isVisible = true;
            };
            selectedBuilder.Create(piece);

            isSelected = true;
        };

        // fillAmount 0 hides the base texture; 1 shows it whole.
        builder.Update += () =>
        {
            uiTexture.fillAmount = isVisible ? 1 : 0;
        };

        return builder;
    }

    /// <summary>
    /// Fades the given texture from 0 to full over 0.07 s, so 0.035 s gives 0.5. Once full, it
    /// calls callback on every later frame, so the callback must tolerate repeats.
    /// </summary>
    private static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        var timer = 0f;
        var progressRate = 0f;
        UITexture uiTexture = null;

        var builder = new VFGameObjectBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = 0;
            });
        builder.NameAndDepth = ChessPieceDepth.SelectedDoubtPiece;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.07f);
            uiTexture.alpha = progressRate;

            if (progressRate == 1)
            {
                callback();
            }
        };

        return builder;
    }

    /// <summary>
    /// Child of a piece, so the (5, -148) offset is relative to that piece and follows its scale.
    /// </summary>
    private static IVFGameObjectBuilder CreateChessShadowBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChessPieceDepth.ChessShadow,
            LocalPosition = new VFPosition(5f, -148, 0f),
            Texture = DoubtTwoStoryMapDoubtPartTexture.ChessShadow,
        };
    }

    /// <summary>
    /// Stands in for a piece on entries with IsClearAnimation. When scrolling settles on its index,
    /// it spawns the clear animation under itself and sets IsAnimationPlay.
    /// </summary>
    private static IVFGameObjectBuilder CreateClearAnimationControlBuilder(int doubtIndex)
    {
        var isSelected = false;

        GameObject obj = null;

        var builder = new VFGameObjectBuilder(
            gameObject => obj = gameObject);
        builder.NameAndDepth = ChessPieceDepth.ClearAnimationController;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        builder.Update += () =>
        {
            if (isSelected)
            {
                return;
            }

            // Each controller clears IsAnimationPlay on every moving frame, so the flag is false
            // during any scroll even if the animation's end event never fired.
            if (IsMove)
            {
                IsAnimationPlay = false;
                return;

            }

            if (doubtIndex != CurrentIndex)
            {
                return;
            }

            var uvfBuilder = CreateClearAnimationBuilder();
            uvfBuilder.IsDestroy += () => IsMove;
            uvfBuilder.AfterDestroy += () =>
            {
                isSelected = false;
            };
            uvfBuilder.Create(obj);

            isSelected = true;
            IsAnimationPlay = true;
        };

        return builder;
    }

    /// <summary>
    /// Plays the short version if the session records that the clear animation already played,
    /// otherwise the full one. The end event clears IsAnimationPlay, letting the select button fade
    /// in, and marks the animation as played.
    /// </summary>
    private static VFPrefabBuilder CreateClearAnimationBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject =>
            {
                var controller = gameObject.GetComponent<DoubtMapClearAnimationController>();
                controller.SetPanelDepth(6);

                if (SessionManager.DoubtTwoStoryMap.IsClearAnimationPlayed)
                {
                    controller.PlayShort();
                }
                else
                {
                    controller.PlayNormal();
                }
        });
        builder.Prefab = new DoubtTwoMapClearPrefab();
        builder.NameAndDepth = ChessPieceDepth.ClearAnimation;
        builder.AddSetting += gameObject =>
        {
            var animation = gameObject.GetComponentInChildren<VFAnimationController>();
            animation.OnAnimationEnd += () =>
            {
                IsAnimationPlay = false;
                SessionManager.DoubtTwoStoryMap.IsClearAnimationPlayed = true;
            };
        };
        return builder;
    }

    /// <summary>
    /// Shows the cusp animation only when settled on the prologue. The child survives the move
    /// until its backward playback ends; AfterDestroy then resets both flags so returning to the
    /// prologue creates it again.
    /// </summary>
    private static IVFGameObjectBuilder CreateCuspAnimationControlBuilder()
    {
        var isCreated = false;
        var isBackwardAnimationEnd = false;

        GameObject obj = null;

        var builder = new VFGameObjectBuilder(
            gameObject => obj = gameObject);
        builder.NameAndDepth = ChessPieceDepth.CuspAnimationController;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        builder.Update += () =>
        {
            if (isCreated)
            {
                return;
            }

            if (IsMove)
            {
                return;
            }

            if (CurrentIndex != (int)IndexPosition.Prologue)
            {
                return;
            }

            isCreated = true;

            Action callback = () => isBackwardAnimationEnd = true;
            var uvfBuilder = CreateCuspAnimationBuilder(callback);
            uvfBuilder.IsDestroy += () => isBackwardAnimationEnd;
            uvfBuilder.AfterDestroy += () =>
            {
                isCreated = false;
                isBackwardAnimationEnd = false;
            };
            uvfBuilder.Create(obj);
        };

        return builder;
    }

    /// <summary>
    /// Starts backward playback once ProgressRate passes 0.1, then reports completion when the
    /// controller stops playing. Each flag lets its step happen once per instance.
    /// </summary>
    private static VFPrefabBuilder CreateCuspAnimationBuilder(Action backWardAnimationEndCallback)
    {
        DoubtTwoStoryMapPrologueCuspAnimationController animation = null;

        var builder = new VFPrefabBuilder(gameObject => animation = gameObject.GetComponent<DoubtTwoStoryMapPrologueCuspAnimationController>());
        builder.Prefab = new DoubtTwoStoryMapPrologueCuspPrefab();
        builder.NameAndDepth = ChessPieceDepth.CuspAnimation;

        var isBackwardAnimationStarted = false;
        var isBackwardAnimationEnded = false;

        builder.Update += () =>
        {
            if (CurrentIndex >= (int)IndexPosition.Prologue && ProgressRate > 0.1f && !isBackwardAnimationStarted)
            {
                animation.PlayBackwards();
                isBackwardAnimationStarted = true;
            }

            if (isBackwardAnimationStarted && !animation.IsAnimationPlaying && !isBackwardAnimationEnded)
            {
                backWardAnimationEndCallback();
                isBackwardAnimationEnded = true;
            }
        };

        return builder;
    }

    /// <summary>
    /// Turns vertical drags into changes of CurrentPosition and, on release, picks a whole entry to
    /// tween to.
    /// </summary>
    private static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        IList<VFPosition> dragPositionList = null;
        IList<float> inertiaList = new List<float>();

        float? startPosition = null;
        var timer = 0f;
        var progressRate = 0f;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.DragField;
        builder.LocalPosition = new VFPosition(0, -20, 0);
        builder.Height = 628;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // Receives the drag's position list while dragging and null when the drag ends. The null
        // case acts only if a drag with two or more points was in progress.
        builder.OnDrag += positionList =>
        {
            //Zero Input
            if (positionList == null)
            {
                if (dragPositionList != null)
                {
                    dragPositionList = null;
                    var num = 0.0f;
					foreach (var element in inertiaList)
                    {
                        num += element;
                    }

					// This is the average speed in chapters per second over the newest samples,
					// scaled by 0.2 and rounded to a whole chapter. Example: an average of 2.0 at
					// CurrentPosition 3.3 gives 3.3 + 0.4 = 3.7, so the target is 4.
					var inertia = num / inertiaList.Count;
                    inertiaList.Clear();
                    var inertiaPosition = inertia * 0.2f;
                    TargetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + inertiaPosition));
                }

                return;
            }

            // A single point gives no movement, and such a drag never sets dragPositionList, so
            // its release is ignored.
            if (positionList.Count < 2)
            {
                return;
            }

            dragPositionList = positionList;
            var y1 = dragPositionList[dragPositionList.Count - 1].Y;
            var y2 = dragPositionList[dragPositionList.Count - 2].Y;
            // Previous y minus newest y, times 0.003. A finger moving from y 200 to y 100 in one
            // frame moves 0.3 entries forward; moving upward goes backward.
            var movePosition = (y2 - y1) * 0.003f;

            CurrentPosition = ClampPosition(CurrentPosition + movePosition);

            // Velocity sample in entries per second; only the newest 10 are kept. dragPositionList
            // is set before the first sample is added, so a handled release always averages at
            // least one sample.
            inertiaList.Add(movePosition / Time.deltaTime);

            if (inertiaList.Count > 10)
            {
                inertiaList.RemoveAt(0);

            }
        };

        // Eases from the position at the first tween frame to TargetPosition over 0.5 s with 1 −
        // (1 − t/0.5)^3, so t 0.25 gives 0.875 and the clamp holds 1 after 0.5 s. A target set
        // mid-tween keeps the existing start and timer.
        builder.Update += () =>
        {
            if (TargetPosition == null)
            {
                return;
            }

            if (startPosition == null)
            {
                startPosition = CurrentPosition;
                Debug.Log("startPosition : " + startPosition);
            }

            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / 0.5f), 3));

            CurrentPosition = CalcProgress(startPosition.Value, TargetPosition.Value, progressRate);
            Debug.Log("CurrentPosition : " + CurrentPosition);

            // Resetting all tween state here lets the next TargetPosition start from its own
            // current position with a fresh timer.
            if (progressRate == 1)
            {
                timer = 0f;
                progressRate = 0;
                startPosition = null;
                TargetPosition = null;
            }
        };

        return builder;
    }

    /// <summary>
    /// Picks buttons for the settled entry: up arrow unless on the last entry, down arrow unless on
    /// the prologue. A clear-animation entry then gets only the select button, and the last entry
    /// gets a mask plus the select button. Others get the read button plus one of these: the
    /// prologue's inert explanation, end and rank buttons if cleared, or the explain-end button.
    /// </summary>
    private static VFPanelBuilder CreateControlPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;

        if (CurrentIndex != DoubtDtoList.Count - 1)
        {
            builder.Children.Add(CreateUpArrowBuilder());
        }

        if (CurrentIndex != (int)IndexPosition.Prologue)
        {
            builder.Children.Add(CreateDownArrowBuilder());
        }

        if (CurrentDto.IsClearAnimation)
        {
            builder.Children.Add(CreateDoubtSelectButtonBuilder());
            return builder;
        }

        if (CurrentIndex == DoubtDtoList.Count - 1)
        {
            builder.Children.Add(CreateMaskPanelBuilder());
            builder.Children.Add(CreateDoubtSelectButtonBuilder());
            return builder;
        }

        builder.Children.Add(CreateReadDoubtButtonBuilder());

        if (CurrentIndex == (int)IndexPosition.Prologue)
        {
            builder.Children.Add(CreateExplainInvalidEndButtonBuilder());
            return builder;
        }
        else if (CurrentDto.IsCleared)
        {
            builder.Children.Add(CreateReadEndButtonBuilder());
            builder.Children.Add(CreateRankButtonBuilder());
        }
        else
        {
            builder.Children.Add(CreateExplainEndButtonBuilder());
            // Play status and the rank question icon appear only for entries in play beyond the
            // first doubt.
            if (CurrentDto.IsPlaying && CurrentIndex != (int)IndexPosition.FirstDoubt)
            {
                builder.Children.Add(CreatePlayStatusBaseBuilder());
                builder.Children.Add(CreateQuestionRankIconButton());
            }
        }

        return builder;
    }

    /// <summary>
    /// Status base at y 164 with the early-clear bonus label as child; the label text comes from
    /// CurrentDto when built.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ControlDepth.PlayStatus,
            LocalPosition = new VFPosition(0, 164, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.PlayStatusBase,
            Children =
            {
                CreateEarlyClearBonusLabelBuilder(),
            },
        };
    }

    private static IVFGameObjectBuilder CreateEarlyClearBonusLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ControlDepth.EarlyClearBonusLabel,
            Position = new VFPosition(64, 150, 0),
            Message = CurrentDto.EarlyClearBonus,
            Height = 32,
            Width = 320,
        };
    }

    private static IVFGameObjectBuilder CreateAppliInsentiveBonusLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ControlDepth.AppliInsentiveBonusLabel,
            Position = new VFPosition(64, 107, 0),
            Message = CurrentDto.AppliInsentiveBonus,
            Height = 32,
            Width = 320,
        };
    }

    /// <summary>
    /// Animates in over 0.5 s with the cubic ease-out: y 0 to 153, scale 0 to 1, alpha 0 to 1.
    /// After arriving, it wiggles around (1, 153) and, once only, creates four end buttons that fly
    /// out to the corners.
    /// </summary>
    private static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        UITexture uiTexture = null;
        var timer = 0f;
        var progressRate = 0f;
        // Starting at -0.5 holds the wiggle at time 0, with zero offset, for the first half second
        // after arrival.
        var wiggleTimer = -0.5f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(1, 0, 0);
        var targetPosition = new VFPosition(1, 153, 0);
        var scale = Vector3.zero;
        var alpha = 0f;
        var HasChildren = false;

        var builder = new VFButtonBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ControlDepth.RankButton;
        builder.LocalPosition = position;
        builder.Texture = CurrentDto.RankImage;

        // A missing rank image logs an error and falls back to a plain texture so the button still
        // builds.
        if (CurrentDto.RankImage == null)
        {
            Debug.LogError("ランクが設定されていません");
            builder.Texture = new VFTexture("whiteBG.png");
        }

        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            StoryMapAchievementBuildHelper.Create(CurrentDto);
        };
        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / 0.5f), 3));
            position.Y = CalcProgress(0, 153, progressRate);
            scale.x = progressRate;
            scale.y = scale.x;
            alpha = progressRate;

            if (progressRate < 1)
            {
                return;
            }

            position = Wiggle(targetPosition, wiggleDto, wiggleTimer < 0 ? 0 : wiggleTimer);
            wiggleTimer += Time.deltaTime;

            if (HasChildren)
            {
                return;
            }

            var newIcon = CreateEndButtonBuilder((CurrentDto.IsTrueEndRelease) ? StoryMapDoubtPartTexture.TrueEndButtonOn : StoryMapDoubtPartTexture.TrueEndButtonOff,
                targetPosition,
                new VFPosition(-175, 229, 0)
            );
            // Built on the rank button's parent, not on the button, so the end buttons are
            // siblings and do not inherit its scale.
            newIcon.Create(builder.Parent);

            newIcon = CreateEndButtonBuilder((CurrentDto.IsSecretEndRelease) ? StoryMapDoubtPartTexture.SecretEndButtonOn : StoryMapDoubtPartTexture.SecretEndButtonOff,
                targetPosition,
                new VFPosition(-175, 107, 0)
            );
            newIcon.Create(builder.Parent);

            newIcon = CreateEndButtonBuilder((CurrentDto.IsLoveEndRelease) ? StoryMapDoubtPartTexture.LoveEndButtonOn : StoryMapDoubtPartTexture.LoveEndButtonOff,
                targetPosition,
                new VFPosition(174, 229, 0)
            );
            newIcon.Create(builder.Parent);

            newIcon = CreateEndButtonBuilder((CurrentDto.IsDameoEndRelease) ? DoubtTwoStoryMapDoubtPartTexture.DamemberEndButtonOn : DoubtTwoStoryMapDoubtPartTexture.DamemberEndButtonOff,
                targetPosition,
                new VFPosition(174, 107, 0)
            );
            newIcon.Create(builder.Parent);

            HasChildren = true;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        // Alpha below 0.8 is drawn as 0, so the button pops in late in the ease; progress reaches
        // 0.8 at about 0.21 s.
        builder.Update += () => uiTexture.alpha = (alpha < 0.8f) ? 0 : alpha;
		return builder;
    }

    /// <summary>
    /// Moves from startPosition to targetPosition with the 0.5 s cubic ease-out, then wiggles
    /// around the target with its own random settings. Clicking opens the end view for CurrentIndex
    /// at click time.
    /// </summary>
    private static IVFGameObjectBuilder CreateEndButtonBuilder(IVFTexture texture, VFPosition startPosition, VFPosition targetPosition)
    {
        UITexture uiTexture = null;
        var timer = 0f;
        var progressRate = 0f;
        var wiggleTimer = 0f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(startPosition.X, startPosition.Y, 0f);
        var alpha = 0f;

        var builder = new VFButtonBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ControlDepth.EndButton;
        builder.Texture = texture;
        builder.LocalPosition = position;
        builder.OnClick += () => DoubtTwoStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        builder.SE = ResourceSE.SE_01;
        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / 0.5f), 3));
            position.X = CalcProgress(startPosition.X, targetPosition.X, progressRate);
            position.Y = CalcProgress(startPosition.Y, targetPosition.Y, progressRate);
            alpha = progressRate;

            if (progressRate < 1)
            {
                return;
            }

            position = Wiggle(targetPosition, wiggleDto, wiggleTimer);
            wiggleTimer += Time.deltaTime;
        };
        builder.UpdatePosition += () => position;
        builder.Update += () => uiTexture.alpha = (alpha < 0.8f) ? 0 : alpha;

        return builder;
    }

    private static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChessPieceDepth.ReadButtonBackground,
            LocalPosition = new VFPosition(0, -282, 0),
            Texture = StoryMapDoubtPartTexture.ReadBackground,
        };
    }

    /// <summary>
    /// Waits while IsAnimationPlay, then fades in over 0.5 s. On the frame it reaches full alpha,
    /// it releases the mask and may open follow-up popups; later frames return at the progressRate
    /// check, so that block runs once per button.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtSelectButtonBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;
        UITexture uiTexture = null;
        var alpha = 0f;

        var builder = new VFButtonBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(0, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.DoubtSelectButton;
        builder.SE = ResourceSE.SE_01;
        builder.Disabled = Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            Scene.SelectDoubt.Move();
        };
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                return;
            }

            if (progressRate == 1)
            {
                return;
            }
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.5f);
            uiTexture.alpha = progressRate;

            if (progressRate == 1)
            {
                IsMaskDestroy = true;
                // The entry-popup flag is checked before the love-part flag. The love-part branch
                // opens the tutorial only from its popup's callback, and each branch clears the
                // flags it consumed.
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
    /// End view for a cleared entry, with a new icon when it has an unread ending.
    /// </summary>
    private static IVFGameObjectBuilder CreateReadEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.ReadEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () => DoubtTwoStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        if (CurrentDto.HasUnreadEnd)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ControlDepth.NewIcon,
            Position = new VFPosition(-163, -266, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.EndNewIcon,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateExplainEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.ExplainEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () => DoubtTwoStoryMapDoubtEndExplainBuildHelper.Create();
        return builder;
    }

    /// <summary>
    /// A plain object rather than a button, so on the prologue this spot shows an explanation with
    /// no click action.
    /// </summary>
    private static IVFGameObjectBuilder CreateExplainInvalidEndButtonBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            Name = "InvalidEndExplanationButton",
            LocalPosition = new VFPosition(-104, -293, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.InvalidEndExplanation,
        };
    }

    /// <summary>
    /// The prologue shows a free icon and is always enabled; other entries show read/total chapters
    /// and are enabled only when IsPlayable.
    /// </summary>
    private static IVFGameObjectBuilder CreateReadDoubtButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadDoubtButton;
        builder.LocalPosition = new VFPosition(105, -293, 0);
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
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
            {
                StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15WaitTriggerNext);
            }

            // Starts directly when the entry is in play, or not cleared but playable. Otherwise it
            // asks for confirmation with the episode name before starting.
            if (CurrentDto.IsPlaying)
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
                return;
            }

            if (!CurrentDto.IsCleared && CurrentDto.IsPlayable)
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
                return;
            }

            var message = new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName));
            StoryMapDoubtAttentionBuildHelper.Create(
                    message,
                    () =>
                    {
                        StoryManager.SelectStoryStart(CurrentDto.StoryId);
                    });
        };
        builder.IsEnabled += () =>
        {
            if (CurrentIndex == (int)IndexPosition.Prologue)
            {
                return true;
            }

            return CurrentDto.IsPlayable;
        };

        // During TD15, the tutorial's arrow step is given this click handler so it can trigger the
        // same action.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, builder.OnClick);
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateChapterProgressLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ControlDepth.ChapterProgressLabel,
            LocalPosition = new VFPosition(27.5f, -11.5f, 0f),
            Message = new VFMessage(string.Concat(CurrentDto.ReadChapter, " / ", CurrentDto.TotalChapter)),
        };
    }

    private static IVFGameObjectBuilder CreateReadFreeIconBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ControlDepth.FreeIcon,
            LocalPosition = new VFPosition(82, 28, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.FreeIcon,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;
        // Truncates after clamping, so a settled 2.0 targets 3 and the last entry stays put. The
        // tutorial reuses this same action.
        Action MoveNextDoubt = () => TargetPosition = (int)ClampPosition(CurrentPosition + 1);

        var builder = new VFButtonBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ControlDepth.UpArrow;
        builder.LocalPosition = new VFPosition(-210, -100, 0);
        builder.Texture = StoryMapDoubtPartTexture.UpArrow;
        builder.OnClick += () => MoveNextDoubt();

        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetExecuteAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, MoveNextDoubt);
        }

        // Hidden while a clear animation plays, shown otherwise; the initial alpha 0 lasts only
        // until the first Update.
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
            }
            else
            {
                uiTexture.alpha = 1;
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;
        var builder = new VFButtonBuilder(
            gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = alpha;
            });
        builder.NameAndDepth = ControlDepth.DownArrow;
        builder.LocalPosition = new VFPosition(-210, -200, 0);
        builder.Texture = StoryMapDoubtPartTexture.DownArrow;
        // Same as the up arrow but one entry back; at 0 the clamp keeps the target at 0.
        builder.OnClick += () => TargetPosition = (int)ClampPosition(CurrentPosition - 1);

        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
            }
            else
            {
                uiTexture.alpha = 1;
            }
        };
        return builder;
    }

    /// <summary>
    /// Sets the story's episode id, runs the achievement request, and in its callback sets the id
    /// again before opening the end info view.
    /// </summary>
    private static VFButtonBuilder CreateQuestionRankIconButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.RankQuestionIcon;
        builder.LocalPosition = new VFPosition(-102, 157, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton;
        builder.OnClick += () =>
        {
            SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;

            Action<AchievementDto> callback = dto =>
            {
                SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;
                DoubtPartEndInfoBuildHelper.CreateFromStoryMap();
            };

            var dao = new AchievementDao(callback);
            dao.Execute();
        };

        return builder;
    }

    /// <summary>
    /// Prefers the map-specific episode id over the story's, and clears the map id so it applies
    /// once. The first entry with a matching EpisodeId becomes CurrentPosition; with no match, the
    /// static value from the last Create remains.
    /// </summary>
    private static void InitCurrentPosition()
    {
        var id = SessionManager.DoubtTwoStoryMap.EpisodeId.HasValue
            ? SessionManager.DoubtTwoStoryMap.EpisodeId.Value
            : SessionManager.Story.EpisodeId;

        SessionManager.DoubtTwoStoryMap.EpisodeId = null;

        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            var dto = DoubtDtoList[i];

            if (id == dto.EpisodeId)
            {
                CurrentPosition = i;
                break;
            }
        }
    }

    /// <summary>
    /// Shows the end popup once per flag set, for the selected entry. When the popup's callback
    /// runs, it sets TargetPosition to the next entry, clamped at the last.
    /// </summary>
    private static void InitEndPopup()
    {
        if (!SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup)
        {
            return;
        }

        SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = false;
		DoubtTwoStoryMapDoubtEndBuildHelper.Create(CurrentIndex, () => TargetPosition = (int)ClampPosition(CurrentPosition + 1));
    }

    /// <summary>
    /// Keeps positions between 0 and the last index.
    /// </summary>
    private static float ClampPosition(float position)
    {
        return Mathf.Clamp(position, (int)IndexPosition.Prologue, DoubtDtoList.Count - 1);
    }

    /// <summary>
    /// Places an entry relative to CurrentPosition in half-entry steps. Entry 3 at 2.25 gives
    /// baseDiff 1.5 and rows 4 and 6 of the right column, halfway between them, so x 84 and y
    /// -48.5. The selected entry sits on row 2; half an entry behind clamps to row 0, and two
    /// entries ahead clamps to row 10.
    /// </summary>
    private static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        var baseDiff = (doubtIndex - CurrentPosition) * 2;
        var floorDiff = Mathf.FloorToInt(baseDiff);
        var ceilDiff = Mathf.CeilToInt(baseDiff);
        var progressRate = baseDiff - floorDiff;
        var floorPosition = Mathf.Clamp((floorDiff * 2) + 2, (int)IndexPosition.Prologue, 10);
        var ceilPosition = Mathf.Clamp((ceilDiff * 2) + 2, (int)IndexPosition.Prologue, 10);

        int left;

        // Entries 9 and up use the centre column; below that, odd entries go right and even ones
        // go left.
        if (doubtIndex >= 9)
        {
            left = 0;
        }
        else if (doubtIndex % 2 == 1)
        {
            left = 1;
        }
        else
        {
            left = -1;
        }

        var floorPos = ChessBoardPosition[new Vector2(left, floorPosition)];
        var ceilPos = ChessBoardPosition[new Vector2(left, ceilPosition)];
        var x = CalcProgress(floorPos.X, ceilPos.X, progressRate);
        var y = CalcProgress(floorPos.Y, ceilPos.Y, progressRate);
        var magnification = CalcProgress(floorPos.Magnification, ceilPos.Magnification, progressRate);

        return new ChessPiecePosition(x, y, magnification);
    }

    /// <summary>
    /// Linear interpolation, so CalcProgress(0, 153, 0.5) is 76.5; rates are not clamped here.
    /// </summary>
    private static float CalcProgress(float current, float forward, float progressRate)
    {
        return current + ((forward - current) * progressRate);
    }

    /// <summary>
    /// Goal scale is 1 at entry 11 and changes by 1.15^2 per entry away from it, interpolated
    /// during a move; entry 10 gives about 0.756.
    /// </summary>
    private static float CalcGoalMagnification()
    {
        var currentMagnification = Mathf.Pow(SquareMagnification, (CurrentIndex - 11) * 2);
        var forwardMagnification = Mathf.Pow(SquareMagnification, (ForwardIndex - 11) * 2);

        return CalcProgress(currentMagnification, forwardMagnification, ProgressRate);
    }

    /// <summary>
    /// Rank 2, the selected row, gives 1; each rank lower multiplies by 1.15, and each rank higher
    /// divides by it.
    /// </summary>
    private static float CalcPieceMagnification(int rankIndex)
    {
        var power = 2 - rankIndex;

        return Mathf.Pow(SquareMagnification, power);
    }

    /// <summary>
    /// Offsets basePosition on each axis by its own sine sum, using that axis's time factor; z is
    /// always 0.
    /// </summary>
    private static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        var x = Wiggle(dto.freqX, dto.ampX, dto.octavesX, dto.ampMultX, time * dto.timeMagX);
        var y = Wiggle(dto.freqY, dto.ampY, dto.octavesY, dto.ampMultY, time * dto.timeMagY);

        return new VFPosition(basePosition.X + x, basePosition.Y + y, 0);
    }

    /// <summary>
    /// Sum of two sines, so the offset never exceeds |amp| + |ampMult|, about 5.5 units with the
    /// WiggleDto values.
    /// </summary>
    private static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        var thisLevelWiggle = amp * Mathf.Sin(2 * Mathf.PI * freq * time);
        var nextLevelWiggle = ampMult * Mathf.Sin(2 * Mathf.PI * octaves * time);
        return thisLevelWiggle + nextLevelWiggle;
    }

    /// <summary>
    /// Panel with a display-sized mask. Its IsDestroy reads IsMaskDestroy, which stays true after
    /// the select button fades in until the next Create.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.PopupMask;
        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => IsMaskDestroy;
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
        };
    }

    /// <summary>
    /// Fixed place and scale of a piece or table row. The shorter constructors set x to 0, or copy
    /// y and scale with a new x.
    /// </summary>
    private class ChessPiecePosition
    {
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Magnification { get; private set; }

        public ChessPiecePosition(float x, float y, float magnification)
        {
            this.X = x;
            this.Y = y;
            this.Magnification = magnification;
        }
        public ChessPiecePosition(float y, float magnification) : this(0, y, magnification) { }
        public ChessPiecePosition(ChessPiecePosition position, float x) : this(x, position.Y, position.Magnification) { }
    }

    /// <summary>
    /// Random wiggle settings, one set per button. Each property read draws a new random value, so
    /// every field gets its own factor in [0.8, 1.0] and each amplitude its own sign.
    /// </summary>
    private class WiggleDto
    {
        private static float RandomMagnification { get { return UnityEngine.Random.Range(0.8f, 1.0f); } }
        private static float RandomSign { get { return UnityEngine.Random.value > 0.5f ? 1.0f : -1.0f; } }

        public readonly float freqX = 0.3f * RandomMagnification;
        public readonly float ampX = 5f * RandomMagnification * RandomSign;
        public readonly float octavesX = 1f * RandomMagnification;
        public readonly float ampMultX = 0.5f * RandomMagnification * RandomSign;
        /// <summary>
        /// X time runs 1.2 times faster than Y before randomising, so the two axes drift out of
        /// phase.
        /// </summary>
        public readonly float timeMagX = 1.2f * RandomMagnification;
        public readonly float freqY = 0.3f * RandomMagnification;
        public readonly float ampY = 5f * RandomMagnification * RandomSign;
        public readonly float octavesY = 1f * RandomMagnification;
        public readonly float ampMultY = 0.5f * RandomMagnification * RandomSign;
        public readonly float timeMagY = 1f * RandomMagnification;
    }
}
