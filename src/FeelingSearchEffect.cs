/*
 * Shows a list of messages one at a time over a half-transparent backing texture, then reports
 * back once the last one is dismissed. Create invokes the callback at once for an empty list.
 * Otherwise CreatePanel resets the shared state and builds a panel holding the backing and a
 * screen-sized tap button whose label shows FeelingList[Index]. Each tap advances Index and either
 * rebuilds the button for the next message or starts BlendOut. The backing's Update drives both
 * fades from CurrentStatus and Timer and finally sets IsDestroy, which lets the panel be destroyed
 * and run the callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;


public class FeelingSearchEffect : ISearchEffect {
    // ガワテクスチャ
    private class FeelingTexture : AbstractVFTexture {

        protected override string Name {
            get {
                return "OutsideMask";
            }
        }
    }

    private enum Depth {
        FeelingPopupMask = 0,
        FeelingPopupBase = 1,
        FeelingPopupPlayerName = 2,
        FeelingPopupMessage = 3,
        FeelingPopupButton = 4
    }

    // 現在のステータス
    private enum Status {
        /// <summary>待機状態.</summary>
        Idle,
        /// <summary>ブレンドイン.</summary>
        BlendIn,
        /// <summary>ブレンドアウト.</summary>
        BlendOut,
        /// <summary>削除.</summary>
        Destroy
    }

    /// <summary>演出待機時間.</summary>
    const float WaitTime = 0.2f;
    /// <summary>現在のステータス.</summary>
    Status CurrentStatus;
    /// <summary>共有タイマー.</summary>
    float Timer;
    /// <summary>メッセージリスト.</summary>
    IList<IVFMessage> _FeelingList = new List<IVFMessage>();
    /// <summary>インデックス.</summary>
    int Index;
    /// <summary>削除判定.</summary>
    bool IsDestroy;
    /// <summary>
    /// ガワテクスチャ.
    /// </summary>
    // ローカル画像のため final にしています
    static readonly IVFTexture Feeling = new FeelingTexture();

    /// <summary>
    /// Create checks this list for emptiness and each message label reads FeelingList[Index] from
    /// it, so fill it before calling Create.
    /// </summary>
    public IList<IVFMessage> FeelingList {
        get {
            return _FeelingList;
        }
    }

    /// <summary>
    /// マスクの削除判定.
    /// </summary>
    public bool IsMaskDestroy { 
        get {
            return false;
        }
    }

    // コンストラクタ
    public FeelingSearchEffect() {}

    /// <summary>
    /// Fuiを作成する.
    /// </summary>
    /// <param name="callback">破棄時のコールバック.</param>
    // 引数: コールバック
    // 戻り値: なし
    public void Create(Action callback) {
        // With no messages there is nothing for a label to show, so the callback runs at once and
        // no panel is built.
        var isMessageEmpty = FeelingList == null || FeelingList.Count == 0;
        if(isMessageEmpty) {
            callback();
        } else {
            CreatePanel(callback).Create();
        }
    }

    /// <summary>
    /// エフェクトパネルを生成する.
    /// </summary>
    /// <param name="callback">破棄時のコールバック.</param>
    /// <returns>生成したパネル.</returns>
    // 引数: コールバック
    // 戻り値: パネルインスタンス
    IVFPanelBuilder CreatePanel(Action callback) {
        // Resetting status, flag and index lets one instance run again after an earlier pass ended
        // in BlendOut with IsDestroy set.
        CurrentStatus = Status.BlendIn;
        IsDestroy = false;
        Index = 0;

        // The panel polls IsDestroy through the lambda, so the flag set at the end of BlendOut
        // removes the panel and then runs the callback.
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.FeelingPopup,
            IsDestroy = () => IsDestroy,
            AfterDestroy = () => callback(),
            Children = {
                CreateFeelingBuilder(),
                CreateButtonBuilder()
            }
        };
    }

    /// <summary>
    /// メッセージを生成する.
    /// </summary>
    /// <returns>生成したビルダー.</returns>
    // 引数: なし
    // 戻り値: ビルダーインスタンス
    private IVFGameObjectBuilder CreateFeelingBuilder() {
        Timer = 0;
        float progressRate = 0f;

        // Assigned in AddSetting once the GameObject exists; the alpha starts at 0 there, so
        // BlendIn fades up from invisible.
        UITexture texture = null;
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.FeelingPopupBase,
            Texture = Feeling,
            Height = VFSettingManager.Config.BaseHeight,
            Width = VFSettingManager.Config.BaseWidth,
            Update = () => {
                switch(CurrentStatus) {
                    case Status.Idle:
                        // 待機状態
                        texture.alpha = 0.5f;
                        break;
                    // BlendIn example with WaitTime 0.2 s: after 0.1 s progressRate is 0.5 and
                    // alpha 0.25. Once Timer reaches 0.2 the alpha is pinned at 0.5 and the state
                    // drops to Idle, which holds it there.
                    case Status.BlendIn:
                        // ブレンドイン
                        Timer += Time.deltaTime;
                        progressRate = Timer / WaitTime;
                        if(Timer < WaitTime) {
                            texture.alpha = progressRate * 0.5f;
                        } else {
                            texture.alpha = 0.5f;
                            CurrentStatus = Status.Idle;
                        }
                        break;
                    // BlendOut mirrors BlendIn from 0.5 down to 0, for example 0.25 after 0.1 s.
                    // It counts from the Timer zeroed by the final tap.
                    case Status.BlendOut:
                        // ブレンドアウト
                        Timer += Time.deltaTime;
                        progressRate = Timer / WaitTime;
                        if(Timer < WaitTime) {
                            texture.alpha = 0.5f - (progressRate * 0.5f);
                        } else {
                            texture.alpha = 0;
                            IsDestroy = true;
                        }
                        break;
                    case Status.Destroy:
                        // 破棄待機中
        					break;
                }
            }
        };
        builder.AddSetting += (obj) => {
            texture = obj.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.alpha = 0;
        };

        return builder;
    }

    /// <summary>
    /// メッセージ生成のビルダーを生成する.
    /// </summary>
    /// <param name="callback">生成完了時のコールバック.</param>
    /// <returns>ビルダー.</returns>
    // 引数: コールバック
    // 戻り値: ビルダーインスタンス
    IVFGameObjectBuilder CreateMessageBuilder(EventDelegate.Callback callback) {
        // The label reads FeelingList[Index] when this builder is made, so each button built after
        // a tap shows the message at the advanced index.
        var builder = new VFLabelBuilder {
            NameAndDepth = Depth.FeelingPopupMessage,
            CharactersPerSecond = 46,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = (int)ScreenUtil.BodyAreaHeight,
            Width = (int)ScreenUtil.DisplayWidth - 60,
            Overflow = UILabel.Overflow.ClampContent,
            Message = FeelingList[Index],
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Left,
            SpacingY = 7
        };
        // The finish callback enables the tap button, so a message can't be dismissed before its
        // label reports it is done.
        builder.OnFinished += callback;

        return builder;
    }

    /// <summary>
    /// ボタン生成のビルダーを生成する.
    /// </summary>
    /// <returns>ビルダー.</returns>
    // 引数: なし
    // 戻り値: ビルダーインスタンス
    IVFGameObjectBuilder CreateButtonBuilder() {
        var isEnabled = false;
        var isDestroy = false;
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.FeelingPopupButton,
            LocalPosition = new VFPosition(0, 0, 0),
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
            OnClick = () => {
                // Example with two messages: the first tap makes Index 1 and sets Idle, and a new
                // button shows message 1. The second tap makes Index 2, which equals Count, so
                // BlendOut starts and no button follows.
                Index++;
                Timer = 0;
                isDestroy = true;
                if(Index >= FeelingList.Count) {
                    CurrentStatus = Status.BlendOut;
                } else {
                    CurrentStatus = Status.Idle;
                }
            },
            IsEnabled = () => isEnabled
        };

        builder.Children.Add(CreateMessageBuilder(() => isEnabled = true));

        builder.IsDestroy = () => isDestroy;
        builder.AfterDestroy += () => {
            // Only Idle, set by a tap with messages left, leads to a replacement button in the
            // same parent; in BlendOut the panel is left to fade out and be destroyed.
            if(CurrentStatus != Status.Idle) {
                // 削除を待つ
                return;
            }

            CreateButtonBuilder().Create(builder.Parent);
        };

        return builder;
    }
}
