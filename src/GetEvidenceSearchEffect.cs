/*
 * Plays the evidence-acquired popup: a framed image grows, fades in and rises from StartY to the
 * centre, gets a tape strip unrolled across it, then shrinks, fades and sinks back before the
 * panel is destroyed. CreatePanelBuilder picks the entry path from Type. Nothing starts the frame
 * at once; ScreenShot first shows a blinking camera icon whose tap fires a white flash; SaveImage
 * first shows a blinking save button. The flash and the save button each rebuild the frame when
 * destroyed. Every stage shares CurrentStatus and Timer, so whichever lambda changes the status
 * hands control to the next stage.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class GetEvidenceSearchEffect : ISearchEffect {
    class FlashTexture : AbstractVFTexture {

        protected override string Name {
            get {
                return "whiteBG";
            }
        }
    }

    private enum Depth {
        CapCameraIcon = 0,
        SaveButton = 1,
        ShotFlash = 2,
        Frame = 3,
        Name = 4,
        Icon = 5,
        Button = 6,
        Tape = 7
    }

    /// <summary>
    /// Stage sequence: ScreenShot or SaveImage may precede Open, then TapeOn, Wait, Close and
    /// Destroy; the panel is removed only at Destroy.
    /// </summary>
    private enum Status {
        /// <summary>ScreenShot.</summary>
        ScreenShot,
        /// <summary>SaveImage.</summary>
        SaveImage,
        /// <summary>開く.</summary>
        Open,
        /// <summary>テープオン.</summary>
        TapeOn,
        /// <summary>待機.</summary>
        Wait,
        /// <summary>閉じ中.</summary>
        Close,
        /// <summary>削除.</summary>
        Destroy
    }

    /// <summary>演出待機時間.</summary>
    const float WaitTime = 1f;
    /// <summary>開閉演出の待機時間.</summary>
    const float DestinationTime = 0.4f;
    /// <summary>フレームの縦幅.</summary>
    const int Height = 305;
    /// <summary>フレームの横幅.</summary>
    const int Width = 305;
    /// <summary>出現位置.</summary>
    static readonly float StartY = ScreenUtil.BodyAreaBottom - ScreenUtil.FooterHeight / 2f;
    /// <summary>終了位置</summary>.
    const float TargetY = 0;
    /// <summary>毎秒移動速度.</summary>
    readonly float Speed = (TargetY - StartY) / DestinationTime;
    /// <summary>現在のステータス.</summary>
    Status CurrentStatus;
    /// <summary>共有タイマー.</summary>
    float Timer;
    /// <summary>
    /// flashテクスチャ.
    /// </summary>
    // ローカル画像のため final にしています
    static readonly IVFTexture Flash = new FlashTexture();

    /// <summary>入手した資料のID.</summary>
    public int EvidenceId { get; set; }
    /// <summary>入手した資料のテクスチャ.</summary>
    public IVFTexture IconTexture { get; set; }
    /// <summary>タップで画面が消えるかどうかを判定する.</summary>
    public bool IsTapClose { get; set; }
    /// <summary>表示するスクリーンショットボタンの種類.</summary>
    public bool IsScreenShot { get; set; }
    /// <summary>呼ばれたシーンの名前.</summary>
    public Scene.Name? CallerScene { get; set; }

    public GetEvidenceType Type { get; set; }

    /// <summary>
    /// マスクの削除判定.
    /// </summary>
    public bool IsMaskDestroy {
        get {
            return false;
        }
    }

    // コンストラクタ
    public GetEvidenceSearchEffect() {}

    /// <summary>
    /// 証拠入手Fuiを作成する.
    /// </summary>
    /// <param name="callback">破棄時のコールバック.</param>
    // 引数: コールバック
    // 戻り値: なし
    public void Create(Action callback) {
        // The callback is stored in the panel's AfterDestroy, where it is null-checked, so it runs
        // only when the whole popup is gone.
        CreatePanelBuilder(callback).Create();
    }

    /// <summary>
    /// エフェクトを生成する.
    /// </summary>
    /// <param name="callback">破棄時のコールバック.</param>
    /// <returns>生成結果.</returns>
    // 引数: コールバック
    // 戻り値: 生成インスタンス
    IVFGameObjectBuilder CreatePanelBuilder(Action callback) {
        CurrentStatus = Status.Open;

        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.GetEvidencePopup,
            IsDestroy = () => CurrentStatus == Status.Destroy,
            AfterDestroy = () => {
                // An EvidenceId of 0 or below skips the gain-state update. The tutorial steps
                // below are set only after the callback has returned.
                if(EvidenceId > 0) {
                    // 取得状態の更新
                    EvidenceBarBuildHelper.UpdateGainState(EvidenceId);
                }
                if(callback != null) {
                    //CBを実行する
                    callback();
                }
                //チュートリアル進行フラグとインデックスをセ ットする
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00){
                    StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00Popup4);
                }
                //チュートリアル進行フラグとインデックスをセ ットする
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02){
                    StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Arrow3);
                }


            }
        };

        // Each case adds one first child. On the ScreenShot and SaveImage paths, that child's
        // AfterDestroy later adds the frame into the same parent.
        switch(Type) {
            case GetEvidenceType.Nothing:
                CurrentStatus = Status.Open;
                builder.Children.Add(CreateGetEvidenceBuilder());
                break;
            case GetEvidenceType.ScreenShot:
                CurrentStatus = Status.ScreenShot;
                //チュートリアル進行フラグとインデックスをセ ットする
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11) {
                    StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD11Popup1);
                }
                builder.Children.Add(CreateCameraIconBuilder());
                break;
            case GetEvidenceType.SaveImage:
                CurrentStatus = Status.SaveImage;
                builder.Children.Add(CreateSaveButtonBuilder());
                break;
        }

        return builder;
    }

    /// <summary>
    /// 証拠入手演出Fuiを生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    IVFGameObjectBuilder CreateGetEvidenceBuilder() {
        // The captured position is changed by UpdatePosition and returned each frame; waitTime
        // counts only the Wait stage.
        var position = new VFPosition(0, StartY, 0);
        float waitTime = 0;

        GameObject frame = null;
        UITexture uiTexture = null;

        // Resetting the shared Timer makes the 0.4 s opening measure from 0 even if this instance
        // has run before.
        Timer = 0;
        float progressRate = 0;
        // Y 軸の移動量
        float distanceY = TargetY - StartY;

        // The constructor callback captures the frame GameObject and its UITexture, which the
        // scale and alpha updates read. LocalScale starts at zero so the frame grows from nothing.
        var builder = new VFGameObjectBuilder((gameObject) => {
            frame = gameObject;
            uiTexture = gameObject.GetComponent<UITexture>();
        });
        builder.LocalScale = Vector3.zero;

        builder.NameAndDepth = Depth.Frame;
        if(IconTexture != null) {
            builder.Texture = IconTexture;
        }
        builder.LocalPosition = position;
        builder.Height = Height;
        builder.Width = Width;
        builder.UpdatePosition += () => {
            switch(CurrentStatus) {
                case Status.Open:
                    if(progressRate < 1) {
                        // Sine ease-in: at progressRate 0 the sine is 1 and Y is StartY; at 1 it
                        // is 0 and Y is TargetY. At 0.5, sin 45° ≈ 0.707, so the frame has covered
                        // about 29% of distanceY.
                        position.Y = StartY + (distanceY - distanceY * Mathf.Sin((1.0f - progressRate) * 90 * Mathf.Deg2Rad));
                    } else {
                        position.Y = 0;
                        // Switching to TapeOn before building the tape keeps this branch from
                        // running again and making a second tape; the tape is parented to the
                        // frame.
                        CurrentStatus = Status.TapeOn;
                        // 演出が終わったらテープ演出を出す
                        CreateGetEvidenceTapeBuilder().Create(frame);
                    }
                    break;

                case Status.TapeOn:
                    break;

                // With IsTapClose the frame stays in Wait until a tap. Otherwise it counts
                // WaitTime (1 s) and then starts Close, zeroing Timer and progressRate so the
                // shrink and fade begin from full size.
                case Status.Wait:
                    // 待機状態
                    if(IsTapClose) {
                        // 待機中のタップを許可
                        return position;
                    }
                    if(waitTime < WaitTime) {
                        waitTime += Time.deltaTime;
                    } else {
                        Timer = 0;
                        progressRate = 0;
                        CurrentStatus = Status.Close;
                    }
                    break;

                case Status.Close:
                    // 閉じ中
                    if(position.Y > StartY) {
                        // Speed is (TargetY - StartY) / 0.4. With StartY below zero Speed is
                        // positive, Y drops back toward StartY and covers the distance in about
                        // 0.4 s. Reaching StartY sets Destroy, which the panel's IsDestroy picks
                        // up.
                        position.Y -= Time.deltaTime * Speed;
                    } else {
                        position.Y = StartY;
                        CurrentStatus = Status.Destroy;
                    }
                    break;
            }

            return position;
        };

        builder.UpdateScale += () => {
            // In Open the scale tracks progressRate, for example 0.5 at 0.2 s, until localScale.x
            // reaches 1. In Close it is 1 - progressRate until x drops to 0. ScreenShot, SaveImage
            // and Destroy give zero scale.
            switch(CurrentStatus) {
                case Status.Open:
                    if(frame.transform.localScale.x < 1) {
                        return new Vector3(progressRate, progressRate);
                    } else {
                        return Vector3.one;
                    }
                case Status.TapeOn:
                    return Vector3.one;
                case Status.Wait:
                    return Vector3.one;
                case Status.Close:
                    if(frame.transform.localScale.x > 0) {
                        return Vector3.one - new Vector3(progressRate, progressRate);
                    } else {
                        return Vector3.zero;
                    }
                default:
                    return Vector3.zero;
            }
        };

        // 共通の更新処理
        builder.Update += () => {
            // 演出の進行率
            progressRate = Timer / DestinationTime;
            // Timer advances after progressRate is taken, so the rate trails by one frame. Timer
            // also keeps running through TapeOn and Wait, which is why every move into Close
            // zeroes it first.
            Timer += Time.deltaTime;
        };

        builder.Update += () => {
            switch(CurrentStatus) {
                case Status.Open:
                    // Alpha rises with progressRate in Open and is pinned at 1 once reached. Close
                    // fades it as 1 - progressRate, for example 0.5 at 0.2 s.
                    if(uiTexture.alpha < 1) {
                        uiTexture.alpha = progressRate * 1;
                    } else {
                        uiTexture.alpha = 1;
                    }
                    break;

                case Status.TapeOn:
                    uiTexture.alpha = 1;
                    break;

                case Status.Wait:
                    uiTexture.alpha = 1;
                    break;

                case Status.Close:
                    uiTexture.alpha = 1 - progressRate * 1;
                    break;

                default:
                    uiTexture.alpha = 0;
                    break;
            }
        };

        // The tap area exists only with IsTapClose, but the tape image accepts taps in Wait either
        // way.
        if(IsTapClose) {
            builder.Children.Add(CreateButtonBuilder());
        }

        return builder;
    }

    /// <summary>
    /// 証拠入手演出中に押されるタップ領域を生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    IVFGameObjectBuilder CreateButtonBuilder() {
        // Covers the 305 × 305 frame and accepts taps only in Wait. It is removed as soon as Close
        // begins, so a second tap can't zero Timer mid-close.
        return new VFButtonBuilder {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = Height,
            Width = Width,
            OnClick = () => {
                Timer = 0;
                CurrentStatus = Status.Close;
            },
            IsDestroy = () => CurrentStatus == Status.Close,
            IsEnabled = () => CurrentStatus == Status.Wait
        };
    }

    /// <summary>
    /// 証拠入手のテープ演出を生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    private IVFGameObjectBuilder CreateGetEvidenceTapeBuilder() {
        // Tape timing is local: nothing moves for the first second after the tape panel appears,
        // then the clip window widens each frame by a growing step.
        float speed = 19f;
        float waitTime = 0f;
        UIPanel uiPanel = null;
        const float WaitTime = 1f;
        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.GetEvidenceTape,
            Children = {
                CreateTapeImageBuilder()
            },
            Update = () => {
                waitTime += Time.deltaTime;
                if(waitTime < WaitTime) {
                    return;
                }
                // A clip width (z) of 299 or more pins the region at centre 0 and width 299 and
                // stops the growth. Each frame before that sets Wait, so the popup counts as
                // waiting from the first growth step.
                if(uiPanel.baseClipRegion.z >= 299) {
                    uiPanel.baseClipRegion = new Vector4(0f, 0f, 299, 80);
                    return;
                }
                CurrentStatus = Status.Wait;
                // The step grows by 2·e^waitTime per frame. Just after the one-second pause that
                // adds about 5.4, so the first step is about 24.4 wide.
                speed += (float)Math.Exp(waitTime) * 2;
                // NGUI's baseClipRegion holds centre in x,y and size in z,w. Shifting the centre
                // by half the added width keeps the left edge fixed while the right edge grows.
                uiPanel.baseClipRegion += new Vector4(speed / 2f, 0f, speed, 0f);
            }
        };
        builder.AddSetting += (gameObject) => {
            uiPanel = gameObject.GetComponent<UIPanel>();
            uiPanel.clipSoftness = new Vector2(0f, 0f);
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            // Starts at zero width centred on the frame's left edge, -Width/2 = -152.5, with an
            // 80-unit-high strip, so the tape is fully clipped at first.
            uiPanel.baseClipRegion = new Vector4(-Width / 2f, 0f, 0f, 80f);
        };

        return builder;
    }

    /// <summary>
    /// 証拠入手時に表示されるテープの画像を生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    private IVFGameObjectBuilder CreateTapeImageBuilder() {
        // The tape is itself a button: a tap on it in Wait closes the popup just like the tap
        // area. Hover and Pressed are white so it takes no press tint.
        return new VFButtonBuilder {
            NameAndDepth = Depth.Tape,
            Sprite = GetEvidenceAtlas.Tape,
            Hover = Color.white,
            Pressed = Color.white,
            OnClick = () => {
                Timer = 0;
                CurrentStatus = Status.Close;
            },
            IsEnabled = () => CurrentStatus == Status.Wait
        };
    }

    /// <summary>
    /// スクリーンショット用のカメラアイコンを生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    private IVFGameObjectBuilder CreateCameraIconBuilder() {
        UIButton uiButton = null;
        var isDestroy = false;
        var totalSpriteTime = 1.7f;
        var waitTime = 0f;
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CapCameraIcon,
            LocalPosition = new VFPosition(190, -290, 0),
            Sprite = GetEvidenceAtlas.CameraIcon,
            Hover = Color.white,
            Pressed = Color.white,
            UpdateSprite = () => {
                // Blink cycle: null is returned while pressed and during the first 0.2 s of each
                // cycle, CameraIcon until 1.7 s, then CameraIconPressed once as the timer resets.
                // So the pressed image comes up every 1.7 s.
                waitTime += Time.deltaTime;
                if(uiButton.state == UIButtonColor.State.Pressed) {
                    return null;
                }
                if(waitTime < 0.2f) {
                    return null;
                }
                if(waitTime >= totalSpriteTime) {
                    waitTime = 0f;
                    return GetEvidenceAtlas.CameraIconPressed;
                }
                return GetEvidenceAtlas.CameraIcon;
            },
            SE = ResourceSE.GetEvidence,
            IsDestroy = () => isDestroy
        };
        builder.AddSetting += (gameObject) => {
            uiButton = gameObject.GetComponent<UIButton>();
            uiButton.pressedSprite = GetEvidenceAtlas.CameraIconPressed.SpriteName;
        };
        builder.OnClick = () => {
            // The flash is attached to the icon's parent before the icon flags itself for removal;
            // the flash rebuilds the frame when it finishes.
            CreateCameraFlashBuilder().Create(builder.Parent);
            isDestroy = true;

            //カメラボタンをタップするとチュートリアル進行フラグとインデックスをセ ットする
            if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11) {
                StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD11WaitTutorialFinish);
            }

        };

        return builder;
    }

    /// <summary>
    /// 撮影時のフラッシュを生成する.
    /// </summary>
    /// <returns>生成インスタンス</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    IVFGameObjectBuilder CreateCameraFlashBuilder() {
        UITexture texture = null;
        var waitTime = 0f;
        var progressRate = 0f;
        var isDestroy = false;
        var position = new VFPosition(VFPositionType.Center, null, 0);


        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.ShotFlash,
            LocalPosition = position,
            Texture = Flash,
            Width = VFSettingManager.Config.BaseWidth,
            Height = VFSettingManager.Config.BaseHeight,
            HasBoxCollider = false
        };
        builder.AddSetting += (gameObject) => {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.alpha = 0;
        };

        builder.Update += () => {
            // Fades the white overlay from alpha 1 to 0 over WaitTime (1 s), for example 0.75
            // after 0.25 s, then flags itself for removal.
            if(waitTime < WaitTime) {
                waitTime += Time.deltaTime;
                progressRate = waitTime / WaitTime;
                texture.alpha = 1 - progressRate;
            } else {
                isDestroy = true;
            }
        };

        builder.IsDestroy = () => isDestroy;
        builder.AfterDestroy += () => {
            // Open must be set before the frame is built, because the frame only animates in Open
            // and gives other stages zero scale and alpha.
            CurrentStatus = Status.Open;
            CreateGetEvidenceBuilder().Create(builder.Parent);
        };

        return builder;
    }

    /// <summary>
    /// 画像保存ボタンを生成する.
    /// </summary>
    /// <returns>生成インスタンス.</returns>
    // 引数: なし
    // 戻り値: 生成インスタンス
    private IVFGameObjectBuilder CreateSaveButtonBuilder() {
        UIButton uiButton = null;
        var isDestroy = false;
        var totalSpriteTime = 1.7f;
        var waitTime = 0f;
        // Sprite and tutorial step are picked when the button is built. Any CallerScene other than
        // StoryChat, null included, takes the SNS variants.
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.SaveButton,
            LocalPosition = new VFPosition(193, -296, 0),
            Hover = Color.white,
            Pressed = Color.white
        };
        //画像保存ボタンをタップするとチュートリアル進行フラグとインデックスをセ ットする
        if(CallerScene == Scene.Name.StoryChat) {
            builder.Sprite = GetEvidenceAtlas.ButtonStoryChatSave;
            if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02) {
                StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Arrow2);
            }
        } else {
            builder.Sprite = GetEvidenceAtlas.ButtonStorySnsSave;
            if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00) {
                StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00SaveImage);
            }
        }
        builder.AddSetting += (gameObject) => {
            uiButton = gameObject.GetComponent<UIButton>();
            if(CallerScene == Scene.Name.StoryChat) {
                uiButton.pressedSprite = GetEvidenceAtlas.ButtonStoryChatSavePressed.SpriteName;
            } else {
                uiButton.pressedSprite = GetEvidenceAtlas.ButtonStorySnsSavePressed.SpriteName;
            }
        };
        // Same blink cycle as the camera icon, with the normal and pressed images picked by
        // CallerScene on each call.
        builder.UpdateSprite = () => {
            waitTime += Time.deltaTime;
            if(uiButton.state == UIButtonColor.State.Pressed) {
                return null;
            }
            if(waitTime < 0.2f) {
                return null;
            }
            if(waitTime >= totalSpriteTime) {
                waitTime = 0f;
                if(CallerScene == Scene.Name.StoryChat) {
                    return GetEvidenceAtlas.ButtonStoryChatSavePressed;
                }
                return GetEvidenceAtlas.ButtonStorySnsSavePressed;
            }
            if(CallerScene == Scene.Name.StoryChat) {
                return GetEvidenceAtlas.ButtonStoryChatSave;
            }
            return GetEvidenceAtlas.ButtonStorySnsSave;
        };
        // A tap only flags removal. The tutorial update, the return to Open and the frame build
        // happen in AfterDestroy once the button is gone.
        builder.OnClick = () => {
            isDestroy = true;
        };
        builder.IsDestroy = () => isDestroy;
        builder.AfterDestroy += () => {
            if(CallerScene == Scene.Name.StoryChat) {
                //画像が保存された後にチュートリアル進行フラグとインデックスをセ ットする
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02) {
                    StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitAnimationEvidenceGet);
                }
            } else {
                //画像が保存された後にチュートリアル進行フラグとインデックスをセ ットする
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00) {
                    StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitAnimationEvidenceGet);
                }
            }
            CurrentStatus = Status.Open;
            CreateGetEvidenceBuilder().Create(builder.Parent);
        };

        return builder;
    }
}
