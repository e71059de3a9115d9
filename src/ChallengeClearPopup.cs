/*
 * Shows the challenge-cleared popup: a full-screen mask, the background, a receive button and a
 * close button in one panel with popup animation. Both buttons only set the IsDestroy flag, which
 * the panel reads through its IsDestroy delegate. The receive button also opens the challenge
 * popup. The callback given to Create runs through AfterDestroy when it is not null.
 */
using UnityEngine;
using LANNEZO.Core;

public class ChallengeClearPopup : IMyPagePopup {
    /// <summary>
    /// Starts false and is set by either button; the panel polls it through its IsDestroy delegate,
    /// the only route in this class that closes the popup.
    /// </summary>
    private bool IsDestroy;

    public ChallengeClearPopup() {
    }

    /// <summary>
    /// Values run from 0 to 4 in declaration order, and each child takes its NameAndDepth from one
    /// of them.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        ReceiveRewardButton,
        CloseButton,
        Charm,
    }
    public void Create(System.Action afterClosePopup) {
        IVFPanelBuilder basePanelBuilder = CreateBasePanelBuilder(afterClosePopup);
        basePanelBuilder.Create();
    }
    private IVFPanelBuilder CreateBasePanelBuilder(System.Action afterClosePopup) {
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.ChallengeSemiBase,
            IsDestroy = () => {
                return IsDestroy;
            },
            AfterDestroy = () => {
                if (afterClosePopup != null) {
                    afterClosePopup();
                }
            },
            Children = {
                CreateMaskBuilder(),
                CreatePopupBg(),
                CreateRewardReceiveButton(),
                CreateCloseButton()
            },
            Animation = new PopupAnimation()
        };
    }

    private IVFGameObjectBuilder CreateMaskBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    private IVFGameObjectBuilder CreatePopupBg() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Sprite = ChallengeAtlas.BgChallengeClearPopup,
            LocalPosition = new VFPosition(0, 0, 0),
        };
    }

    private IVFGameObjectBuilder CreateRewardReceiveButton() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ReceiveRewardButton;
        builder.Sprite = ChallengeAtlas.ChallengeAchievementReceiveButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 75;
        builder.Width = 270;
        builder.LocalPosition = new VFPosition(0, -150, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => {
            // The flag is set before the next popup is created, so this popup is marked for
            // closing while the challenge popup opens.
            IsDestroy = true;
            ChallengePopupBuildHelper.CreatePopup();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCloseButton() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 54;
        builder.Width = 120;
        builder.LocalPosition = new VFPosition(0, -265, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () => {
            // Close only marks the popup for destruction; the panel's AfterDestroy then runs
            // afterClosePopup.
            IsDestroy = true;
        };
        return builder;
    }
}
