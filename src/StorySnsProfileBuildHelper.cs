/*
 * For each profile entry, five UI builders are created: category label, category background, icon,
 * body label and body background. Their AddSetting callbacks stack them vertically through the
 * shared static fields _BottomPositionY, PrevBlockY and PrevBlockHeight, so the positions each
 * callback computes depend on the order in which the callbacks run. Reset restores the starting
 * values before a new build. The body background also runs a small state machine. When the scroll
 * view reaches its block, the machine stops scrolling, covers the screen with a transparent mask,
 * waits half a second or for a tap, then plays a search effect once per saved effect set ID and
 * resumes scrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// プロフィール画面ビルドヘルパクラス。
/// </summary>
public class StorySnsProfileBuildHelper
{
    /// <summary>
    /// 区切りの間隔。
    /// </summary>
    private const float SpaceHeight = 5f;

    /// <summary>
    /// 生成後のマスク準備時間。
    /// </summary>
    private const float WaitTime = 0.5f;

    /// <summary>
    /// 子要素のY座標.
    /// </summary>
    private static float _BottomPositionY;

    /// <summary>
    /// 1つ前のブロック高さ。
    /// </summary>
    private static float PrevBlockHeight;

    /// <summary>
    /// 1つ前のブロックY座標。
    /// </summary>
    private static float PrevBlockY;

    /// <summary>
    /// プロフィールの最下部にあたるY座標。
    /// </summary>
    public static float BottomPositionY {
        get {
            // The value is relative to the header's bottom; _BottomPositionY starts at -20 after
            // Reset and becomes more negative as each body block is laid out.
            return StorySnsHeaderBuildHelper.BottomPositionY + _BottomPositionY;
        }
    }

    /// <summary>
    /// UVF.Core.IVFGameObjectBuilderのリストを作成する。
    /// プロフィールではタイムライン1つに対し、情報が複数必要なので
    /// 複数レイアウトを作る。
    /// </summary>
    /// <param name="dtoList">生成の元になるデータリスト。</param>
    public static IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsProfileDto> dtoList)
    {
        // An empty list yields an empty result. Per entry, the header background is added before
        // the body label and the body background because the body label reads
        // PrevBlockY/PrevBlockHeight written by the header background, and the body background
        // reads the values the body label writes.
        IList<IVFGameObjectBuilder> resultList = new List<IVFGameObjectBuilder>();
        foreach (StorySnsProfileDto dto in dtoList) {
            resultList.Add(CreateCategoryNameLabelBuilder(dto.CategoryName));
            resultList.Add(CreateCategoryNameBackgroundBuilder());
            resultList.Add(CreateCategoryIconBuilder(dto.Icon));
            resultList.Add(CreateBodyLabelBuilder(dto.Body));
            resultList.Add(CreateBodyBackgroundBuilder(dto));
        }
        return resultList;
    }

    /// <summary>
    /// 各要素のY座標をリセットする。
    /// </summary>
    public static void Reset()
    {
        // The fields are static, so without this call a second build would start stacking from
        // where the previous one ended instead of 20 units below the header.
        _BottomPositionY = -20f;
        PrevBlockHeight = 0f;
        PrevBlockY = 0f;
    }

    /// <summary>
    /// タイトル テキストのレイアウトを作成する。
    /// </summary>
    /// <param name="category">カテゴリタイトル。</param>
    private static IVFGameObjectBuilder CreateCategoryNameLabelBuilder(string category)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ProfileCategoryNameLabel;
        builder.Message = new VFMessage(category);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.white;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Width = 360;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.AddSetting += gameObject => {
            // The position is computed inside the callback so it uses the current stack bottom, 2
            // units below the header background's centre and shifted right of the icon column at
            // -195.
            builder.LocalPosition = new VFPosition(-30f, BottomPositionY - 2f, 0f);
        };
        return builder;
    }

    /// <summary>
    /// タイトル背景のレイアウトを作成する。
    /// </summary>
    private static IVFGameObjectBuilder CreateCategoryNameBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProfileCategoryNameBackground;
        builder.Sprite = StorySnsAtlas.ProfileItemHeaderBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 440;
        builder.AddSetting += gameObject => {
            builder.LocalPosition = new VFPosition(0f, BottomPositionY, 0f);
            // The header background's height and Y are recorded so the body label that follows can
            // be placed directly beneath this header.
            PrevBlockHeight = builder.Height;
            PrevBlockY = BottomPositionY;
        };
        return builder;
    }

    /// <summary>
    /// 中央左寄せのアイコンのレイアウトを作成する。
    /// </summary>
    /// <param name="icon">アイコン画像テクスチャ。</param>
    private static IVFGameObjectBuilder CreateCategoryIconBuilder(IVFTexture icon)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProfileCategoryIcon;
        builder.Texture = icon;
        builder.AddSetting += gameObject => {
            // The icon sits 44 units below the header row's Y, at the left edge of the block.
            builder.LocalPosition = new VFPosition(-195f, BottomPositionY - 44f, 0f);
        };
        return builder;
    }

    /// <summary>
    /// 本文テキストのレイアウトを作成する。
    /// </summary>
    /// <param name="body">本文。</param>
    private static IVFGameObjectBuilder CreateBodyLabelBuilder(string body)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ProfileBodyLabel;
        builder.Message = new VFMessage(StringUtil.ReplaceUserName(body));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Width = 360;
        builder.MaxLine = 100;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.AddSetting += gameObject => {
            // The label is centred half of its padded height below the previous block's lower
            // edge. For example, with PrevBlockY -100, PrevBlockHeight 40 and label height 100:
            // -100 - 20 - (130 / 2) = -185.
            float newY = PrevBlockY - (PrevBlockHeight / 2) - ((builder.Height + 30f) / 2);
            builder.LocalPosition = new VFPosition(5f, newY, 0f);
            PrevBlockY = newY;
            // The recorded height is the label height plus 30 padding plus 1, e.g. 131 for a
            // 100-high label; the body background uses it as its own height.
            PrevBlockHeight = builder.Height + 30f + 1f;
        };
        return builder;
    }

    /// <summary>
    /// 本文背景のレイアウトを作成する。
    /// </summary>
    /// <param name="profileDto">プロフィールの生成元データ。</param>
    private static IVFGameObjectBuilder CreateBodyBackgroundBuilder(StorySnsProfileDto profileDto)
    {
        // 表示領域に入ったら停止するまでの距離。
        var executeDistance = 0f;

        // マスク展開中に遅延カウントを行わせる。
        var waitTime = 0f;

        // 開始状態として有効状態のを Standby 状態にする。
        Status status = Status.Standby;

        // The mask panel stays up while the status is Wait and is torn down as soon as any other
        // status is set.
        Func<bool> isMaskDestroy = () => {
            return (status != Status.Wait);
        };

        // Tapping the mask skips the rest of the half-second wait and goes straight to the effect
        // step.
        Action clickMaskAction = () => {
            status = Status.Execute;
        };

        // In search mode, an entry with effect set ID 0 has nothing to play, so its block never
        // stops the scroll.
        if (SessionManager.StorySns.IsSearch && profileDto.EffectSetId == 0) {
            status = Status.Disable;
        }
        
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProfileBodyBackground;
        builder.Sprite = StorySnsAtlas.ProfileItemBodyBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 440;
        builder.AddSetting += gameObject => {
            // SetDimensionsで横と高さを設定する。
            UISprite sprite = gameObject.GetComponent<UISprite>();
            sprite.type = UIBasicSprite.Type.Sliced;
            // The height comes from PrevBlockHeight as written by this entry's body label, so the
            // background matches the padded text height.
            sprite.SetDimensions(builder.Width, (int)PrevBlockHeight);

            // Boxcollider 監視用
            gameObject.GetComponent<BoxCollider>().size = new Vector3(440f, PrevBlockHeight);

            // Y座標を設定する。
            float topBodyPositionY = BottomPositionY - (PrevBlockHeight / 2);
            // PrevBlockY now holds the body label's centre, so the background is centred behind
            // the text.
            builder.LocalPosition = new VFPosition(0f, PrevBlockY, 0f);
            // The stack bottom moves down by the block height plus a 50-unit gap, e.g. 131 + 50 =
            // 181. topBodyPositionY, which executeDistance uses, was read before this change.
            _BottomPositionY -= PrevBlockHeight + 50;

            // マスクが消える位置を演算する。
            executeDistance = 96 - (topBodyPositionY + ScreenUtil.DisplayHeight / 2) + (PrevBlockHeight / 2);
        };
        // The state moves one way only: Standby leads to Wait, Wait leads to Execute, and Execute
        // leads to Disable. Disable does nothing, so each block triggers at most once.
        builder.Update = (() => {
            switch (status) {
                case Status.Disable:
                    // 何も実行しない。
                    break;
                case Status.Standby:
                    // 範囲に入ったら。
                    if ((StorySnsScrollBuildHelper.PositionY - StorySnsScrollBuildHelper.DefaultTopPositionY) >= executeDistance) {
                        // Stop only clears a flag; the scroll helper's UpdateOffset turns that
                        // flag into disabling the drag effect.
                        StorySnsScrollBuildHelper.Stop();
                        // Wait is set before the mask is created so the mask's destroy condition
                        // is false while it is shown.
                        status = Status.Wait;

                        // マスク生成
                        IVFPanelBuilder builderMask = CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction);
                        builderMask.Create();
                    }
                    break;
                case Status.Wait:
                    // This adds up Time.deltaTime across calls until 0.5 seconds have passed, then
                    // moves on.
                    if (waitTime < 0.5f) {
                        waitTime += Time.deltaTime;
                    } else {
                        status = Status.Execute;
                    }
                    break;
                case Status.Execute:
                    // ストライクエフェクトを「保存済みではない」かつ「演出IDを持っていたら」再生する。
                    if (SessionManager.StorySns.IsSearch && !StorySnsPrefs.IsSaved(profileDto.EffectSetId)) {
                        // In search mode an ID of 0 is already Disable, so this check matters only
                        // for entries that passed that guard.
                        if (profileDto.EffectSetId != 0) {
                            var strikeBuilder = new SearchEffectBuilder();
                            strikeBuilder.EffectSetId = profileDto.EffectSetId;
                            strikeBuilder.Sqlite = ResourceSqlite.StorySns;
                            // In this branch scrolling resumes only from the effect's callback,
                            // after the ID is stored so the effect is not replayed.
                            strikeBuilder.Callback += () => {
                                StorySnsPrefs.Save(profileDto.EffectSetId);
                                Debug.Log(" EffectSetId : " + profileDto.EffectSetId + "のイベント実行を保存しました。");
                                StorySnsScrollBuildHelper.Start();
                            };
                            Debug.Log("演出セットID" + strikeBuilder.EffectSetId + "をセットする");
                            strikeBuilder.Create();
                        }
                        // Disable stops this block from reaching the effect step again.
                        status = Status.Disable;
                    } else {
                        // When not in search mode or the effect was already saved, scrolling
                        // resumes straight away.
                        StorySnsScrollBuildHelper.Start();
                        status = Status.Disable;
                    }
                    break;
            }
        });
        return builder;
    }

    /// <summary>
    /// マスクパネルのレイアウトを作成する。
    /// </summary>
    /// <param name="isDestroy">マスクパネルを終了する条件。</param>
    /// <param name="onClick">クリックイベント。</param>
    private static IVFPanelBuilder CreateMaskPanelBuilder(Func<bool> isDestroy, Action onClick)
    {
        var builderPanel = new VFPanelBuilder();
        builderPanel.NameAndDepth = PanelDepth.PopupMask;
        // The panel polls this condition to decide when to remove itself, which ties the mask's
        // lifetime to the body background's status.
        builderPanel.IsDestroy += isDestroy;
        builderPanel.Children.Add(CreateMaskButtonBuilder(onClick));
        return builderPanel;
    }

    /// <summary>
    /// マスク画像を作成するビルドヘルパー部品 - 透明ボタンのレイアウトを作成する。
    /// </summary>
    /// <param name="onClick">クリックしたときのイベント。</param>
    private static IVFGameObjectBuilder CreateMaskButtonBuilder(Action onClick)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ProfileMaskButton;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        // The button covers the whole display, so a tap anywhere on the mask runs onClick.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.OnClick += onClick;
        return builder;
    }

    // ビルド時専用描画順番
    private enum Depth
    {
        /// <summary>
        /// Declaration order gives these members the values 0 to 5, which NameAndDepth receives;
        /// the backgrounds come first and the mask button last.
        /// </summary>
        ProfileCategoryNameBackground,
        ProfileBodyBackground,
        ProfileCategoryIcon,
        ProfileCategoryNameLabel,
        ProfileBodyLabel,
        ProfileMaskButton,
    }

    /// <summary>
    /// プロフィールの状態。
    /// </summary>
    private enum Status {

        /// <summary>
        /// 無効状態。
        /// </summary>
        Disable, 

        /// <summary>
        /// 有効状態。
        /// </summary>
        Standby,

        /// <summary>
        /// 待機状態。
        /// </summary>
        Wait, 

        /// <summary>
        /// 実行状態。
        /// </summary>
        Execute,
    }
}
