/*
 * Builds and animates the doubt-part story map screen: a clipped chess board, one piece per entry
 * of the session's doubt list, a goal image, a drag field and a control panel of buttons, all as
 * VF builders whose Update callbacks run every frame. Scrolling state lives in the static
 * CurrentPosition, a float from 0 to the last list index. Drags, arrows and popup callbacks write
 * CurrentPosition or TargetPosition, and the drag field's Update tweens CurrentPosition toward
 * TargetPosition. Each chess piece, the board and the goal take their position and scale from
 * CurrentPosition every frame, while the control panel and the selected-piece overlay exist only
 * while CurrentPosition is a whole number. IsAnimationPlay and IsMaskDestroy are shared flags that
 * tie the clear animation to the goal, blur, arrows and buttons, and Create resets them and picks
 * the starting position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapDoubtPartBuildHelper
{
    /// <summary>
    /// In these depth enums a member's integer value serves as a depth, as the direct cast for
    /// piece depths below shows, so reordering members changes layering.
    /// </summary>
    private enum BackgroundDepth
    {
        Background,
    }

    private enum ChessBoardDepth
    {
        ChessBoard,
    }

    /// <summary>
    /// Values run from 0 upward, with Doubt1Piece at 17. Pieces take Doubt1Piece minus their index,
    /// so index 0 gets 17, index 8 gets Doubt9Piece (9), and later indices fall onto the Dummy
    /// values 8, 7 and below.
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

    /// <summary>
    /// ReadEndButton (0) is also used by the explain-end, doubt-select and next-story buttons and
    /// by the mask, and EndButton is shared by all four ending buttons.
    /// </summary>
    private enum ControlDepth
    {
        ReadEndButton,
        NewIcon,
        ReadDoubtButton,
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
    }

    /// <summary>
    /// An immutable slot, holding a position plus a scale. The two-argument constructor makes a
    /// centred slot, and the copy constructor keeps a row's Y and Magnification while replacing X.
    /// </summary>
    private class ChessPiecePosition
    {
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Magnification { get; private set; }

        public ChessPiecePosition(float x, float y, float magnification)
        {
            X = x;
            Y = y;
            Magnification = magnification;
        }

        public ChessPiecePosition(float y, float magnification) : this(0f, y, magnification) { }

        public ChessPiecePosition(ChessPiecePosition position, float x) : this(x, position.Y, position.Magnification) { }
    }

    /// <summary>
    /// Holds random motion parameters for one wiggling button. Every field initializer reads
    /// RandomMagnification again, so each factor is an independent draw in [0.8, 1], and each
    /// amplitude gets its own random sign. Before scaling, the main sway has a period of about 3.3
    /// s and an amplitude of up to 5 units, and the second term adds up to 0.5 units at about one
    /// cycle per second.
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

        static float RandomMagnification { get { return UnityEngine.Random.Range(0.8f, 1f); } }
        static float RandomSign { get { return UnityEngine.Random.value > 0.5f ? 1f : -1f; } }
    }

    /// <summary>
    /// Board zoom over one row step. It equals 1.15 squared, the same ratio CalcPieceMagnification
    /// gives between rank 0 and rank 2, so the board's looping zoom matches how much the pieces
    /// grow.
    /// </summary>
    static readonly float ForwardMagnification;

    /// <summary>
    /// Scroll position in doubt-list index units, kept between 0 and Count-1 by ClampPosition. The
    /// integer part is the shown doubt and the fraction is how far the view has moved toward the
    /// next one. Example: 3.25 gives CurrentIndex 3, ForwardIndex 4 and ProgressRate 0.25.
    /// </summary>
    static float CurrentPosition;
    /// <summary>
    /// Whole-number destination for the drag field's tween, where null means no tween is running.
    /// It is set by drag release, the arrows, the end-popup callback and the entry-popup flag, and
    /// cleared when the tween finishes.
    /// </summary>
    static int? TargetPosition;

    /// <summary>
    /// Scale ratio between neighbouring board rows. Piece and goal scales are powers of it.
    /// </summary>
    const float SquareMagnification = 1.15f;

    static int CurrentIndex { get { return Mathf.FloorToInt(CurrentPosition); } }
    static int ForwardIndex { get { return Mathf.CeilToInt(CurrentPosition); } }
    /// <summary>
    /// Fractional part of CurrentPosition. Because CurrentPosition is only ever set from clamped
    /// values or interpolations between them, it stays non-negative and this remainder stays in [0,
    /// 1).
    /// </summary>
    static float ProgressRate { get { return CurrentPosition % 1; } }

    static IList<StoryMapDoubtDto> DoubtDtoList { get { return SessionManager.StoryMap.DoubtDtoList; } }
    static StoryMapDoubtDto CurrentDto { get { return DoubtDtoList[CurrentIndex]; } }

    /// <summary>
    /// True whenever CurrentPosition has a fraction. While it holds, the control panel, the
    /// selected overlay, the open goal and the clear animation all destroy themselves.
    /// </summary>
    static bool IsMove { get { return CurrentIndex != ForwardIndex; } }

    /// <summary>
    /// Set while a clear animation plays. It swaps the goal to its open image, starts the top blur
    /// fade, hides the arrows and pauses the fade-in of the bottom buttons. It is cleared when the
    /// animation ends or, through the controller, when the view moves.
    /// </summary>
    static bool IsAnimationPlay;
    /// <summary>
    /// Raised once the doubt-select button finishes fading in, at which point the mask panel
    /// destroys itself. Create lowers it again.
    /// </summary>
    static bool IsMaskDestroy;

    /// <summary>
    /// Row table keyed by even rank 0 to 10, giving the screen Y and piece scale for each row.
    /// Ranks 8 and 10 share Y -29 and differ only in scale.
    /// </summary>
    static readonly Dictionary<int, ChessPiecePosition> ChessBoardY;

    /// <summary>
    /// Slot table keyed by (file, rank). Files -1 and 1 are the left and right columns, which
    /// narrow toward the far rows, and file 0 is the centre. GetChessPiecePosition only produces
    /// even ranks clamped to 0..10, so its lookups always hit one of these 18 keys.
    /// </summary>
    static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition;

    static StoryMapDoubtPartBuildHelper()
    {
        ForwardMagnification = 1.3225f;
        // Scales come from CalcPieceMagnification: rank 0 is 1.3225, rank 2 is 1 and rank 10 is
        // about 0.327.
        ChessBoardY = new Dictionary<int, ChessPiecePosition>()
        {
            { 0, new ChessPiecePosition(-109, CalcPieceMagnification(0)) },
            { 2, new ChessPiecePosition(-79, CalcPieceMagnification(2)) },
            { 4, new ChessPiecePosition(-57.5f, CalcPieceMagnification(4)) },
            { 6, new ChessPiecePosition(-39.5f, CalcPieceMagnification(6)) },
            { 8, new ChessPiecePosition(-29, CalcPieceMagnification(8)) },
            { 10, new ChessPiecePosition(-29, CalcPieceMagnification(10)) },
        };
        ChessBoardPosition = new Dictionary<Vector2, ChessPiecePosition>()
        {
            { new Vector2(-1, 0), new ChessPiecePosition(ChessBoardY[0], -168f) },
            { new Vector2(-1, 2), new ChessPiecePosition(ChessBoardY[2], -125.5f) },
            { new Vector2(-1, 4), new ChessPiecePosition(ChessBoardY[4], -96f) },
            { new Vector2(-1, 6), new ChessPiecePosition(ChessBoardY[6], -72f) },
            { new Vector2(-1, 8), new ChessPiecePosition(ChessBoardY[8], -51.5f) },
            { new Vector2(-1, 10), new ChessPiecePosition(ChessBoardY[10], -48.5f) },

            { new Vector2(0, 0), new ChessPiecePosition(ChessBoardY[0], 0f) },
            { new Vector2(0, 2), new ChessPiecePosition(ChessBoardY[2], 0f) },
            { new Vector2(0, 4), new ChessPiecePosition(ChessBoardY[4], 0f) },
            { new Vector2(0, 6), new ChessPiecePosition(ChessBoardY[6], 0f) },
            { new Vector2(0, 8), new ChessPiecePosition(ChessBoardY[8], 0f) },
            { new Vector2(0, 10), new ChessPiecePosition(ChessBoardY[10], 0f) },

            { new Vector2(1, 0), new ChessPiecePosition(ChessBoardY[0], 168f) },
            { new Vector2(1, 2), new ChessPiecePosition(ChessBoardY[2], 125.5f) },
            { new Vector2(1, 4), new ChessPiecePosition(ChessBoardY[4], 96f) },
            { new Vector2(1, 6), new ChessPiecePosition(ChessBoardY[6], 72f) },
            { new Vector2(1, 8), new ChessPiecePosition(ChessBoardY[8], 51.5f) },
            { new Vector2(1, 10), new ChessPiecePosition(ChessBoardY[10], 48.5f) },
        };
    }

    /// <summary>
    /// Resets the shared statics and builds the root. InitCurrentPosition must run before
    /// InitEndPopup because the popup reads CurrentIndex. The statics persist between calls, so
    /// without these resets an old animation or mask flag would carry into a new screen.
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {
        InitCurrentPosition();

        IsAnimationPlay = false;
        IsMaskDestroy = false;

        if ((int)SessionManager.UserStatus.RegStep > 150)
        {
            // 投稿済みの場合はゲーム終了後の回収だけをチェック.
            InitEndPopup();
        }

        // parent is filled in when the root object is created, and hasControl records whether a
        // control panel currently exists. Both are captured by the Update lambdas below.
        GameObject parent = null;
        var hasControl = false;

        var root = new VFGameObjectBuilder(gameObject => { parent = gameObject; });
        root.Name = "DoubtParent";
        root.Children.Add(CreateBackgroundBuilder());
        root.Children.Add(CreateChessBoardPanelBuilder());
        root.Children.Add(CreateChessPiecePanelBuilder());

        #region チュートリアル.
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
        #endregion

        // Builds a control panel whenever the view rests on a whole index and none exists. The
        // panel destroys itself as soon as movement starts, and its AfterDestroy clears hasControl
        // so the next stop builds a fresh panel for the new CurrentDto.
        root.Update += () =>
        {
            if (hasControl) { return; }
            if (IsMove) { return; }

            var builder = CreateControlPanelBuilder();
            builder.IsDestroy += () => { return IsMove; };
            builder.AfterDestroy += () => { hasControl = false; };
            builder.Create(parent);
            hasControl = true;
        };

        // While IsFromDoubtTwoEntryPopup stays set, this re-aims the tween one step ahead every
        // frame; the int cast truncates, so from 2.4 it aims at 3. In this file the flag is
        // cleared by the doubt-select button when its fade completes.
        root.Update += () =>
        {
            if (SessionManager.StoryMap.IsFromDoubtTwoEntryPopup)
            {
                TargetPosition = (int)ClampPosition(CurrentPosition + 1);
            }
        };

        return root;
    }

    /// <summary>
    /// Fixed background texture placed above the board. It has no Update and does not move.
    /// </summary>
    static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = BackgroundDepth.Background;
        builder.LocalPosition = new VFPosition(0, 104, 0);
        builder.Texture = StoryMapDoubtPartTexture.Background;
        return builder;
    }

    /// <summary>
    /// Clips the board to a strip as wide as the display and 270 high, centred 207 below the
    /// parent. Zero softness gives a hard edge, which hides the board's overflow while it zooms.
    /// </summary>
    static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessBoard;
        builder.LocalPosition = new VFPosition(0, -207, 0);

        builder.Children.Add(CreateChessBoardBuilder());

        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            panel.baseClipRegion = new Vector4(0, 0, ScreenUtil.DisplayWidth, 270);
        };

        return builder;
    }

    /// <summary>
    /// Fakes continuous travel. Over each half doubt step (one board row), the board zooms from 1
    /// to ForwardMagnification and slides down 70, then snaps back. Example: ProgressRate 0.25
    /// doubles to 0.5, giving a scale of about 1.16 and Y -35; at ProgressRate 0.5 the rate wraps
    /// to 0 and the board returns to its start.
    /// </summary>
    static IVFGameObjectBuilder CreateChessBoardBuilder()
    {
        var scale = 1f;

        var position = new VFPosition(0, 0, 0);

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChessBoardDepth.ChessBoard;
        builder.Texture = StoryMapDoubtPartTexture.ChessBoard;
        builder.LocalScale = new Vector3(scale, scale, scale);

        // scale and position are captured locals: this Update computes them, and UpdatePosition
        // and UpdateScale hand them out.
        builder.Update += () =>
        {
            var progressRate = ProgressRate * 2 % 1;

            scale = CalcProgress(1, ForwardMagnification, progressRate);
            position.Y = -70 * progressRate;
        };

        builder.UpdatePosition = () => { return position; };
        builder.UpdateScale = () => { return new Vector3(scale, scale, 1); };

        return builder;
    }

    /// <summary>
    /// Adds one child per doubt entry in list order. Entries flagged IsClearAnimation get a
    /// clear-animation controller instead of a piece, so their slot shows no piece texture. The
    /// blur, read background, drag field and goal are added around the pieces, and the panel clips
    /// to display width by 640, centred 26 below its origin.
    /// </summary>
    static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessPiece;

        builder.Children.Add(CreateTopBlurBuilder());

        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            var doubtDto = DoubtDtoList[i];
            if (doubtDto.IsClearAnimation)
            {
                builder.Children.Add(CreateClearAnimationControlBuilder(i));
            }
            else
            {
                builder.Children.Add(CreateChessPieceBuilder(i, doubtDto));
            }
        }

        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());
        builder.Children.Add(CreateGoalBuilder());

        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            panel.baseClipRegion = new Vector4(0, -26, ScreenUtil.DisplayWidth, 640);
        };

        return builder;
    }

    /// <summary>
    /// The goal is at full size when CurrentIndex reaches 9 and shrinks by 1.15 squared per index
    /// before that. Its Y shifts by half the change in height of a 572-high box; for example, at
    /// magnification 0.5 Y is 207 - 143 = 64.
    /// </summary>
    static IVFGameObjectBuilder CreateGoalBuilder()
    {
        var magnification = CalcGoalMagnification();

        var position = new VFPosition(0, 207 + (572 * magnification - 572) / 2, 0);

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChessPieceDepth.Goal;
        builder.LocalPosition = position;
        builder.LocalScale = new Vector3(magnification, magnification, 1);
        builder.Texture = StoryMapDoubtPartTexture.Goal;

        builder.Update += () => { magnification = CalcGoalMagnification(); };
        builder.UpdatePosition = () =>
        {
            position.Y = 207 + (572 * magnification - 572) / 2;
            return position;
        };
        builder.UpdateScale = () => { return new Vector3(magnification, magnification, 1); };

        // The goal and the open goal replace each other under the same parent. This one is
        // destroyed while a clear animation plays and creates the open image, and the open one is
        // destroyed on movement and recreates this one, so the two alternate.
        builder.IsDestroy += () => { return IsAnimationPlay; };
        builder.AfterDestroy += () =>
        {
            var goalOpenBuilder = CreateGoalOpenBuilder();
            goalOpenBuilder.Create(builder.Parent);
        };

        return builder;
    }

    /// <summary>
    /// Mirror of CreateGoalBuilder with the open texture and the opposite destroy condition.
    /// </summary>
    static IVFGameObjectBuilder CreateGoalOpenBuilder()
    {
        var magnification = CalcGoalMagnification();

        var position = new VFPosition(0, 207 + (572 * magnification - 572) / 2, 0);

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChessPieceDepth.Goal;
        builder.LocalPosition = position;
        builder.LocalScale = new Vector3(magnification, magnification, 1);
        builder.Texture = StoryMapDoubtPartTexture.GoalOpen;

        builder.Update += () => { magnification = CalcGoalMagnification(); };
        builder.UpdatePosition = () =>
        {
            position.Y = 207 + (572 * magnification - 572) / 2;
            return position;
        };
        builder.UpdateScale = () => { return new Vector3(magnification, magnification, 1); };

        builder.IsDestroy += () => { return IsMove; };
        builder.AfterDestroy += () =>
        {
            var goalBuilder = CreateGoalBuilder();
            goalBuilder.Create(builder.Parent);
        };

        return builder;
    }

    /// <summary>
    /// Once IsAnimationPlay turns on, the blur fades from alpha 1 to 0 over 0.2 s (alpha 0.5 at 0.1
    /// s) and stays hidden until movement starts, which restores full alpha. If the animation ends
    /// without movement, it stays faded.
    /// </summary>
    static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;
        
        var alpha = 1f;

        var isAnimation = false;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ChessPieceDepth.TopBlur;
        builder.LocalPosition = new VFPosition(0, -75, 0);
        builder.Texture = StoryMapDoubtPartTexture.TopBlur;

        builder.Update += () =>
        {
            // Latches the start, so the fade continues even if IsAnimationPlay drops partway
            // through.
            if (!isAnimation && IsAnimationPlay)
            {
                isAnimation = true;
            }

            if (isAnimation)
            {

                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(1 - timer / 0.2f);
                alpha = progressRate;

                if (IsMove)
                {

                    isAnimation = false;
                    timer = 0;
                    progressRate = 0;
                    alpha = 1;

                }

            }

            uiTexture.alpha = alpha;
        };
        return builder;
    }

    /// <summary>
    /// Builds a piece for one non-clear doubt entry, using its off texture. Position, scale and
    /// alpha are captured locals recomputed in Update and read back by UpdatePosition and
    /// UpdateScale. When the view rests on this index, a child overlay with the on texture fades in
    /// and then hides this piece through fillAmount.
    /// </summary>
    static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapDoubtDto doubtDto)
    {
        GameObject piece = null;

        UITexture uiTexture = null;

        var alpha = 0f;

        var chessPiecePosition = GetChessPiecePosition(doubtIndex);

        var position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y, 0);

        var scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1);

        var isSelected = false;
        var isVisible = true;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            piece = gameObject;

            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
            // The Filled type lets fillAmount switch the piece fully on or off without touching
            // alpha, which belongs to the edge fade.
            uiTexture.type = UIBasicSprite.Type.Filled;
            uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
        });

        builder.Name = "DoubtPiece" + (doubtIndex + 1);
        // Index 0 gets Doubt1Piece (17) and each later index is one lower, so later pieces get
        // lower depths than earlier ones.
        builder.Depth = (int)ChessPieceDepth.Doubt1Piece - doubtIndex;
        builder.Texture = doubtDto.ChessPieceOff;
        builder.LocalPosition = position;
        builder.LocalScale = scale;

        builder.Update += () =>
        {
            chessPiecePosition = GetChessPiecePosition(doubtIndex);

            position.X = chessPiecePosition.X;
            position.Y = chessPiecePosition.Y;

            scale.x = chessPiecePosition.Magnification;
            scale.y = scale.x;
            
            // Fades pieces near both ends of the row range. Y below -104 or above -34 ramps
            // linearly to 0 at -109 and -29, the clamped extremes, so pieces parked on the nearest
            // or farthest row are invisible. Example: Y -106.5 gives alpha 0.5.
            if (position.Y < -109)
            {
                alpha = 0f;
            }
            else if (position.Y < -104)
            {
                alpha = (position.Y - -109) / 5;
            }
            else if (position.Y > -29)
            {
                alpha = 0f;
            }
            else if (position.Y > -34)
            {
                alpha = (-29 - position.Y) / 5;
            }
            else
            {
               alpha = 1f;
            }
        };

        builder.UpdatePosition = () => { return position; };
        builder.UpdateScale = () => { return scale; };

        builder.Update += () => { uiTexture.alpha = alpha; };
        // Spawns the selected overlay once when the view rests on this index, and isSelected
        // blocks repeats. The overlay is destroyed on movement, and its AfterDestroy re-arms the
        // spawn and makes this piece visible again.
        builder.Update += () =>
        {
            if (isSelected) { return; }
            if (IsMove) { return; }

            if (doubtIndex != CurrentIndex) { return; }
            var selectedBuilder = CreateSelectedChessPieceBuilder(doubtDto.ChessPieceOn, () => { isVisible = false; });

            selectedBuilder.IsDestroy += () => { return IsMove; };
            selectedBuilder.AfterDestroy += () =>
            {
                isSelected = false;
                isVisible = true;
            };
            selectedBuilder.Create(piece);
            isSelected = true;
        };
        builder.Update += () => { uiTexture.fillAmount = isVisible ? 1 : 0; };

        return builder;
    }

    /// <summary>
    /// A child overlay at the parent piece's origin. Its alpha climbs to 1 over 0.07 s, and from
    /// then on the callback runs every frame, each time hiding the base piece.
    /// </summary>
    static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;

        var builder = new VFGameObjectBuilder(gameObject =>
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

            if (progressRate == 1) { callback(); }
        };

        return builder;
    }

    /// <summary>
    /// Without DoubtPartClearAnimationFlag this returns a builder with no name, depth or Update
    /// set, so no clear animation starts for the entry.
    /// </summary>
    static IVFGameObjectBuilder CreateClearAnimationControlBuilder(int doubtIndex)
    {
        var isSelected = false;

        GameObject obj = null;

        var builder = new VFGameObjectBuilder(gameObject => { obj = gameObject; });

        if (SessionManager.StoryMap.DoubtPartClearAnimationFlag)
        {
            builder.NameAndDepth = ChessPieceDepth.ClearAnimationController;

            builder.LocalPosition = new VFPosition(0, 0, 0);

            // Starts the animation when the view rests on this entry. While moving with no
            // animation child, it keeps IsAnimationPlay cleared. The animation child is destroyed
            // on movement, and its AfterDestroy re-arms the start for the next stop.
            builder.Update += () =>
            {
                if (isSelected) { return; }
                if (IsMove) { IsAnimationPlay = false;  return; }

                if (doubtIndex != CurrentIndex) { return; }
                var clearAnimationBuilder = CreateClearAnimationBuilder();

                clearAnimationBuilder.IsDestroy += () => { return IsMove; };
                clearAnimationBuilder.AfterDestroy += () => { isSelected = false; };
                clearAnimationBuilder.Create(obj);
                isSelected = true;
                IsAnimationPlay = true;
            };
        }

        return builder;

    }

    /// <summary>
    /// Plays the short version if a clear animation is already recorded as played, otherwise the
    /// full one. At animation end it clears IsAnimationPlay and records the play, so later visits
    /// get the short version.
    /// </summary>
    static VFPrefabBuilder CreateClearAnimationBuilder()
    {
        var builder = new VFPrefabBuilder(gameObject =>
        {
            var clearAnimationController = gameObject.GetComponent<DoubtMapClearAnimationController>();
            if (SessionManager.StoryMap.IsClearAnimationPlayed)
            {
                clearAnimationController.PlayShort();
            }
            else
            {
                clearAnimationController.PlayNormal();
            }
        });
        builder.Prefab = new DoubtMapClearPrefab();
        builder.NameAndDepth = ChessPieceDepth.ClearAnimation;

        builder.AddSetting += gameObject =>
        {
            var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            animationController.OnAnimationEnd += () =>
            {
                IsAnimationPlay = false;
                SessionManager.StoryMap.IsClearAnimationPlayed = true;
            };
        };

        return builder;
    }

    /// <summary>
    /// Turns vertical drags into scrolling and runs the tween toward TargetPosition. Each drag
    /// event compares its last two points: a drop of 100 in Y adds 0.3 to CurrentPosition. A speed
    /// sample from each event is kept, up to the last 10.
    /// </summary>
    static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        IList<VFPosition> dragPositionList = null;
        IList<float> inertiaList = new List<float>();

        var timer = 0f;
        var progressRate = 0f;

        float? startPosition = null;

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChessPieceDepth.DragField;
        builder.LocalPosition = new VFPosition(0, -20, 0);
        builder.Height = 628;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        builder.OnDrag += positionList =>
        {
            // ドラッグ解除.
            if (positionList == null)
            {
                // dragPositionList is only set on an event that also adds a sample, so when it is
                // non-null at release there is at least one inertia sample and the average never
                // divides by zero.
                if (dragPositionList != null)
                {

                    dragPositionList = null;

                    // 移動量を、最後の10回の移動量の平均で算出.
                    var inertia = 0f;
                    foreach (var inertiaMove in inertiaList) { inertia += inertiaMove; }
                    var inertiaAverage = inertia / inertiaList.Count;
                    inertiaList.Clear();

                    // 慣性移動が機能するように減算.
                    var roundedInertiaAverage = inertiaAverage * 0.2f;

                    // Example: an average of 2.5 per second scales to 0.5, and from 3.2 that gives
                    // 3.7, which rounds to target 4. A slow release rounds to the nearest index,
                    // which snaps the view back.
                    TargetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + roundedInertiaAverage));

                }
                return;
            }
            // With fewer than two points there is no delta, so nothing moves.
            if (positionList.Count < 2) { return; }

            dragPositionList = positionList;

            var lastPosition = dragPositionList[dragPositionList.Count - 1].Y;
            var forwardPosition = dragPositionList[dragPositionList.Count - 2].Y;
            var move = (forwardPosition - lastPosition) * 0.003f;

            CurrentPosition = ClampPosition(CurrentPosition + move);

            // Dividing by frame time turns each sample into a speed, so the average does not
            // depend on frame rate.
            inertiaList.Add(move / Time.deltaTime);
            if (inertiaList.Count > 10)
            {
                inertiaList.RemoveAt(0);
            }
        };

        // startPosition is captured on the first frame that has a target. Progress follows the
        // ease-out cubic 1 - (1 - t/0.5)^3, which is 0.875 at 0.25 s and clamps to 1 after 0.5 s.
        // A new target assigned mid-tween keeps the original start and the elapsed time.
        builder.Update += () =>
        {
            if (TargetPosition == null) { return; }

            if (startPosition == null)
            {
                startPosition = CurrentPosition;
                Debug.Log("startPosition : " + startPosition);
            }

            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3));

            CurrentPosition = CalcProgress(startPosition.Value, TargetPosition.Value, progressRate);
            Debug.Log("CurrentPosition : " + CurrentPosition);

            // Resets all tween state so the next target starts a fresh 0.5 s run from wherever
            // CurrentPosition then is.
            if (progressRate == 1)
            {
                timer = 0;
                progressRate = 0;

                startPosition = null;
                TargetPosition = null;
            }
        };

        return builder;
    }

    /// <summary>
    /// Only called once the view rests on a whole index, so CurrentIndex and CurrentDto stay fixed
    /// for the panel's lifetime. The up arrow is omitted on the last index and the down arrow on
    /// the first. Clear-animation entries get the next-story button when RegStep is below 220, and
    /// the mask plus the doubt-select button from 220 on. Other entries get the read button plus
    /// end-related buttons chosen by cleared, playing or unplayed state.
    /// </summary>
    static VFPanelBuilder CreateControlPanelBuilder()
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

        if (CurrentDto.IsClearAnimation && (int)SessionManager.UserStatus.RegStep < 220)
        {
            // 投稿前にクリア演出を再生した場合.
            builder.Children.Add(CreateNextLoveStoryButtonBuilder());
        }
        else if (CurrentDto.IsClearAnimation)
        {
            // 投稿後にクリア演出を再生した場合.
            builder.Children.Add(CreateMaskPanelBuilder());
            builder.Children.Add(CreateDoubtSelectButtonBuilder());
        }
        else
        {
            builder.Children.Add(CreateReadDoubtButtonBuilder());

            if (CurrentDto.IsCleared) // クリア済みの場合.
            {
                builder.Children.Add(CreateReadEndButtonBuilder());
                builder.Children.Add(CreateRankButtonBuilder());
            }
            else if (CurrentDto.IsPlaying) // 途中まで読んでいる場合.
            {
                builder.Children.Add(CreateExplainEndButtonBuilder());
                builder.Children.Add(CreatePlayStatusBaseBuilder());
                builder.Children.Add(CreateQuestionRankIconButton());
            }
            else // 未プレイの場合.
            {
                builder.Children.Add(CreateExplainEndButtonBuilder());
            }
        }

        return builder;
    }

    /// <summary>
    /// Status plate for a partly read entry, carrying the early-clear bonus label as a child.
    /// </summary>
    static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.PlayStatus;
        builder.LocalPosition = new VFPosition(0, 164, 0);
        builder.Texture = StoryMapDoubtPartTexture.PlayStatusBase;

        builder.Children.Add(CreateEarlyClearBonusLabelBuilder());

        return builder;
    }

    static IVFGameObjectBuilder CreateEarlyClearBonusLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.EarlyClearBonusLabel;
        builder.Position = new VFPosition(64, 147, 0);
        builder.Message = CurrentDto.EarlyClearBonus;
        builder.Height = 32;
        builder.Width = 320;
        return builder;
    }

    /// <summary>
    /// Same layout as the early-clear label but 40 units lower, showing the current entry's
    /// AppliInsentiveBonus message.
    /// </summary>
    static IVFGameObjectBuilder CreateAppliInsentiveBonusLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.AppliInsentiveBonusLabel;
        builder.Position = new VFPosition(64, 107, 0);
        builder.Message = CurrentDto.AppliInsentiveBonus;
        builder.Height = 32;
        builder.Width = 320;
        return builder;
    }

    /// <summary>
    /// Rises from Y 0 to 153 while scaling from 0 to 1 on the 0.5 s ease-out curve. Alpha is forced
    /// to 0 until it reaches 0.8, so the button pops in partway. Once arrived it wiggles around (1,
    /// 153); wiggleTimer starts at -0.5 and is clamped to 0, and a wiggle at time 0 has zero
    /// offset, so the button holds still for half a second first.
    /// </summary>
    static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        UITexture uiTexture = null;

        var timer = 0f;
        var progressRate = 0f;

        var wiggleTimer = -0.5f;
        var wiggleDto = new WiggleDto();

        var position = new VFPosition(1, 0, 0);
        var targetPosition = new VFPosition(1, 153, 0);

        var scale = Vector3.zero;

        var alpha = 0f;

        // Makes sure the four ending buttons are spawned once, on the first frame after the rise
        // completes.
        var HasChildren = false;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ControlDepth.RankButton;
        builder.LocalPosition = position;
        builder.Texture = CurrentDto.RankImage;
        builder.SE = ResourceSE.SE_01;

        builder.OnClick += () => StoryMapAchievementBuildHelper.Create(CurrentDto);

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3));

            position.Y = CalcProgress(0, 153, progressRate);

            scale.x = progressRate;
            scale.y = scale.x;

            alpha = progressRate;

            if (progressRate < 1) { return; }
            // Wiggle returns a new VFPosition. UpdatePosition reads the captured variable, so it
            // follows this reassignment.
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer < 0 ? 0 : wiggleTimer);
            wiggleTimer += Time.deltaTime;

            if (HasChildren) { return; }

            {
                // Each ending button starts at the rank button's resting point and flies to its
                // own spot: true and secret on the left at Y 229 and 107, love and Dameo on the
                // right. The On textures mark released endings.
                var texture = (CurrentDto.IsTrueEndRelease ? StoryMapDoubtPartTexture.TrueEndButtonOn : StoryMapDoubtPartTexture.TrueEndButtonOff);
                var childBuilder = CreateEndButtonBuilder(texture, targetPosition, new VFPosition(-175, 229, 0));
                childBuilder.Create(builder.Parent);
            }
            {
                var texture = (CurrentDto.IsSecretEndRelease ? StoryMapDoubtPartTexture.SecretEndButtonOn : StoryMapDoubtPartTexture.SecretEndButtonOff);
                var childBuilder = CreateEndButtonBuilder(texture, targetPosition, new VFPosition(-175, 107, 0));
                childBuilder.Create(builder.Parent);
            }
            {
                var texture = (CurrentDto.IsLoveEndRelease ? StoryMapDoubtPartTexture.LoveEndButtonOn : StoryMapDoubtPartTexture.LoveEndButtonOff);
                var childBuilder = CreateEndButtonBuilder(texture, targetPosition, new VFPosition(174, 229, 0));
                childBuilder.Create(builder.Parent);
            }
            {
                var texture = (CurrentDto.IsDameoEndRelease ? StoryMapDoubtPartTexture.DameoEndButtonOn : StoryMapDoubtPartTexture.DameoEndButtonOff);
                var childBuilder = CreateEndButtonBuilder(texture, targetPosition, new VFPosition(174, 107, 0));
                childBuilder.Create(builder.Parent);
            }


            HasChildren = true;
        };
        builder.UpdatePosition = () => { return position; };
        builder.UpdateScale = () => { return scale; };
        builder.Update += () => { uiTexture.alpha = (alpha < 0.8f ? 0 : alpha); };

        return builder;
    }

    /// <summary>
    /// Interpolates X and Y on the same ease-out curve as the rank button, with the same pop-in
    /// above alpha 0.8. Its wiggle starts as soon as it arrives, with no delay. A click opens the
    /// end screen for CurrentIndex.
    /// </summary>
    static IVFGameObjectBuilder CreateEndButtonBuilder(IVFTexture texture, VFPosition startPosition, VFPosition targetPosition)
    {
        UITexture uiTexture = null;

        var timer = 0f;
        var progressRate = 0f;

        var wiggleTimer = 0f;
        var wiggleDto = new WiggleDto();

        var position = new VFPosition(startPosition.X, startPosition.Y, 0);

        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.EndButton;
        builder.Texture = texture;
        builder.LocalPosition = position;
        builder.OnClick += () => StoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        builder.SE = ResourceSE.SE_01;

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3));

            position.X = CalcProgress(startPosition.X, targetPosition.X, progressRate);
            position.Y = CalcProgress(startPosition.Y, targetPosition.Y, progressRate);

            alpha = progressRate;

            if (progressRate < 1) { return; }
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer);
            wiggleTimer += Time.deltaTime;
        };
        builder.UpdatePosition = () => { return position; };
        builder.Update += () => { uiTexture.alpha = (alpha < 0.8f ? 0 : alpha); };

        return builder;
    }

    static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChessPieceDepth.ReadButtonBackground;
        builder.LocalPosition = new VFPosition(0, -282, 0);
        builder.Texture = StoryMapDoubtPartTexture.ReadBackground;

        return builder;
    }

    /// <summary>
    /// Fades in over 0.5 s, paused while a clear animation plays, and the check at the top makes
    /// the completion branch run only once. On completion it drops the mask and, only when RegStep
    /// is DOUBT_ONE_CLEAR, opens the doubt-two tutorial, going through the release popup first if
    /// IsDisplayLovePartReleasePopup is set. Every branch clears IsFromDoubtTwoEntryPopup, which
    /// stops the auto-advance set up in Create.
    /// </summary>
    static IVFGameObjectBuilder CreateDoubtSelectButtonBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;

        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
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
        builder.OnClick += () => Scene.SelectDoubt.Move();

        builder.Update += () =>
        {
            if (IsAnimationPlay) { return; }

            if (progressRate == 1) { return; }
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.5f);

            uiTexture.alpha = progressRate;

            if (progressRate == 1)
            {
                IsMaskDestroy = true;
                if (SessionManager.UserStatus.RegStep != UStatusRegStep.DOUBT_ONE_CLEAR)
                {
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                    return;
                }
                else if (SessionManager.StoryMap.IsFromDoubtTwoEntryPopup)
                {
                    GoToDoubtTwoTutorialBuildHelper.Create();
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                }
                else if (SessionManager.StoryMap.IsDisplayLovePartReleasePopup)
                {
                    LovePartYuikawaReleasePopupBuildHelper.Create(() => 
                    {
                        GoToDoubtTwoTutorialBuildHelper.Create();
                    });
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                    SessionManager.StoryMap.IsDisplayLovePartReleasePopup = false;
                }
                else
                {
                    GoToDoubtTwoTutorialBuildHelper.Create();
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                }
            }
        };

        return builder;
    }

    /// <summary>
    /// A full-display object at popup-mask depth. In this file it is added only for clear-animation
    /// entries from RegStep 220 on, and it is destroyed once IsMaskDestroy is raised.
    /// </summary>
    static IVFGameObjectBuilder CreateMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.PopupMask;

        builder.Children.Add(CreateMaskBuilder());

        builder.IsDestroy += () => { return IsMaskDestroy; };
        return builder;
    }

    static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ControlDepth.ReadEndButton;

        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.DisplayHeight;

        return builder;
    }

    /// <summary>
    /// Fades in over 0.5 s once no clear animation is playing; the timer keeps running afterwards,
    /// but alpha clamps at 1. A click switches to the love-part season with no episode and reloads
    /// the story map scene.
    /// </summary>
    static IVFGameObjectBuilder CreateNextLoveStoryButtonBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;

        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(0, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.NextLoveStoryButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        builder.OnClick += () =>
        {
            SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
            SessionManager.StoryMap.EpisodeId = null;

            Scene.StoryMap.Move();
        };

        builder.Update += () =>
        {
            if (IsAnimationPlay) { return; }

            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / 0.5f);

            uiTexture.alpha = progressRate;
        };

        return builder;
    }

    /// <summary>
    /// Opens the end screen for the current index. A NEW icon child is added when the entry has an
    /// unread ending.
    /// </summary>
    static IVFGameObjectBuilder CreateReadEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.ReadEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () => StoryMapDoubtEndBuildHelper.Create(CurrentIndex);

        if (CurrentDto.HasUnreadEnd)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }

        return builder;
    }

    static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.NewIcon;
        builder.Position = new VFPosition(-163, -266, 0);
        builder.Texture = StoryMapDoubtPartTexture.NewIcon;
        builder.HasBoxCollider = false;

        return builder;
    }

    static IVFGameObjectBuilder CreateExplainEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293, 0);
        builder.Texture = StoryMapDoubtPartTexture.ExplainEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () => StoryMapDoubtEndExplainBuildHelper.Create();

        return builder;
    }

    /// <summary>
    /// A click resumes a partly read story, or starts an unread playable one directly. Otherwise it
    /// asks for confirmation, naming the episode, before starting again. The button is enabled only
    /// while the entry is playable.
    /// </summary>
    static IVFGameObjectBuilder CreateReadDoubtButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadDoubtButton;
        builder.LocalPosition = new VFPosition(105, -293, 0);
        builder.Texture = CurrentDto.ReadDoubtButton;
        builder.Children.Add(CreateChapterProgressLabelBuilder());
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            // チュートリアル用処理.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
            {
                StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15WaitTriggerNext);
            }

            if (CurrentDto.IsPlaying) // 途中まで読んでいる場合
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
                return;
            }

            if (!CurrentDto.IsCleared && CurrentDto.IsPlayable) // まだ読んでいない場合.
            {
                StoryManager.SelectStoryStart(CurrentDto.StoryId);
                return;
            }

            // 読んだことがある場合.
            var message = new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName));
            Action onClickOkay = () => StoryManager.SelectStoryStart(CurrentDto.StoryId);

            StoryMapDoubtAttentionBuildHelper.Create(message, onClickOkay);
        };
        builder.IsEnabled += () => { return CurrentDto.IsPlayable; };

        // チュートリアル用処理.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            // Runs after the click handler is attached, so the value passed along already includes
            // it and the tutorial step can trigger the same click.
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, builder.OnClick);
        }
        return builder;
    }

    static IVFGameObjectBuilder CreateChapterProgressLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.ChapterProgressLabel;
        builder.LocalPosition = new VFPosition(27.5f, -11.5f, 0);
        // Shows read chapters over total chapters, for example "3 / 10".
        builder.Message = new VFMessage(CurrentDto.ReadChapter + " / " + CurrentDto.TotalChapter);

        return builder;
    }

    static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture = null;

        var alpha = 0f;

        // Aims the tween one whole step ahead. It is shared with the tutorial step so both advance
        // the same way.
        Action MoveNextDoubt = () => TargetPosition = (int)ClampPosition(CurrentPosition + 1);

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.UpArrow;
        builder.LocalPosition = new VFPosition(-210, -100, 0);
        builder.Texture = StoryMapDoubtPartTexture.UpArrow;
        builder.OnClick += () => MoveNextDoubt();

        // チュートリアル用処理.
        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetExecuteAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, MoveNextDoubt);
        }

        // Both arrows are invisible while a clear animation plays.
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

    static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture = null;

        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.DownArrow;
        builder.LocalPosition = new VFPosition(-210, -200, 0);
        builder.Texture = StoryMapDoubtPartTexture.DownArrow;
        // Aims one step back. The panel only exists at rest, so from 2.0 this targets 1, and the
        // clamp keeps it at 0 or above.
        builder.OnClick += () => TargetPosition = (int)ClampPosition(CurrentPosition - 1);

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
    /// Sets the story episode both before the achievement request and inside its callback, then
    /// opens the end-info screen from the story map.
    /// </summary>
    static VFButtonBuilder CreateQuestionRankIconButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.RankQuestionIcon;
        builder.LocalPosition = new VFPosition(-102, 157, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton;
        builder.OnClick += () =>
        {
            // チャプター中のアチーブメント獲得状況表示のため.
            SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;

            // 報酬獲得情報を見る.
            new AchievementDao(dto =>
            {
                // 念のためここでもセット.
                SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;

                DoubtPartEndInfoBuildHelper.CreateFromStoryMap();
            }).Execute();
        };
        return builder;
    }

    /// <summary>
    /// Prefers the story map's pending episode and falls back to the story session's. The story map
    /// value is cleared so it is used only once. The first list entry with that episode becomes the
    /// position, or 0 if none matches.
    /// </summary>
    static void InitCurrentPosition()
    {
        var episodeId = SessionManager.StoryMap.EpisodeId ?? SessionManager.Story.EpisodeId;
        SessionManager.StoryMap.EpisodeId = null;

        var isFind = false;

        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            if (episodeId == DoubtDtoList[i].EpisodeId)
            {
                CurrentPosition = i;
                isFind = true;
                break;
            }
        }

        if (!isFind)
        {
            CurrentPosition = 0;
        }
    }

    // ゲーム終了時のポップアップ表示判定.
    static void InitEndPopup()
    {
        // The flag is lowered before the popup is created, so the popup shows once per raised
        // flag. Its callback aims the view one index ahead.
        if (!SessionManager.StoryMap.IsDisplayEndPopup) { return; }

        // ポップアップ表示フラグを下げる.
        SessionManager.StoryMap.IsDisplayEndPopup = false;

        StoryMapDoubtEndBuildHelper.Create(CurrentIndex, () =>
        {
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        });
    }

    /// <summary>
    /// Keeps positions within the list, from 0 to Count-1.
    /// </summary>
    static float ClampPosition(float position)
    {
        return Mathf.Clamp(position, 0, DoubtDtoList.Count - 1);
    }

    /// <summary>
    /// Maps a doubt index to a board slot by its distance from CurrentPosition. One doubt of
    /// distance is two progress units, and one progress unit is one row (two rank values). With
    /// CurrentPosition 0, index 0 sits on rank 2, index 1 on rank 6 and index 2 on rank 10, while
    /// the previous index lands on rank 0; beyond those, ranks clamp to 0 or 10.
    /// </summary>
    static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        var progress = (doubtIndex - CurrentPosition) * 2;

        var currentIndex = Mathf.FloorToInt(progress);
        var forwardIndex = Mathf.CeilToInt(progress);

        // The fraction between the two rows, in [0, 1). Example: CurrentPosition 0.25 and index 0
        // give progress -0.5, rows -1 and 0 and a rate of 0.5, hence ranks 0 and 2 and a Y of -94,
        // halfway between -109 and -79.
        var progressRate = progress - currentIndex;

        var currentRankIndex = Mathf.Clamp(currentIndex * 2 + 2, 0, 10);
        var forwardRankIndex = Mathf.Clamp(forwardIndex * 2 + 2, 0, 10);

        // The first eight indices alternate columns, even on the left and odd on the right, and
        // index 8 onward runs down the centre.
        int file = ((doubtIndex < 8) ? ((doubtIndex % 2 == 0) ? -1 : 1) : 0);

        var currentPosition = ChessBoardPosition[new Vector2(file, currentRankIndex)];
        var forwardPosition = ChessBoardPosition[new Vector2(file, forwardRankIndex)];

        var x = CalcProgress(currentPosition.X, forwardPosition.X, progressRate);
        var y = CalcProgress(currentPosition.Y, forwardPosition.Y, progressRate);
        var magnification = CalcProgress(currentPosition.Magnification, forwardPosition.Magnification, progressRate);

        return new ChessPiecePosition(x, y, magnification);
    }

    /// <summary>
    /// Unclamped linear interpolation: a rate of 0 returns current, 1 returns forward, and values
    /// outside that range extrapolate.
    /// </summary>
    static float CalcProgress(float current, float forward, float progressRate)
    {
        return current + (forward - current) * progressRate;
    }

    /// <summary>
    /// At index 9 the goal has scale 1, and one index before that it is 1.15^-2, about 0.756. The
    /// scale interpolates between neighbouring indices by ProgressRate and goes above 1 after index
    /// 9.
    /// </summary>
    static float CalcGoalMagnification()
    {
        const int remainIndex = 9;
        var current = Mathf.Pow(SquareMagnification, ((CurrentIndex - remainIndex) * 2));
        var forward = Mathf.Pow(SquareMagnification, ((ForwardIndex - remainIndex) * 2));
        return CalcProgress(current, forward, ProgressRate);
    }

    /// <summary>
    /// Rank 2 has scale 1, and each higher rank multiplies the scale by 1/1.15, so rank 0 is 1.3225
    /// and rank 10 is about 0.327.
    /// </summary>
    static float CalcPieceMagnification(int rankIndex)
    {
        var reverseRankIndex = 2 - rankIndex;
        return Mathf.Pow(SquareMagnification, reverseRankIndex);
    }

    /// <summary>
    /// Each axis gets its own sine pair and time scale, so X and Y drift out of step. The result is
    /// a new position, and basePosition is left unchanged.
    /// </summary>
    static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        var x = Wiggle(dto.freqX, dto.ampX, dto.octavesX, dto.ampMultX, time * dto.timeMagX);
        var y = Wiggle(dto.freqY, dto.ampY, dto.octavesY, dto.ampMultY, time * dto.timeMagY);
        return new VFPosition(basePosition.X + x, basePosition.Y + y, 0);
    }

    /// <summary>
    /// Sum of two sines that are both zero at time 0, so a wiggle starts exactly at its base
    /// position. The offset never exceeds |amp| + |ampMult|.
    /// </summary>
    static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        var v1 = amp * Mathf.Sin(2 * Mathf.PI * freq * time);
        var v2 = ampMult * Mathf.Sin(2 * Mathf.PI * octaves * time);
        return v1 + v2;
    }
}
