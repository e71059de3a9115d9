/*
 * Builds the footer bar as a tree of panel, background and button builders, and keeps all footer
 * state in static members, so a second CreateFooterPanel call overwrites the state of the first.
 * CreateFooterPanel must run first. It records the footer type, the caller's five-entry enable
 * list and the season, then builds a story, event or regular layout whose buttons read the static
 * flags through their IsEnabled callbacks. Overlays such as the mobile menu, evidence box and end
 * info swap in one of the public five-entry state lists through ChangeFooterButtonsState, and
 * RevertFooterButtonsState later restores the creation list. Hide and Show only change Status; the
 * story layout's per-frame position callback turns that into a slide.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// フッター部分
/// </summary>
public static class FooterBuildHelper
{
    // 各ボタンの定義順に0を起点に1ずつ増やす
    enum Depth
    {
        /// <summary>
        /// Base takes 0 and each following member one more, up to Ranking at 14; these values are
        /// passed as NameAndDepth to the background and to each button.
        /// </summary>
        Base, // フッター背景

        // ストーリー以外
        // ---行----------------------
        MypageButton, // マイページ
        StoryMapButton, // ストーリーマップ
        AppealTimeButton, // アピールタイム
        OtokoZukan, // 男ずかん
        HelpButton, // ヘルプ・設定
        // ---ストーリー中-------------
        MobileMenuButton, // 携帯メニュー
        EvidenceButton, // 証拠品ボックス
        EndInfoButton, // 終了情報
        OptionButton, // シーン情報
        // ---イベント中-------------
        EventMypage,     // OTOKO TIMES
        EventStoryMap,   // OTOKOセレクション
        EventAppealTime, // 389分間の刑事たち
        EventOtokoZukan, // 男ずかん
        Ranking,         // ランキング
    }

    /// <summary>
    /// Prologue episode ids of the second and third Doubt seasons. In those seasons the end info
    /// button can be enabled only for episode ids strictly greater than these, e.g. 22 but not 21
    /// in DoubtTwo.
    /// </summary>
    enum DoubtEpisodeId
    {
        DoubtTwoPrologueEpisodeId = 21,
        DoubtThreePrologueEpisodeId = 31,
    }

    /// <summary>
    /// X offsets from the footer centre: the five buttons of every layout sit at -192, -96, 0, 96
    /// and 192, each 96 units apart and mirrored around CenterPositionX.
    /// </summary>
    private const float OutsidePositionX = 192;
    private const float InsidePositionX = 96;
    private const float CenterPositionX = 0;

    /// <summary>y座標が0のボタン〜はこの値を用いる</summary>
    private const float PositionDefaultZero = 0;
    /// <summary>
    /// Units per second for the story footer slide. With a FooterHeight of 100, the trip between
    /// the display and waiting positions takes about 100 / 165 ≈ 0.61 s, which is 2.75 units per
    /// frame at 60 fps.
    /// </summary>
    private const float SlideSpeed = 165;

    /// <summary>
    /// Slide state read by the story footer's UpdatePosition callback. Hide sets SlideOut and Show
    /// sets SlideIn from any state; the callback turns SlideOut into Waiting and SlideIn into
    /// Apparent once the target height is reached.
    /// </summary>
    enum FooterStatus
    {
        Apparent,
        SlideOut,
        Waiting,
        SlideIn,
    }

    /// <summary>
    /// Chosen by the caller of CreateFooterPanel. NotStory is further split into the event or
    /// regular layout by SessionManager.Event.IsEventSceneDisplay at creation time.
    /// </summary>
    public enum FooterType
    {
        Story,
        NotStory,
    }

    /* ********* ボタン押下可否フラグ ********* */

    private static bool IsStoryMypageButtonEnabled { get; set; }

    /// <summary>
    /// Each flag here is read inside a button's IsEnabled callback rather than copied into the
    /// builder. Later writes by ChangeFooterButtonsState or RevertFooterButtonsState therefore
    /// reach buttons that are already built.
    /// </summary>
    private static bool IsMobileMenuButtonEnabled { get; set; }

    private static bool IsEvidenceButtonEnabled { get; set; }

    private static bool IsEndInfoButtonEnabled { get; set; }

    private static bool IsOptionButtonEnabled { get; set; }

    private static bool IsMypageButtonEnabled { get; set; }

    private static bool IsStoryMapButtonEnabled { get; set; }

    private static bool IsAppealTimeButtonEnabled { get; set; }

    private static bool IsOtokoZukanButtonEnabled { get; set; }

    private static bool IsHelpButtonEnabled { get; set; }

    private static bool IsEventMypageButtonEnabled { get; set; }

    private static bool IsEventStoryMapButtonEnabled { get; set; }

    private static bool IsEventAppealTimeButtonEnabled { get; set; }

    private static bool IsEventOtokoZukanButtonEnabled { get; set; }

    private static bool IsRankingButtonEnabled { get; set; }

    // フッター全体がアニメーションするための位置。初期設定時は随時更新
    private static LANNEZO.Core.VFPosition Position;

    // フッター表示時にいるy座標
    private static float DisplayPositionY;

    // 表示待機時にいるy座標
    private static float WaitingPositionY;

    // ************************************
    // 状態保持用の変数群
    // ************************************

    /// <summary>フッターのステートを保持する変数</summary>
    private static FooterStatus Status { get; set; }

    /// <summary>このクラスが表すフッターの種類</summary>
    private static FooterType Type { get; set; }

    /// <summary>フッター初期設定時のボタンの当たり判定状態を保持する変数</summary>
    private static System.Collections.Generic.List<bool> FooterDefaultState { get; set; }

    /// <summary>初期化が行われた時点でのシーズンID<br />
    /// 状態保持用に使うので何かを切り替える用に使うのはダメ</summary>
    private static SeasonId SeasonIdOnCreated;

    /* ********* フッターのボタンの状態 ********* */
    public static readonly System.Collections.Generic.List<bool> AllButtonsEnableState = new System.Collections.Generic.List<bool>
    {
        true,  // ストーリーマイページ
        true,  // ×ボタン
        true,  // 証拠品
        true,  // 終了情報
        true,  // オプション
    };

    /// <summary>
    /// The story lists use the index mapping of CreateFooterPanel's Story branch: 0 mypage, 1
    /// mobile menu, 2 evidence, 3 end info, 4 option. The field is readonly but the list contents
    /// are not, so any caller can still change an entry.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> AllButtonsDisableState = new System.Collections.Generic.List<bool>
    {
        false, // ストーリーマイページ
        false, // ×ボタン
        false, // 証拠品
        false, // 終了情報
        false, // オプション
    };

    /// <summary>
    /// Passed by the mobile menu button, so only index 1, the menu button itself, stays enabled
    /// while the menu is open.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> MobileMenuDisplayState = new System.Collections.Generic.List<bool>
    {
        false, // ストーリーマイページ
        true,  // ×ボタン
        false, // 証拠品
        false, // 終了情報
        false, // オプション
    };

    /// <summary>
    /// Applied by the evidence button when it opens the box, leaving only index 2 usable so the
    /// same button can close it again.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> EvidenceBoxDisplayState = new System.Collections.Generic.List<bool>
    {
        false, // ストーリーマイページ
        false, // ×ボタン
        true,  // 証拠品
        false, // 終了情報
        false, // オプション
    };

    /// <summary>
    /// Applied by the settings button; only index 4, the settings button, stays enabled.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> OptionMenuDisplayState = new System.Collections.Generic.List<bool>
    {
        false, // ストーリーマイページ
        false, // ×ボタン
        false, // 証拠品
        false, // 終了情報
        true,  // オプション
    };

    /// <summary>
    /// The NotStory lists use a different mapping: 0 mypage, 1 story map, 2 appeal time, 3 zukan, 4
    /// help. In the event layout the same indices drive event mypage, event story map, event appeal
    /// time, event zukan and ranking.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> EvidenceSelectSceneState = new System.Collections.Generic.List<bool>
    {
        true , // マイページ
        true , // ストーリーマップ
        false, // アピールタイム
        false, // 男ずかん
        false, // ヘルプ・設定
    };

    /// <summary>
    /// Applied by the end info button for the Doubt and LovePart seasons, keeping only index 3
    /// enabled.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> EndInfoDisplayState = new System.Collections.Generic.List<bool>
    {
        false, // ストーリーマイページ
        false, // ×ボタン
        false, // 証拠品
        true,  // 終了情報
        false, // オプション
    };

    /// <summary>
    /// Same contents as SelectionChoiceSceneState: every slot but help (index 4) is enabled.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> MotedoMissionSceneState = new System.Collections.Generic.List<bool>
    {
        true , // マイページ
        true , // ストーリーマップ
        true , // アピールタイム
        true , // 男ずかん
        false, // ヘルプ・設定
    };

    public static readonly System.Collections.Generic.List<bool> SelectionChoiceSceneState = new System.Collections.Generic.List<bool>
    {
        true , // マイページ
        true , // ストーリーマップ
        true , // アピールタイム
        true , // 男ずかん
        false, // ヘルプ・設定
    };

    /// <summary>
    /// Differs from EventDoubtCharaSelectionState only at index 0, so here the mypage slot is off
    /// while the event list leaves it on.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> DoubtCharaSelectionState = new System.Collections.Generic.List<bool>
    {
        false, // マイページ
        true,  // ストーリーマップ
        true,  // アピールタイム
        true,  // 男ずかん
        false, // ヘルプ・設定
    };
    public static readonly System.Collections.Generic.List<bool> EventDoubtCharaSelectionState = new System.Collections.Generic.List<bool>
    {
        true,// マイページ
        true, // ストーリーマップ
        true,  // アピールタイム
        true,  // 男ずかん
        false, // ヘルプ・設定
    };

    /// <summary>
    /// Enables only index 0, the mypage slot.
    /// </summary>
    public static readonly System.Collections.Generic.List<bool> DoubtPartMilumeInfoSceneState = new System.Collections.Generic.List<bool>
    {
        true , // マイページ
        false, // ストーリーマップ
        false, // アピールタイム
        false, // 男ずかん
        false, // ヘルプ・設定
    };

    /// <summary>
    /// Both season checks read the season captured at creation, not the live session value. The
    /// layout images and click destinations therefore stay tied to the footer's original season
    /// even after SessionManager.Story.SeasonId changes.
    /// </summary>
    private static bool IsDoubtTwoSeason
    {
        get { return SeasonIdOnCreated == SeasonId.DoubtTwo; }
    }

    private static bool IsDoubtThreeSeason
    {
        get { return SeasonIdOnCreated == SeasonId.DoubtThree; }
    }

    /// <summary>
    /// フッター全体の<see cref="VFPanelBuilder" />を返す
    /// </summary>
    public static IVFPanelBuilder CreateFooterPanel(FooterType type, System.Collections.Generic.List<bool> footerButtonsState)
    {
        // The static fields are written before anything else, because Init, the flag switch and
        // every Create…Builder below read Type, FooterDefaultState and the season.
        Type = type;
        // Stores a reference to the caller's list, not a copy, so a later change to that list's
        // contents also changes what RevertFooterButtonsState restores. The list needs at least
        // five entries, or the indexing below throws ArgumentOutOfRangeException.
        FooterDefaultState = footerButtonsState;
        // SeasonIdOnCreated is assigned only here; the story and regular click handlers copy it
        // back into SessionManager.Story.SeasonId.
        SeasonIdOnCreated = SessionManager.Story.SeasonId;

        // Clears the flags of the chosen type first, so flags left over from an earlier footer do
        // not survive.
        Init();

        // フッターのボタンの当たり判定設定
        switch (Type)
        {
            // The story footer's mobile menu and settings buttons only toggle these two helpers
            // through Show and Hide, so the helpers are created together with the footer.
            case FooterType.Story:
                MobileMenuBuildHelper.Create();
                StorySettingsBuildHelper.Create();
                IsStoryMypageButtonEnabled = FooterDefaultState[0];
                // Index 0 also drives the event mypage flag, because during event scenes the story
                // layout builds the event mypage button instead of the regular one.
                IsEventMypageButtonEnabled = FooterDefaultState[0];
                IsMobileMenuButtonEnabled            = FooterDefaultState[1];
                IsEvidenceButtonEnabled              = FooterDefaultState[2];
                IsEndInfoButtonEnabled               = FooterDefaultState[3];
                IsOptionButtonEnabled                = FooterDefaultState[4];
                break;

            case FooterType.NotStory:
                // The same IsEventSceneDisplay test picks the layout further down, so the flags
                // set here belong to the buttons that are actually built.
                if (SessionManager.Event.IsEventSceneDisplay)
                {
                    IsEventMypageButtonEnabled     = FooterDefaultState[0];
                    IsEventStoryMapButtonEnabled   = FooterDefaultState[1];
                    IsEventAppealTimeButtonEnabled = FooterDefaultState[2];
                    IsEventOtokoZukanButtonEnabled = FooterDefaultState[3];
                    IsRankingButtonEnabled         = FooterDefaultState[4];
                }
                else
                {
                    IsMypageButtonEnabled     = FooterDefaultState[0];
                    IsStoryMapButtonEnabled   = FooterDefaultState[1];
                    IsAppealTimeButtonEnabled = FooterDefaultState[2];
                    IsOtokoZukanButtonEnabled = FooterDefaultState[3];
                    IsHelpButtonEnabled       = FooterDefaultState[4];
                }
                break;

            // Reached only for a FooterType value outside the two named members; it falls back to
            // the regular layout's flags.
            default:
                IsMypageButtonEnabled     = FooterDefaultState[0];
                IsStoryMapButtonEnabled   = FooterDefaultState[1];
                IsAppealTimeButtonEnabled = FooterDefaultState[2];
                IsOtokoZukanButtonEnabled = FooterDefaultState[3];
                IsHelpButtonEnabled       = FooterDefaultState[4];
                break;
        }

        // A new footer starts shown, and any slide state left from the previous footer is
        // discarded.
        Status = FooterStatus.Apparent;

        // The panel gets a single child, the layout's background, and the buttons are children of
        // that background, so their x offsets are relative to it.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Footer,
        };

        switch (Type)
        {
            case FooterType.Story:
                builder.Children.Add(CreateStoryFooterBuilder());
                break;

            case FooterType.NotStory:
                if (SessionManager.Event.IsEventSceneDisplay)
                {
                    builder.Children.Add(CreateEventFooterBuilder());
                }
                else
                {
                    builder.Children.Add(CreateUnStoryFooterBuilder());
                }
                break;

            default:
                builder.Children.Add(CreateUnStoryFooterBuilder());
                break;
        }

        return builder;
    }

    /// <summary>
    /// Applies a temporary five-entry state without touching FooterDefaultState. For NotStory each
    /// index sets both the regular and the event flag of that slot, since only one of the two
    /// layouts is built. For any other Type it does nothing, and the list needs five entries or the
    /// indexing throws.
    /// </summary>
    public static void ChangeFooterButtonsState(System.Collections.Generic.List<bool> footerButtonsState)
    {
        switch (Type)
        {
            case FooterType.Story:
                IsStoryMypageButtonEnabled = footerButtonsState[0];
                IsEventMypageButtonEnabled     = footerButtonsState[0];
                IsMobileMenuButtonEnabled      = footerButtonsState[1];
                IsEvidenceButtonEnabled        = footerButtonsState[2];
                IsEndInfoButtonEnabled         = footerButtonsState[3];
                IsOptionButtonEnabled          = footerButtonsState[4];
                break;

            case FooterType.NotStory:
                IsMypageButtonEnabled     = footerButtonsState[0];
                IsEventMypageButtonEnabled     = footerButtonsState[0];
                IsStoryMapButtonEnabled   = footerButtonsState[1];
                IsEventStoryMapButtonEnabled     = footerButtonsState[1];
                IsAppealTimeButtonEnabled = footerButtonsState[2];
                IsEventAppealTimeButtonEnabled     = footerButtonsState[2];
                IsOtokoZukanButtonEnabled = footerButtonsState[3];
                IsEventOtokoZukanButtonEnabled     = footerButtonsState[3];
                IsHelpButtonEnabled       = footerButtonsState[4];
                IsRankingButtonEnabled         = footerButtonsState[4];
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Restores the flags from the creation list with the same mapping as ChangeFooterButtonsState.
    /// The evidence and end info close paths call it right after destroying their overlay.
    /// </summary>
    public static void RevertFooterButtonsState()
    {
        switch (Type)
        {
            case FooterType.Story:
                IsStoryMypageButtonEnabled = FooterDefaultState[0];
                IsEventMypageButtonEnabled     = FooterDefaultState[0];
                IsMobileMenuButtonEnabled      = FooterDefaultState[1];
                IsEvidenceButtonEnabled        = FooterDefaultState[2];
                IsEndInfoButtonEnabled         = FooterDefaultState[3];
                IsOptionButtonEnabled          = FooterDefaultState[4];
                break;

            case FooterType.NotStory:
                IsMypageButtonEnabled     = FooterDefaultState[0];
                IsEventMypageButtonEnabled     = FooterDefaultState[0];
                IsStoryMapButtonEnabled   = FooterDefaultState[1];
                IsEventStoryMapButtonEnabled     = FooterDefaultState[1];
                IsAppealTimeButtonEnabled = FooterDefaultState[2];
                IsEventAppealTimeButtonEnabled     = FooterDefaultState[2];
                IsOtokoZukanButtonEnabled = FooterDefaultState[3];
                IsEventOtokoZukanButtonEnabled     = FooterDefaultState[3];
                IsHelpButtonEnabled       = FooterDefaultState[4];
                IsRankingButtonEnabled         = FooterDefaultState[4];
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// フッターを表示位置から見えなくなる位置に移動
    /// </summary>
    public static void Hide()
    {
        // Only the state changes here; on later frames the story footer's UpdatePosition callback
        // moves the bar down. The regular and event layouts register no position callback in this
        // class.
        Status = FooterStatus.SlideOut;
    }

    /// <summary>
    /// フッターを表示位置に移動
    /// </summary>
    public static void Show()
    {
        // Takes effect through the same per-frame callback, starting from wherever the bar is at
        // that moment, including part-way through a slide-out.
        Status = FooterStatus.SlideIn;
    }

    /// <summary>
    /// Resets only the flags of the current Type to false; CreateFooterPanel overwrites them from
    /// the creation list right after.
    /// </summary>
    private static void Init()
    {
        switch (Type)
        {
            // The event mypage flag is not cleared here; CreateFooterPanel's Story branch sets it
            // from index 0 immediately after.
            case FooterType.Story:
                IsStoryMypageButtonEnabled = false;
                IsMobileMenuButtonEnabled = false;
                IsEvidenceButtonEnabled = false;
                IsEndInfoButtonEnabled = false;
                IsOptionButtonEnabled = false;
                break;

            // The ranking flag is not cleared here; the event branch of CreateFooterPanel assigns
            // it right after.
            case FooterType.NotStory:
                IsMypageButtonEnabled = false;
                IsEventMypageButtonEnabled     = false;
                IsStoryMapButtonEnabled = false;
                IsEventStoryMapButtonEnabled     = false;
                IsAppealTimeButtonEnabled = false;
                IsEventAppealTimeButtonEnabled     = false;
                IsOtokoZukanButtonEnabled = false;
                IsEventOtokoZukanButtonEnabled     = false;
                IsHelpButtonEnabled = false;
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// ストーリーシーン用のフッターを返す
    /// </summary>
    private static IVFGameObjectBuilder CreateStoryFooterBuilder()
    {
        // フッター全体の位置初期化
        DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2;
        // The display y puts the bar's centre half a footer above the screen bottom, so its lower
        // edge sits on the bottom. The waiting y is one footer lower: with DisplayBottom -568 and
        // FooterHeight 100, display is -518 and waiting is -618.
        WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;

        // Position is the shared static field that the UpdatePosition callback below mutates and
        // returns every frame. It starts at the display height, so the footer first appears
        // already shown.
        Position = new LANNEZO.Core.VFPosition(0, DisplayPositionY, 0);

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
        };
        // スプライト
        if (SessionManager.Event.IsEventSceneDisplay)
        {
            // Background precedence: an event scene wins over the DoubtTwo texture, and the
            // default atlas sprite is used only when neither applies.
            builder.Sprite = EventFooterAtlas.BgEventFooter;
        }
        else if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoFooterBg;
        }
        else
        {
            builder.Sprite = FooterAtlas.Base;
        }
        // 大きさ
        builder.Height = (int)ScreenUtil.FooterHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // 位置
        builder.LocalPosition = Position;
        // 引き伸ばし方（タイル）
        builder.SpriteType = UIBasicSprite.Type.Tiled;

        // The leftmost slot (x = -192) gets the event mypage variant during event scenes; both
        // variants are driven by index 0 of the state lists.
        if (SessionManager.Event.IsEventSceneDisplay)
        {
            builder.Children.Add(CreateStoryEventMypageButtonBuilder());
        }
        else
        {
            builder.Children.Add(CreateStoryMypageButtonBuilder());
        }
        // The remaining four story buttons, left to right at -96, 0, 96 and 192.
        builder.Children.Add(CreateMobileMenuButtonBuilder());
        builder.Children.Add(CreateEvidenceButtonBuilder());
        builder.Children.Add(CreateEndInfoButtonBuilder());
        builder.Children.Add(CreateStorySettingsButtonBuilder());

        // フッター自体のアニメーション
        builder.UpdatePosition += () =>
        {
            // Runs every frame for the story footer and returns the current position; only the two
            // slide states move it.
            switch (Status)
            {
                // 下に下がっていく
                case FooterStatus.SlideOut:
                    // Moves down by deltaTime × SlideSpeed each frame, e.g. 165 / 60 = 2.75 units
                    // at 60 fps. One step may pass WaitingPositionY; the next frame's check then
                    // snaps it exactly to the target and ends the slide.
                    if (WaitingPositionY < Position.Y)
                    {
                        Position.Y -= Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        // フッターの移動完了
                        Position.Y = WaitingPositionY;
                        // Waiting lets a later Show start a slide-in. Apparent and Waiting both
                        // fall into the default case and keep the position as it is.
                        Status     = FooterStatus.Waiting;
                    }

                    break;

                // 上に上がってくる
                case FooterStatus.SlideIn:
                    // Mirror of the slide-out: the bar climbs until it reaches or passes
                    // DisplayPositionY, then snaps to it and becomes Apparent.
                    if (Position.Y < DisplayPositionY)
                    {
                        Position.Y += Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Position.Y = DisplayPositionY;
                        Status = FooterStatus.Apparent;
                    }

                    break;

                default:
                    break;
            }

            return Position;
        };

        return builder;
    }

    /// <summary>
    /// ストーリーシーン以外用のフッターを返す
    /// </summary>
    private static IVFGameObjectBuilder CreateUnStoryFooterBuilder()
    {
        // フッター全体の位置初期化
        DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2;
        // Same display and waiting heights as the story footer. This layout registers no
        // UpdatePosition callback, so Hide and Show do not move it.
        WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;

        // Resets the shared Position field to the display height, replacing whatever an earlier
        // story footer left in it.
        Position = new LANNEZO.Core.VFPosition(0, DisplayPositionY, 0);

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
        };
        // The DoubtTwo texture is switched to sliced drawing on its UITexture through AddSetting,
        // with a border of 1 in the x and z components and 0 in y and w. Only the atlas sprite
        // path sets tiled drawing.
        if (IsDoubtTwoSeason)
        {
            // スプライト
            builder.Texture = FooterTexture.DoubtTwoFooterBg;
            builder.AddSetting += (gameobject) =>
                {
                    UITexture texture = gameobject.GetComponent<UITexture>();
                    texture.type = UIBasicSprite.Type.Sliced;
                    texture.border = new Vector4(1 , 0 , 1 , 0);
                };
        }
        else
        {
            builder.Sprite = FooterAtlas.Base;
            // 引き伸ばし方（タイル）
            builder.SpriteType = UIBasicSprite.Type.Tiled;
        }
        // 大きさ
        builder.Height = (int)ScreenUtil.FooterHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // 位置
        builder.LocalPosition = Position;

        // 子孫
        builder.Children.Add(CreateMypageButtonBuilder());
        // The five regular buttons, in slot order from -192 to 192.
        builder.Children.Add(CreateStoryMapButtonBuilder());
        builder.Children.Add(CreateAppealTimeButtonBuilder());
        builder.Children.Add(CreateOtokoZukanButtonBuilder());
        builder.Children.Add(CreateHelpButtonBuilder());

        return builder;
    }

    /// <summary>
    /// イベント用のフッターを返す
    /// </summary>
    private static IVFGameObjectBuilder CreateEventFooterBuilder()
    {
        // フッター全体の位置初期化
        DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2;
        // The heights are still recomputed, but this layout is placed with a bottom-anchored
        // VFPosition rather than the shared Position field, and it has no slide callback.
        WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;

        // The event background sprite is used here whatever the season.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            // スプライト
            Sprite = EventFooterAtlas.BgEventFooter,
            // 大きさ
            Height = (int)ScreenUtil.FooterHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            // 位置
            LocalPosition = new LANNEZO.Core.VFPosition(VFPositionType.Bottom, null, 0),
            // 引き伸ばし方（タイル）
            SpriteType = UIBasicSprite.Type.Tiled,
            Children =
            {
                // 子孫
                CreateEventMypageButtonBuilder(),
                CreateEventStoryMapButtonBuilder(),
                CreateEventAppealTimeButtonBuilder(),
                CreateEventOtokoZukanButtonBuilder(),
                CreateRankingButtonBuilder(),
            },
        };
        return builder;
    }

    /// <summary>
    /// ストーリー中のマイページボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateStoryMypageButtonBuilder()
    {
        // Story mypage button for non-event scenes; its click asks for confirmation before leaving
        // the story.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.MypageButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoMypage;
        }
        else
        {
            builder.Sprite = FooterAtlas.MypageButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-OutsidePositionX, PositionDefaultZero, 0);
        //マイページへ移行
        builder.OnClick += () =>
        {
            // The story and regular click handlers first put the creation-time season back into
            // the session, so code reached from the click sees the season this footer was built
            // for. The popup labels are built at click time, so the save notice reflects
            // IsPromotionStoryRead as it is when the popup opens.
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();
            // マイページへ戻るボタンを押した際のポップアップ作成
            PopupBuildHelper.CreateCommonYesNoPopup(
                CreatePopupLabelBuilderList(),
                PopUpAtlas.ButtonPopupMypage,
                PopUpAtlas.ButtonPopupContinue,
                () =>
                {
                    // Runs only when the mypage choice is picked; the continue choice is given no
                    // callback here. IsPromotionStoryRead is cleared only after the label above
                    // has already read it.
                    SessionManager.Story.IsEventAllRouteClearStoryRead = false;
                    // フラグをリセットしておく
                    SessionManager.Story.IsPromotionStoryRead = false;
                    // The destination follows the creation-time season: DoubtTwo and DoubtThree
                    // have their own mypage scenes, and every other season uses MyPage.
                    if (IsDoubtTwoSeason)
                    {
                        Scene.DoubtTwoMypage.Move();
                    }
                    else if (IsDoubtThreeSeason)
                    {
                        Scene.DoubtThreeMyPage.Move();
                    }
                    else
                    {
                        Scene.MyPage.Move();
                    }
                },
                null,
                PopUpAtlas.CommonMaskBackground);
        };
        // The button is disabled until the registration step reaches TUTORIAL_TA00, in addition to the
        // enable flag. The negated less-than is the same as RegStep >= TUTORIAL_TA00.
        builder.IsEnabled += () =>
            IsStoryMypageButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// ストーリー中のイベントマイページボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateStoryEventMypageButtonBuilder()
    {
        // Event variant of the story mypage button. It shows the same confirmation popup, but it
        // neither restores the season nor checks the tutorial step, and its only destination is
        // the event mypage.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventMypage,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        builder.Sprite = EventFooterAtlas.ButtonEventFooterMypage;
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-OutsidePositionX, PositionDefaultZero, 0);
        //マイページへ移行
        builder.OnClick += () =>
        {
            

            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();
            // マイページへ戻るボタンを押した際のポップアップ作成
            PopupBuildHelper.CreateCommonYesNoPopup(
                CreatePopupLabelBuilderList(),
                PopUpAtlas.ButtonPopupMypage,
                PopUpAtlas.ButtonPopupContinue,
                () =>
                {
                    SessionManager.Story.IsEventAllRouteClearStoryRead = false;
                    Scene.EventMypage.Move();
                },
                null,
                PopUpAtlas.CommonMaskBackground);
            
        };
        // Depends only on the event mypage flag, which the Story branch sets from index 0.
        builder.IsEnabled += () =>
            IsEventMypageButtonEnabled;

        return builder;
    }
    
    /// <summary>
    /// Builds the two labels of the leave-story popup in a fixed order: the game-close message
    /// first, then the save notice.
    /// </summary>
    private static System.Collections.Generic.IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
    {
        System.Collections.Generic.IList<IVFGameObjectBuilder> builderList = new System.Collections.Generic.List<IVFGameObjectBuilder>();
        builderList.Add(CreateGameCloseLabel());
        builderList.Add(CreateStorySaveLabel());
        return builderList;
    }

    /// <summary>
    /// Heading label at y 50, in size 22, with the message prefixed by the bold markup tag.
    /// </summary>
    private static VFLabelBuilder CreateGameCloseLabel()
    {
        return new VFLabelBuilder
        {
            // ポップアップのボタン上
            NameAndDepth = PopupDepth.Label,
            // 中央(Label)
            LocalPosition = new LANNEZO.Core.VFPosition(CenterPositionX, 50, 0),
            // マイページに戻るボタンを押した際のポップアップのメッセージ
            Message = new VFMessage("[b]" + Message.GameClose.Message),
            // 高さ
            Height = 172,
            // 横幅
            Width = 296,
            // フォント
            Font = ResourceFont.MainFont,
            // フォントサイズ
            FontSize = 22,
            // 最大行数
            MaxLine = 8,
            // フォント色
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }

    /// <summary>
    /// Placed at (-4, 25) below the heading, in the smaller size 17; its message is chosen anew
    /// each time the label is built.
    /// </summary>
    private static VFLabelBuilder CreateStorySaveLabel()
    {
        return new VFLabelBuilder
        {
            // ポップアップのボタン上
            NameAndDepth = PopupDepth.Label,
            // 中央(Label)
            LocalPosition = new LANNEZO.Core.VFPosition(-4, 25, 0),
            // ストーリーの説明部分にて、決定したときに、選択肢の分岐を見たかどうかに応じて
            // ポップアップの文言を変える
            Message = new VFMessage(SessionManager.Story.IsPromotionStoryRead
                ? Message.StoryNotSave.Message
                : Message.StorySave.Message),
            // 高さ
            Height = 172,
            // 横幅
            Width = 296,
            // フォント
            Font = ResourceFont.MainFont,
            // フォントサイズ
            FontSize = 17,
            // 最大行数
            MaxLine = 8,
            // フォント色
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }

    /// <summary>
    /// ストーリー中の携帯メニューボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateMobileMenuButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.MobileMenuButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoMobileMenuButton;
        }
        else
        {
            builder.Sprite = FooterAtlas.MobileMenuButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-InsidePositionX, PositionDefaultZero, 0);
        // 携帯メニューボタンを押したとき
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();

            // 携帯メニュー画面表示
            MobileMenuBuildHelper.IsMaskEnabled = true;
            // The footer state is switched before the toggle below, on both open and close, and
            // this handler never reverts it itself.
            ChangeFooterButtonsState(MobileMenuDisplayState);

            // Toggles on the menu's current state: Waiting opens it and Apparent closes it. Any
            // other state is ignored, apart from the mask and flag changes already made above.
            switch (MobileMenuBuildHelper.Status)
            {
                case MobileMenuBuildHelper.MobileMenuStatus.Waiting:
                    // At tutorial step TD04, the tutorial number is set to TD04WaitTriggerArrow2
                    // before the menu opens.
                    if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
                    {
                        StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04WaitTriggerArrow2);
                    }

                    MobileMenuBuildHelper.Show();
                    break;
                case MobileMenuBuildHelper.MobileMenuStatus.Apparent:
                    MobileMenuBuildHelper.Hide();
                    break;
                default:
                    break;
            }
        };
        builder.IsEnabled += () =>
            IsMobileMenuButtonEnabled;

        return builder;
    }

    /// <summary>
    /// ストーリー中の証拠品ボックスボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateEvidenceButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EvidenceButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoEvidenceButton;
        }
        else
        {
            builder.Sprite = FooterAtlas.EvidenceButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(CenterPositionX, PositionDefaultZero, 0);
        // 証拠品ボックスボタンを押したとき
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();
            // At tutorial step TD01 the tutorial arrow and mask are removed first, whether or not
            // an evidence script exists.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01)
            {
                //チュートリアル用の矢印を削除
                TutorialArrowBuildHelper.Destroy();
                TutorialMaskBuildHelper.Destroy();
            }
            // 証拠品ボックス表示
            if (!string.IsNullOrEmpty(SessionManager.Story.StoryEvidenceScriptFileName))
            {
                // Without an evidence script name nothing opens and the flags stay as they were.
                // The evidence state is applied before the toggle, and on close
                // RevertFooterButtonsState replaces it at once.
                ChangeFooterButtonsState(EvidenceBoxDisplayState);
                if (!EvidenceBoxBuildHelper.IsDisplay)
                {
                    EvidenceBoxBuildHelper.Create();
                }
                else
                {
                    EvidenceBoxBuildHelper.AllDestroy();
                    RevertFooterButtonsState();
                }
            }
            
        };
        builder.IsEnabled += () => !string.IsNullOrEmpty(SessionManager.Story.StoryEvidenceScriptFileName)
            && IsEvidenceButtonEnabled;

        return builder;
    }

    /// <summary>
    /// End info button: its click and its enabled rule both branch on the session season, which the
    /// click first resets to the creation-time season.
    /// </summary>
    private static VFGameObjectBuilder CreateEndInfoButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EndInfoButton,
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoEndInfo;
        }
        else
        {
            builder.Sprite = FooterAtlas.EndInfoButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(InsidePositionX, PositionDefaultZero, 0);

        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();

            // The three Doubt seasons share one end info overlay and LovePart has its own; both
            // toggle the overlay and swap the footer state the way the evidence box does. Event
            // and Sequel open a web view and leave the flags untouched, and any other season does
            // nothing.
            switch (SessionManager.Story.SeasonId)
            {
                case SeasonId.DoubtPart:
                case SeasonId.DoubtTwo:
                case SeasonId.DoubtThree:
                    // ストーリー中の終了情報画面表示
                    if (!DoubtPartEndInfoBuildHelper.IsDisplay)
                    {
                        ChangeFooterButtonsState(EndInfoDisplayState);
                        DoubtPartEndInfoBuildHelper.CreateFromFooter();
                    }
                    else
                    {
                        DoubtPartEndInfoBuildHelper.AllDestroy();
                        RevertFooterButtonsState();
                    }

                    break;
                case SeasonId.LovePart:
                    // ストーリー中の終了情報画面表示
                    if (!LovePartEndInfoBuildHelper.IsDisplay)
                    {
                        ChangeFooterButtonsState(EndInfoDisplayState);
                        LovePartEndInfoBuildHelper.Create();
                    }
                    else
                    {
                        LovePartEndInfoBuildHelper.AllDestroy();
                        RevertFooterButtonsState();
                    }

                    break;
                case SeasonId.Event:
                    // イベント中はwebviewを表示する
                    WebViewPopupBuildHelper.Create(WebCgi.EventInfo.UrlWithParams, null);
                    break;
                case SeasonId.Sequel:
                    WebViewPopupBuildHelper.Create(WebCgi.SequelEventInfo.UrlWithParams, null);
                    break;
                default:
                    break;
            }
        };
        // Reads SessionManager.Story.SeasonId at evaluation time. Every case needs the flag and
        // requires that the all-route-clear story is not being read. Event, DoubtPart, LovePart
        // and Sequel add the TA00 tutorial gate. DoubtTwo and DoubtThree instead need
        // IsEndInfoEnabled and an episode after the prologue, and any other season needs all three
        // checks.
        builder.IsEnabled += () =>
        {
            switch (SessionManager.Story.SeasonId)
            {
                case SeasonId.Event:
                    return IsEndInfoButtonEnabled
                        && SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TA00
                        && !SessionManager.Story.IsEventAllRouteClearStoryRead;
                // For example, DoubtTwo episode 21 keeps the button off even with every flag set,
                // while episode 22 can enable it.
                case SeasonId.DoubtTwo:
                    return IsEndInfoButtonEnabled
                        && SessionManager.Story.IsEndInfoEnabled
                        && SessionManager.Story.EpisodeId > (int)DoubtEpisodeId.DoubtTwoPrologueEpisodeId
                        && !SessionManager.Story.IsEventAllRouteClearStoryRead;
                case SeasonId.DoubtThree:
                    return IsEndInfoButtonEnabled
                        && SessionManager.Story.IsEndInfoEnabled
                        && SessionManager.Story.EpisodeId > (int)DoubtEpisodeId.DoubtThreePrologueEpisodeId
                        && !SessionManager.Story.IsEventAllRouteClearStoryRead;
                case SeasonId.DoubtPart:
                case SeasonId.LovePart:
                case SeasonId.Sequel:
                    return IsEndInfoButtonEnabled
                        && SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TA00
                        && !SessionManager.Story.IsEventAllRouteClearStoryRead;
                default:
                    return IsEndInfoButtonEnabled
                        && SessionManager.Story.IsEndInfoEnabled
                        && SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TA00
                        && !SessionManager.Story.IsEventAllRouteClearStoryRead;
            }
        };

        return builder;
    }

    private static VFGameObjectBuilder CreateStorySettingsButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OptionButton,
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoSettings;
        }
        else
        {
            builder.Sprite = FooterAtlas.SettingsButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(OutsidePositionX, PositionDefaultZero, 0);

        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            // 早送り・AUTO・スキップ解除
            StoryManager.CheckFastOrAutoForwardAndStop();
            // ストーリー中のオプション画面表示
            StorySettingsBuildHelper.IsMaskEnabled = true;
            // As with the mobile menu, only index 4 stays enabled, the state is applied on both
            // open and close, and states other than Waiting and Apparent are ignored.
            ChangeFooterButtonsState(OptionMenuDisplayState);

            switch (StorySettingsBuildHelper.Status)
            {
                case StorySettingsBuildHelper.StorySettingsStatus.Waiting:
                    StorySettingsBuildHelper.Show();
                    break;
                case StorySettingsBuildHelper.StorySettingsStatus.Apparent:
                    StorySettingsBuildHelper.Hide();
                    break;
                default:
                    break;
            }
        };
        builder.IsEnabled += () =>
            IsOptionButtonEnabled;

        return builder;
    }

    /// <summary>
    /// ストーリー以外のマイページボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateMypageButtonBuilder()
    {
        // The regular layout's buttons go straight to their scene with no confirmation popup.
        // Apart from zukan before release, each first restores the creation-time season, and each
        // is gated by its flag plus the TA00 tutorial step.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.MypageButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoMypage;
        }
        else
        {
            builder.Sprite = FooterAtlas.MypageButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-OutsidePositionX, PositionDefaultZero, 0);
        // マイページへ移行
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            if (IsDoubtTwoSeason)
            {
                Scene.DoubtTwoMypage.Move();
            }
            else if (IsDoubtThreeSeason)
            {
                Scene.DoubtThreeMyPage.Move();
            }
            else
            {
                Scene.MyPage.Move();
            }
        };
        builder.IsEnabled += () =>
            IsMypageButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// ストーリーマップボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateStoryMapButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryMapButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoStoryMap;
        }
        else
        {
            builder.Sprite = FooterAtlas.StoryMapButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-InsidePositionX, PositionDefaultZero, 0);
        // ストーリーマップへ移行
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            if (IsDoubtTwoSeason)
            {
                Scene.DoubtTwoStoryMap.Move();
            }
            else if (IsDoubtThreeSeason)
            {
                Scene.DoubtThreeStoryMap.Move();
            }
            else
            {
                // Outside DoubtTwo and DoubtThree, the story map is opened on the DoubtPart season
                // with episode type 0.
                SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                SessionManager.StoryMap.EpisodeTypeId = 0;
                Scene.StoryMap.Move();
            }
        };
        builder.IsEnabled += () =>
            IsStoryMapButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// アピールタイムボタンボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        // Read once when the button is built and then updated by the callback below, so it
        // remembers which fever state the current image shows. The initial image reads
        // SessionManager.AppealTime for every season, DoubtTwo included.
        var isAppealTimeFever = SessionManager.AppealTime.FeverStartFlag;

        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.AppealTimeButton,
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (isAppealTimeFever)
        {
            if (IsDoubtTwoSeason)
            {
                builder.Texture = FooterTexture.DoubtTwoAppealTimeFever;
            }
            else
            {
                builder.Sprite = FooterAtlas.AppealTimeFeverButton;
            }
        }
        else
        {
            if (IsDoubtTwoSeason)
            {
                builder.Texture = FooterTexture.DoubtTwoAppealTime;
            }
            else
            {
                builder.Sprite = FooterAtlas.AppealTimeButton;
            }
        }

        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(CenterPositionX, PositionDefaultZero, 0);
        // DoubtTwo updates a texture from SessionManager.DoubtTwoAppealTime; other seasons update
        // a sprite from SessionManager.AppealTime. Each callback returns null while the flag
        // equals the remembered value, and otherwise stores the new value and returns the matching
        // image, so the image changes only when the flag changes.
        if (IsDoubtTwoSeason)
        {
            // 更新関数
            builder.UpdateTexture += () =>
            {
                // アピールタイム状況が変わっていないならスプライト更新しない
                if (isAppealTimeFever == SessionManager.DoubtTwoAppealTime.FeverStartFlag)
                {
                    return null;
                }
                isAppealTimeFever = SessionManager.DoubtTwoAppealTime.FeverStartFlag;
                return isAppealTimeFever ? FooterTexture.DoubtTwoAppealTimeFever : FooterTexture.DoubtTwoAppealTime;
            };
        }
        else
        {
            // 更新関数
            builder.UpdateSprite += () =>
            {
                // アピールタイム状況が変わっていないならスプライト更新しない
                if (isAppealTimeFever == SessionManager.AppealTime.FeverStartFlag)
                {
                    return null;
                }
                isAppealTimeFever = SessionManager.AppealTime.FeverStartFlag;
                return isAppealTimeFever ? FooterAtlas.AppealTimeFeverButton : FooterAtlas.AppealTimeButton;
            };
        }
        //アピールタイムへ移行
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            if (IsDoubtTwoSeason)
            {
                Scene.DoubtTwoAppealTime.Move();
            }
            else if (IsDoubtThreeSeason)
            {
                Scene.DoubtThreeAppealTime.Move();
            }
            else
            {
                Scene.AppealTime.Move();
            }
        };
        builder.IsEnabled += () =>
            IsAppealTimeButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// 男ずかんボタンボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoZukanButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OtokoZukan,
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoOtokoZukan;
        }
        else
        {
            // Outside DoubtTwo, the image follows ZukanReleaseFlag at build time: the zukan sprite
            // once released, the news sprite before that. The DoubtTwo texture does not depend on
            // the flag.
            builder.Sprite = SessionManager.OtokoFile.ZukanReleaseFlag
                ? FooterAtlas.OtokoZukan
                : FooterAtlas.NewsButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(InsidePositionX, PositionDefaultZero, 0);
        // 男ずかんへ移行
        builder.OnClick += () =>
        {
            // The click reads the flag again. It opens the zukan scene, after restoring the
            // season, only once the zukan is released, and otherwise shows the news popup.
            if (SessionManager.OtokoFile.ZukanReleaseFlag)
            {
                SessionManager.Story.SeasonId = SeasonIdOnCreated;
                Scene.OtokoZukan.Move();
            }
            else
            {
                // 2nd公演お知らせ表示
                NewsBuildHelper.Create(null);
            }
        };
        builder.IsEnabled += () =>
            IsOtokoZukanButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// ヘルプ・設定ボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateHelpButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HelpButton,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (IsDoubtTwoSeason)
        {
            builder.Texture = FooterTexture.DoubtTwoHelp;
        }
        else
        {
            builder.Sprite = FooterAtlas.HelpButton;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(OutsidePositionX, PositionDefaultZero, 0);
        // ヘルプ・設定へ移行
        builder.OnClick += () =>
        {
            SessionManager.Story.SeasonId = SeasonIdOnCreated;
            Scene.HelpAndSetting.Move();
        };
        builder.IsEnabled += () =>
            IsHelpButtonEnabled && !(SessionManager.UserStatus.RegStep < UStatusRegStep.TUTORIAL_TA00);

        return builder;
    }

    /// <summary>
    /// Eventのマイページボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateEventMypageButtonBuilder()
    {
        // Event layout buttons set no session season and have no tutorial gate; each depends only
        // on its own event flag.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventMypage,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        builder.Sprite = EventFooterAtlas.ButtonEventFooterMypage;
        
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-OutsidePositionX, PositionDefaultZero, 0);
        // イベントマイページへ移行
        builder.OnClick += () =>
        {
            Scene.EventMypage.Move();
        };
        builder.IsEnabled += () =>
            IsEventMypageButtonEnabled;

        return builder;
    }

    /// <summary>
    /// Eventのストーリーマップボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateEventStoryMapButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventStoryMap,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        builder.Sprite = EventFooterAtlas.ButtonEventFooterStorymap;
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-InsidePositionX, PositionDefaultZero, 0);
        // ストーリーマップ詳細ポップアップ表示
        builder.OnClick += () =>
        {
            // Opens a detail popup for the current event id instead of leaving the scene.
            EventStorymapDetailPopup.Create(SessionManager.Event.EventId);
        };
        builder.IsEnabled += () =>
            IsEventStoryMapButtonEnabled;

        return builder;
    }

    /// <summary>
    /// アピールタイムボタンボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateEventAppealTimeButtonBuilder()
    {
        // The fever image is chosen once, at build time, from EventFeverStartFlag; unlike the
        // regular appeal time button, this one registers no update callback.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventAppealTime,
            // SE
            SE = ResourceSE.SE_01,
        };
        // スプライト
        if (SessionManager.EventAppealTime.EventFeverStartFlag)
        {
            builder.Sprite = EventFooterAtlas.ButtonEventFooterAppealtimeFever;
        }
        else
        {
            builder.Sprite = EventFooterAtlas.ButtonEventFooterAppealtime;
        }
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(CenterPositionX, PositionDefaultZero, 0);
        
        //アピールタイムへ移行
        builder.OnClick += () =>
        {
            Scene.EventAppealTime.Move();
        };
        builder.IsEnabled += () =>
            IsEventAppealTimeButtonEnabled;

        return builder;
    }

    /// <summary>
    /// 男ずかんボタンボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateEventOtokoZukanButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.EventOtokoZukan,
                Sprite = EventFooterAtlas.ButtonFooterOtokozukan,
            SE = ResourceSE.SE_01,
        };
        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(InsidePositionX, PositionDefaultZero, 0);
        
        // 男ずかんへ移行
        builder.OnClick += () =>
        {
            Scene.OtokoZukan.Move();
        };
        builder.IsEnabled += () =>
            IsEventOtokoZukanButtonEnabled;

        return builder;
    }

    /// <summary>
    /// ランキングボタンを返す
    /// </summary>
    private static VFGameObjectBuilder CreateRankingButtonBuilder()
    {
        // Ranking does not use IsRankingButtonEnabled. Its image and its IsEnabled both come from
        // SessionManager.EventRanking.EventRankingFlag: the image from the value at build time,
        // IsEnabled from the value each time it is evaluated.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Ranking,
        };

        // スプライト
        if (SessionManager.EventRanking.EventRankingFlag)
        {
            builder.Sprite = EventFooterAtlas.ButtonEventFooterRanking;
        }
        else
        {
            builder.Sprite = EventFooterAtlas.ButtonEventFooterRankingCs;
        }
        builder.SE = ResourceSE.SE_01;

        // 位置
        builder.LocalPosition = new LANNEZO.Core.VFPosition(OutsidePositionX, PositionDefaultZero, 0);

        builder.IsEnabled += () =>
            SessionManager.EventRanking.EventRankingFlag;

        // Disabled is set to Color.white only on this button; the other buttons in this class
        // leave it unset.
        builder.Disabled = UnityEngine.Color.white;

        // ランキングへ移行
        builder.OnClick += () =>
        {
            Scene.EventRanking.Move();
        };

        return builder;
    }
}
