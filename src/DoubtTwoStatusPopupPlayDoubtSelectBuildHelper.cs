/*
 * Builds the season selection panel inside the status popup: a background holding a thumbnail, two
 * season buttons and two overlapping play buttons. Picking a season swaps the textures, and the
 * visible play button switches the story session to the chosen season. Create records the playing
 * season as the starting choice and attaches the panel to the popup's base panel, which must
 * already exist. Each builder's AddSetting stores its UITexture in a static field, and the click
 * handlers read those fields. The chosen season, fade alpha and fade flag are static state shared
 * by the click handlers and the thumbnail's Update.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoStatusPopupPlayDoubtSelectBuildHelper {

    /// <summary>
    /// Values passed as NameAndDepth; both season buttons use DoubtButton and both play buttons use
    /// PlaySelectDoubtButton.
    /// </summary>
    private enum Depth {

        Background,
        PlayDoubtThumnail,
        PlaySelectDoubtButton,
        DoubtButton,
        Doubt2Button,
        NowPlayLabel,
        SelectPlate,
        NowPlayFrame
    }

    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;

    /// <summary>
    /// Filled by the AddSetting callbacks below and null until the panel has been built.
    /// </summary>
    private static UITexture PlayDoubtThumnail;
    private static UITexture Doubt1Button;
    private static UITexture Doubt2Button;
    private static UITexture PlaySelectDoubtOffButton;
    private static UITexture PlaySelectDoubtOnButton;

    /// <summary>
    /// Thumbnail fade state: Update adds 0.1 per call while the flag is true, and each season
    /// button resets alpha to 0 and the flag to true to replay the fade.
    /// </summary>
    private static float ThumnailAlpha = 0;

    private static bool ThumnailAppearAnimeFlag = true;

    /// <summary>
    /// Season the play button switches to; Create sets it to the playing season and the season
    /// buttons overwrite it.
    /// </summary>
    private static SeasonId SelectDoubtSeason;

    /// <summary>
    /// When true, IsDestroy removes the panel; AfterDestroy sets it back to false so a later panel
    /// is not removed at once.
    /// </summary>
    public static bool IsPlayDoubtSelectDestroy;

    /// <summary> パネル＆ゲームオブジェクトの生成をおこないます。 </summary>
    public static void Create() {

        // Start with the running season selected, which matches the starting textures where that
        // season's button is shown select-on.
        SelectDoubtSeason = SessionManager.Story.PlayingSeason;
        IsPlayDoubtSelectDestroy = false;
        CreatePanel().Create(DoubtTwoStatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    /// <summary> メインパネルを生成する構築クラスを返します。 </summary>
    private static IVFPanelBuilder CreatePanel() {

        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            LocalPosition = new VFPosition(0f, -13f, 0f),
            Children = {
                CreateBackgroundBuilder()},
            IsDestroy = () => {

                // The popup's mask panel being torn down also removes this panel, so it closes
                // together with the popup.
                return IsPlayDoubtSelectDestroy || DoubtTwoStatusPopupBuildHelper.IsPopupMaskPanelDestroy;
            },
            AfterDestroy = () => {

                IsPlayDoubtSelectDestroy = false;
            }
        };
    }


    /// <summary> 背景スプライトのオブジェクトを生成する構築クラスを返します。 </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder() {

        var builder = new VFGameObjectBuilder() {
            NameAndDepth = Depth.Background,
            Texture = DoubtTwoStatusPopupTexture.BgPopUpSelectPlayDoubt,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            HasBoxCollider = false
        };
        // Child order: thumbnail first, then the two season buttons, then the off and on play
        // buttons.
        builder.Children.Add(CreatePlayDoubtThumnailBuilder());

        // The playing season's button starts grey and select-on, the other starts pink and
        // select-off; the thumbnail passed with each button is the image shown when that button is
        // clicked.
        if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying) {

            builder.Children.Add(CreateDoubt1ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOn, DoubtTwoStatusPopupTexture.Doubt1ThumnailNowPlay));
            builder.Children.Add(CreateDoubt2ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOff, DoubtTwoStatusPopupTexture.Doubt2ThumnailPlayConfirm));
        } else {
            builder.Children.Add(CreateDoubt1ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOff, DoubtTwoStatusPopupTexture.Doubt1ThumnailPlayConfirm));
            builder.Children.Add(CreateDoubt2ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOn, DoubtTwoStatusPopupTexture.Doubt2ThumnailNowPlay));
        }

        // Both play buttons sit at (0, -267), so only their alpha decides which one is seen.
        builder.Children.Add(CreatePlaySelectDoubtOffButtonBuilder());
        builder.Children.Add(CreatePlaySelectDoubtOnButtonBuilder());
        return builder;
    }

    /// <summary> 起動ダブルのサムネイルを生成する構築クラスを返します。 </summary>
    private static IVFGameObjectBuilder CreatePlayDoubtThumnailBuilder() {

        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.PlayDoubtThumnail,
            LocalPosition = new VFPosition(0f, 92f, 0f),
            HasBoxCollider = false,
            AddSetting = (gameObject) => {

                // Kept so that Update and both season buttons' click handlers can reach this
                // thumbnail.
                PlayDoubtThumnail = gameObject.GetComponent<UITexture>();
            },
            Update = () => {
            
            // Example: from 0 the alpha goes 0.1, 0.2 and onward, and the flag drops once it
            // reaches 1, so the fade takes about ten Update calls; after that Update changes
            // nothing.
            if (true == ThumnailAppearAnimeFlag) {
                    ThumnailAlpha += 0.1f;
                    PlayDoubtThumnail.alpha = ThumnailAlpha;
                    if (1f <= ThumnailAlpha) ThumnailAppearAnimeFlag = false;
                }
            }
        };

        // The thumbnail starts on the now-play image of the running season.
        if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying) {
            builder.Texture = DoubtTwoStatusPopupTexture.Doubt1ThumnailNowPlay;
        } else {
            builder.Texture = DoubtTwoStatusPopupTexture.Doubt2ThumnailNowPlay;
        }

        return builder;
    }

private static IVFGameObjectBuilder CreateDoubt1ButtonBuilder(IVFTexture buttonTexture, IVFTexture thumnailTexture) {

        return new VFButtonBuilder() {
            NameAndDepth = Depth.DoubtButton,
            Hover = Color.white,
            Texture = buttonTexture,
            LocalPosition = new VFPosition(-71f, -119f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {

                Doubt1Button = gameObject.GetComponent<UITexture>();
            },
            OnClick = () => {

                SelectDoubtSeason = SeasonId.DoubtPart;

                var playDoubtThumentailTexture = PlayDoubtThumnail.GetComponent<UITexture>();
                playDoubtThumentailTexture.mainTexture = thumnailTexture.GetTexture();
                // Restart the fade so the new thumbnail appears gradually.
                ThumnailAlpha = 0;
                ThumnailAppearAnimeFlag = true;

                var doubtButton1Texture = Doubt1Button.GetComponent<UITexture>();
                var doubtButton2Texture = Doubt2Button.GetComponent<UITexture>();
                // Clicking the playing season's own button restores the starting textures and
                // shows the off play button. In the other branch doubt one is the non-playing
                // season, so with doubt two playing this gives Doubt1 PinkSelectOn, Doubt2
                // GlaySelectOff and the on button at alpha 1.
                if (true == DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying) {

                    doubtButton1Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOn.GetTexture();
                    doubtButton2Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOff.GetTexture();
                    PlaySelectDoubtOffButton.alpha = 1;
                    PlaySelectDoubtOnButton.alpha = 0; 
                } else {

                    
                    doubtButton1Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOn.GetTexture();
                    doubtButton2Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOff.GetTexture();
                    PlaySelectDoubtOffButton.alpha = 0;
                    PlaySelectDoubtOnButton.alpha = 1;
                }
            }
        };
    }

    private static IVFGameObjectBuilder CreateDoubt2ButtonBuilder(IVFTexture buttonTexture, IVFTexture thumnailTexture) {

        return new VFButtonBuilder() {
            NameAndDepth = Depth.DoubtButton,
            Hover = Color.white,
            Texture = buttonTexture,
            LocalPosition = new VFPosition(69f, -119f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = (gameObject) => {

                Doubt2Button = gameObject.GetComponent<UITexture>();
            },
            OnClick = () => {

                SelectDoubtSeason = SeasonId.DoubtTwo;

                var playDoubtThumentailTexture = PlayDoubtThumnail.GetComponent<UITexture>();
                playDoubtThumentailTexture.mainTexture = thumnailTexture.GetTexture();

                var doubtButton1Texture = Doubt1Button.GetComponent<UITexture>();
                var doubtButton2Texture = Doubt2Button.GetComponent<UITexture>();
                ThumnailAlpha = 0;
                ThumnailAppearAnimeFlag = true;

                // Mirror of the Doubt1 handler: with doubt one playing, picking Doubt2 makes it
                // pink select-on and reveals the on play button; with doubt two playing it returns
                // to the starting textures.
                if (true == DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying) {
                    doubtButton1Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOff.GetTexture();
                    doubtButton2Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOn.GetTexture();
                    PlaySelectDoubtOffButton.alpha = 0;
                    PlaySelectDoubtOnButton.alpha = 1;
                } else {
                    doubtButton1Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOff.GetTexture();
                    doubtButton2Texture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOn.GetTexture();
                    PlaySelectDoubtOffButton.alpha = 1;
                    PlaySelectDoubtOnButton.alpha = 0;
                }
            }
        };
    }

    /// <summary>
    /// Shown while the chosen season is the one already playing; it has no collider and no click
    /// handler.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlaySelectDoubtOffButtonBuilder() {

        return new VFButtonBuilder() {
            NameAndDepth = Depth.PlaySelectDoubtButton,
            Texture = DoubtTwoStatusPopupTexture.PlayDoubtButtonOff,
            LocalPosition = new VFPosition(0f, -267f, 0f),
            HasBoxCollider = false,
            AddSetting = (gameObject) => {

                PlaySelectDoubtOffButton = gameObject.GetComponent<UITexture>();
            }
        };
    }

    private static IVFGameObjectBuilder CreatePlaySelectDoubtOnButtonBuilder() {

        return new VFButtonBuilder() {
            NameAndDepth = Depth.PlaySelectDoubtButton,
            Texture = DoubtTwoStatusPopupTexture.PlayDoubtButtonOn,
            LocalPosition = new VFPosition(0f, -267f, 0f),
            SE = ResourceSE.SE_05,
            AddSetting = (gameObject) => {

                ButtonUtility.PressedScaleUpEffect(gameObject);

                PlaySelectDoubtOnButton = gameObject.GetComponent<UITexture>();
                // Starts hidden, and a season button raises it to 1 when the other season is
                // chosen.
                PlaySelectDoubtOnButton.alpha = 0;
            },
            OnClick = () => {

                // Both prefs are reset before the switch and regardless of its result.
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();

                switch (SelectDoubtSeason) {

                    case SeasonId.DoubtPart:

                        // The session's SeasonId is set before the request, and the callback
                        // changes scene only when result is true. DoubtPart leads to MyPage and
                        // DoubtTwo to DoubtTwoMypage; any other season leads to no request at all.
                        var doubtPartSession = SessionManager.Story;
                        doubtPartSession.SeasonId = SeasonId.DoubtPart;
                        new SwitchSeasonDao(result => {

                            if (!result) return;
                            Scene.MyPage.Move();
                        }).Execute();
                        break;

                    case SeasonId.DoubtTwo:
        
                        var doubtTwoSession = SessionManager.Story;
                        doubtTwoSession.SeasonId = SeasonId.DoubtTwo;
                        new SwitchSeasonDao(result => {

                            if (!result) return;
                            Scene.DoubtTwoMypage.Move();
                        }).Execute();

                        break;
                }
            }
        };
    }

}
