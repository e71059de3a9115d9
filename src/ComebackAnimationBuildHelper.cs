/*
 * Plays a comeback animation panel and then shows a check button that opens the comeback popup.
 * Create copies the instance file names into static properties, clears the flags, and builds a
 * panel holding the button and the animation prefab. Every builder lambda reads that static state,
 * so a later Create replaces an earlier one's values. When the prefab's animation ends, a
 * coroutine waits half a second and sets IsAnimationEnd, which moves the button from offscreen to
 * its visible spot. Clicking the button opens the popup with the saved background file and
 * callback, and marks this panel for destruction.
 */
using UnityEngine;
using System;
using System.Collections;
using LANNEZO.Core;

public class ComebackAnimationBuildHelper : IMyPagePopup
{
    private enum Depth
    {
        StartAnimation,
        CheckButton
    }

    public string BalloonThumbFileName { get; set; }
    public string BgImageFileName { get; set; }
    private static string ComebackBalloonThumbFileName { get; set; }
    private static string ComebackBgImageFileName { get; set; }
    private static bool IsAnimationDestroy { get; set; }
    private static bool IsAnimationEnd { get; set; }
    /// <summary>
    /// Not called here; it is handed unchanged to ComebackPopupBuildHelper when the check button is
    /// clicked.
    /// </summary>
    private static Action AfterClosePopup;

    public void Create(Action afterClosePopup)
    {
        // The flags are static, so they are reset before building; otherwise an IsAnimationEnd
        // left true by an earlier run would place the button on screen before the new animation
        // has finished.
        IsAnimationDestroy = false;
        IsAnimationEnd = false;
        AfterClosePopup = afterClosePopup;

        //どの時点でも内容を変えられるように値を保持しておく
        ComebackBalloonThumbFileName = BalloonThumbFileName;
        ComebackBgImageFileName = BgImageFileName;

        CreateInitialAnimationPanel().Create();
    }

    private static IVFGameObjectBuilder CreateInitialAnimationPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ComebackAnimation,
            IsDestroy = () => IsAnimationDestroy,
            AfterDestroy = () => IsAnimationDestroy = false
        };
        builder.Children.Add(CreateCheckButton());
        builder.Children.Add(CreateStartAnimationPrefab());
        return builder;
    }

    private static IVFGameObjectBuilder CreateStartAnimationPrefab()
    {
        var builder = new VFPrefabBuilder(gameObject =>
        {
            var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            var comebackAnimationController = gameObject.GetComponentInChildren<ComebackAnimationController>();
            // A null or empty balloon file name leaves the controller's Item as it was, so Play
            // shows whatever texture it already holds.
            if (!string.IsNullOrEmpty(ComebackBalloonThumbFileName))
                comebackAnimationController.Item = new DlTexture(ComebackBalloonThumbFileName).GetTexture();
            comebackAnimationController.Doubtyna = ComebackTexture.Doubtyna.GetTexture();
            // The wait starts only from the animation controller's end event, not from Play.
            animationController.OnAnimationEnd += () =>
            {
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine()); ;   
            };
            comebackAnimationController.Play();
        })
        {
            Prefab = new ComebackAnimationPrefab(),
            NameAndDepth = Depth.StartAnimation,
        };
        return builder;
    }

    static IEnumerator AnimationCoroutine()
    {
        // This half-second pause is the delay between the end of the animation and the button's
        // appearance.
        yield return new WaitForSeconds(0.5f);
        IsAnimationEnd = true;
    }

    static VFButtonBuilder CreateCheckButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CheckButton,
            Sprite = ComebackAtlas.CheckNowButton,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_01,
            Width = 230,
            Height = 56,
            OnClick = () =>
            {
                // The popup is built before the destroy flag is raised, so the callback travels
                // with the popup and is not lost when this panel goes.
                ComebackPopupBuildHelper.Create(ComebackBgImageFileName, AfterClosePopup);
                IsAnimationDestroy = true;
            },
            UpdatePosition = () => IsAnimationEnd ? new VFPosition(100, -207, 0) : ScreenUtil.OffscreenPosition,
            AddSetting = ButtonUtility.PressedScaleUpEffect
        };
        return builder;
    }
}
