/*
 * Shows a fast-forward overlay across the story body area, with two blinking icons, until the
 * player taps it. Create sets the static flags, builds the panel and starts a coroutine that steps
 * Status every BlinkingSpeed seconds. The icons' IsVisible checks read Status. Tapping the overlay
 * stops forwarding and raises IsDestroy, and AfterDestroy clears IsFastForwardNow, which ends the
 * coroutine loop.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class StorySettingsFastForwardBuildHelper
{
    #region 表示順

    private enum Depth
    {
        Background,
        LeftIcon,
        RightIcon,
    }

    #endregion

    #region 列挙型

    /// <summary>
    /// Icon blink phase: None shows no icon, Single shows the left icon only, and Double shows both
    /// icons.
    /// </summary>
    private enum IconVisibleStatus
    {
        None,
        Single,
        Double,
    }

    #endregion

    #region 定数

    /// <summary>
    /// Seconds the coroutine waits in each phase, so one full None→Single→Double cycle takes 1.2 s.
    /// </summary>
    public static readonly float BlinkingSpeed = 0.4f;

    #endregion

    #region 変数

    /// <summary>
    /// Loop condition for AnimateFastForwardIcons. It is set true in Create and false in
    /// AfterDestroy.
    /// </summary>
    public static bool IsFastForwardNow { get; set; }

    public static bool IsDestroy { get; set; }

    private static IconVisibleStatus Status { get; set; }

    #endregion

    #region メソッド

    /// <summary>
    /// IsFastForwardNow must be true before StartCoroutine runs. Otherwise the animation loop would
    /// exit on its first check.
    /// </summary>
    public static void Create()
    {
        IsFastForwardNow = true;
        IsDestroy = false;
        Status = IconVisibleStatus.None;

        // 作成
        CreateFastForwardPanel().Create();

        // アイコン　アニメーション開始
        VFSceneManager.SceneController.StartCoroutine(AnimateFastForwardIcons());
    }

    private static IVFPanelBuilder CreateFastForwardPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StorySettingsItem,
        };

        builder.Children.Add(CreateFastForwardBackgroundBuilder());

        builder.IsDestroy += () => IsDestroy;

        // Clearing IsFastForwardNow stops the blink loop, and resetting Status hides both icons'
        // state for the next Create.
        builder.AfterDestroy += () =>
        {
            IsFastForwardNow = false;
            IsDestroy = false;
            Status = IconVisibleStatus.None;
        };

        return builder;
    }

    /// <summary>
    /// Button sized to the body area, so a tap anywhere there ends fast-forward.
    /// </summary>
    private static IVFGameObjectBuilder CreateFastForwardBackgroundBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = ScreenUtil.BodyAreaPosition,
            Height = (int)ScreenUtil.BodyAreaHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            Children =
            {
                CreateFastForwardLeftIconBuilder(),
                CreateFastForwardRightIconBuilder(),
            },
            OnClick = () =>
            {
                // Forwarding is stopped first, then the panel is asked to destroy itself through
                // the polled flag.
                StoryManager.StoryDelegateDto.StopForward();
                IsDestroy = true;
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateFastForwardLeftIconBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.LeftIcon,
            Sprite = StorySettingsAtlas.FastForwardIcon,
            LocalPosition = new VFPosition(-25, 0, 0),
            IsVisible = () => Status != IconVisibleStatus.None,
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateFastForwardRightIconBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RightIcon,
            Sprite = StorySettingsAtlas.FastForwardIcon,
            LocalPosition = new VFPosition(25, 0, 0),
            IsVisible = () => Status == IconVisibleStatus.Double,
        };

        return builder;
    }

    /// <summary>
    /// Cycles the phases None→Single→Double→None. For example, from None the icons stay hidden for
    /// 0.4 s, then the left icon shows for 0.4 s, then both show for 0.4 s.
    /// </summary>
    private static IEnumerator AnimateFastForwardIcons()
    {
        // The flag is checked only at the top of the loop, so after teardown the coroutine still
        // finishes its current wait and sets Status once more before it exits.
        while (IsFastForwardNow)
        {
            switch (Status)
            {
                case IconVisibleStatus.Double:
                    yield return new WaitForSeconds(BlinkingSpeed);
                    Status = IconVisibleStatus.None;
                    break;

                case IconVisibleStatus.Single:
                    yield return new WaitForSeconds(BlinkingSpeed);
                    Status = IconVisibleStatus.Double;
                    break;

                case IconVisibleStatus.None:
                    yield return new WaitForSeconds(BlinkingSpeed);
                    Status = IconVisibleStatus.Single;
                    break;
            }
        }
    }

    #endregion
}
