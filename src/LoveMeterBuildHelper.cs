/*
 * Builds a modal love-meter popup whose needle swings from the angle stored in the story session
 * to an angle derived from a score. Create resets the static state, records the callback and both
 * angles, then builds a panel holding a mask with the meter pieces, the needle and a full-screen
 * transparent button. The needle's rotation callback runs a three-state machine: snap to the start
 * angle, wait half a second, then turn in fixed steps until the target is reached. Clicking the
 * button flags the panel for destruction, after which the finish angle is saved as the next start
 * angle and the caller's callback runs. All of this state is static and shared, so a second Create
 * resets it for any meter already open.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class LoveMeterBuildHelper
{
    private static int StartAngle { get; set; }
    private static int FinishAngle { get; set; }
    /// <summary>
    /// Time.deltaTime is read once, when the class is first initialised, so every frame turns by
    /// this same fixed step rather than by the current frame's delta; right is negative z, matching
    /// the negative angles the needle uses.
    /// </summary>
    private static readonly Vector3 RotationToRight = new Vector3(0, 0, -50) * Time.deltaTime;
    private static readonly Vector3 RotationToLeft = new Vector3(0, 0, 50) * Time.deltaTime;
    public static NeedleStatus Status { get; set; }
    private static bool IsDestroy { get; set; }
    private static Action AfterLoveMeterDestroy { get; set; }
    private static UISprite NeedleSprite;

    private enum Depth
    {
        Mask,
        BaseTop,
        Body,
        BaseBottom,
        Needle,
        Button,
    }

    /// <summary>
    /// Moves only forward: StartSet until the first Wait finishes, Moving while stepping, and Stop
    /// once the target is reached.
    /// </summary>
    public enum NeedleStatus
    {
        StartSet,
        Moving,
        Stop,
    }

    public static void Create(int score, Action afterLoveMeterDestroy = null)
    {
        // Clears leftovers from a previous meter before the new values are set; the callback is
        // not cleared here and is overwritten on the next line.
        InitAndRelease();
        AfterLoveMeterDestroy = afterLoveMeterDestroy;
        StartAngle = SessionManager.Story.LoveMeterStartAngle;
        // Example: score 7 gives 70 degrees, score -3 gives 0 and score 25 gives 180.
        FinishAngle = Math.Abs(AdaptScoreToAngle(score));
        CreateLoveMeterPanel().Create();
    }

    private static void InitAndRelease()
    {
        StartAngle = 0;
        FinishAngle = 0;
        Status = NeedleStatus.StartSet;
        IsDestroy = false;
        NeedleSprite = null;
    }

    /// <summary>
    /// Scales the score by 10 and clamps it to 0..180 degrees.
    /// </summary>
    private static int AdaptScoreToAngle(int value)
    {
        int angle = value * 10;
        if (0 > angle)
        {
            angle = 0;
        }

        if (180 < angle)
        {
            angle = 180;
        }

        return angle;
    }

    /// <summary>
    /// Forces the result non-positive so stored positive angles become z rotations: 70 becomes -70,
    /// -70 stays -70 and 0 stays 0.
    /// </summary>
    private static float ChangeToNegativeValue(float value)
    {
        if (0 > value)
        {
            return value;
        }

        value = -value;
        return value;
    }

    /// <summary>
    /// Started from the needle callback; after half a second it lets the needle begin moving.
    /// </summary>
    private static IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        Status = NeedleStatus.Moving;
    }

    private static IVFPanelBuilder CreateLoveMeterPanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.LoveMeter;
        panelBuilder.Children.Add(CreateLoveMeterMaskBuilder());
        // Polled by the panel; it only becomes true when the transparent button is clicked.
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () =>
        {
            // Must run before InitAndRelease, which zeroes FinishAngle; the next meter then starts
            // where this one ended.
            SessionManager.Story.LoveMeterStartAngle = FinishAngle;
            InitAndRelease();
            // InitAndRelease leaves AfterLoveMeterDestroy set, so the caller's callback is still
            // available here.
            if (null != AfterLoveMeterDestroy)
            {
                AfterLoveMeterDestroy();
            }
        };
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateLoveMeterMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom,
            Width = ScreenUtil.MaskWidth,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Children =
            {
                CreateBaseTopBuilder(),
                CreateBodyBuilder(),
                CreateBaseBottomBuilder(),
                CreateNeedleBuilder(),
                CreateTransparentButtonBuilder(),
            }
        };
    }

    private static IVFGameObjectBuilder CreateBaseTopBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.BaseTop,
            Sprite = LoveMeterAtlas.BaseTop,
            LocalPosition = new VFPosition(-1f, 123f, 0f),
        };
    }

    private static IVFGameObjectBuilder CreateBodyBuilder()
    {
        bool isSetRotation = false;
        var bodyBuilder = new VFGameObjectBuilder();
        bodyBuilder.NameAndDepth = Depth.Body;
        bodyBuilder.Sprite = LoveMeterAtlas.Body;
        bodyBuilder.LocalPosition = new VFPosition(0f, 50f, 0f);
        // The returned vector is applied as an increment, so the body is turned by -120 degrees on
        // the first call and then held still.
        bodyBuilder.UpdateRotation += () =>
        {
            if (!isSetRotation)
            {
                isSetRotation = true;
                return new Vector3(0f, 0f, -120f);
            }
            return Vector3.zero;
        };
        return bodyBuilder;
    }

    private static IVFGameObjectBuilder CreateBaseBottomBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.BaseBottom,
            Sprite = LoveMeterAtlas.BaseBottom,
            LocalPosition = new VFPosition(0f, -50f, 0f),
        };
    }

    private static IVFGameObjectBuilder CreateNeedleBuilder()
    {
        bool isSetRotation = false;
        // Sum of the steps applied since Moving began, compared against the distance between the
        // two angles.
        float angle = 0f;
        var needleBuilder = new VFGameObjectBuilder((GameObject gameObject) =>
        {
            // Keeps the needle's sprite so the exact final angle can be written straight onto its
            // transform.
            NeedleSprite = gameObject.GetComponent<UISprite>();
        });
        needleBuilder.NameAndDepth = Depth.Needle;
        needleBuilder.Sprite = LoveMeterAtlas.Needle;
        needleBuilder.LocalPosition = new VFPosition(0f, 46f, 0f);
        needleBuilder.UpdateRotation += () =>
        {
            switch (Status)
            {
                case NeedleStatus.StartSet:
                    if (!isSetRotation)
                    {
                        isSetRotation = true;
                        // First call turns the needle from zero to the stored start, e.g. start 70
                        // gives z -70.
                        return new Vector3(0f, 0f, ChangeToNegativeValue(StartAngle));
                    }
                    else
                    {
                        // Runs on every call until the first Wait completes, so several coroutines
                        // may be started; each one sets Moving.
                        VFSceneManager.SceneController.StartCoroutine(Wait());
                        return Vector3.zero;
                    }
                case NeedleStatus.Moving:
                    // When the angles are equal, the step below makes Math.Abs(angle) positive,
                    // which is not less than zero, so the else branch snaps to the finish angle on
                    // this same call.
                    if (StartAngle == FinishAngle)
                    {
                        Status = NeedleStatus.Stop;
                    }
                    // Example: start 30 and finish 70 give a distance of 40, so negative steps are
                    // added until the total reaches 40 in magnitude.
                    var rotation = FinishAngle - StartAngle > 0 ? RotationToRight : RotationToLeft;
                    angle += rotation.z;
                    if (Math.Abs(angle) < Math.Abs(FinishAngle - StartAngle))
                    {
                        return rotation;
                    }
                    else
                    {
                        Status = NeedleStatus.Stop;
                        // The fixed steps can overshoot, so the rotation is set directly to the
                        // exact target, e.g. finish 70 gives z -70.
                        NeedleSprite.transform.localRotation = Quaternion.Euler(0f, 0f, ChangeToNegativeValue(FinishAngle));
                        return Vector3.zero;
                    }
                case NeedleStatus.Stop:
                default:
                    return Vector3.zero;
            }
        };
        return needleBuilder;
    }

    private static IVFGameObjectBuilder CreateTransparentButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        // Covers the display above its bottom inset and 50 units wider than it, so a tap anywhere
        // closes the meter.
        buttonBuilder.Height = (int)(ScreenUtil.DisplayHeight - ScreenUtil.DisplayBottom);
        buttonBuilder.Width = (int)(ScreenUtil.DisplayWidth + 50f);
        buttonBuilder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0f);
        buttonBuilder.OnClick += () => IsDestroy = true;
        return buttonBuilder;
    }
}
