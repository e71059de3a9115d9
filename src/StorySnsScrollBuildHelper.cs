/*
 * Builds the scroll view panel that holds the timeline, post, comment, timeline link and profile
 * builders, and restores the saved scroll offset from the session's current scene data. The
 * created GameObject is kept in a static field so PositionY, OffsetY and the UpdateOffset closure
 * can read it after creation. A static IsScroll flag, set by Stop and Start, is turned by
 * UpdateOffset into disabling or restoring the drag effect. Search mode changes both the panel's
 * start position and the clip offsets chosen in AddSetting.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// スクロールビルドヘルパクラス。
/// </summary>
public static class StorySnsScrollBuildHelper
{
    /// <summary>
    /// スクロールビューのY座標の初期値。
    /// </summary>
    public const float DefaultTopPositionY = -4f;

    /// <summary>
    /// サムネイルロード時のソフトネス。(微調整)
    /// </summary>
    public const float SoftnessHeight = 9f;

    /// <summary>
    /// スクロールビューのY座標の初期値。(上スクロールの最大値)
    /// </summary>
    private const float InitTopPositionY = -15f;

    /// <summary>
    /// スクロールするか。
    /// </summary>
    private static bool IsScroll = true;

    /// <summary>
    /// 表示高さ。
    /// </summary>
    public static int DisplayHeight {
        get {
            if (SessionManager.StorySns.IsSearch) {
                // Search mode measures from the header-only body area; both modes subtract 162
                // from the available height.
                return (int)(ScreenUtil.BodyAreaHeightOnlyHeader - 162f);
            } else {
                return (int)(ScreenUtil.BodyAreaHeight - 162f);
            }
        }
    }

    /// <summary>
    /// スクロールオフセットのY座標。
    /// </summary>
    public static float OffsetY {
        get {
            // Before the panel's AddSetting has stored the object, this returns 0 instead of
            // reading a component.
            if (ScrollObject == null) return 0f;
            return ScrollObject.GetComponent<UIPanel>().clipOffset.y;
        }
    }

    /// <summary>
    /// スクロールの現在のY座標。
    /// </summary>
    public static float PositionY {
        get {
            // This has no null check, so it is only usable after the panel's AddSetting has run.
            return ScrollObject.transform.localPosition.y;
        }
    }

    /// <summary>
    /// 生成されたスクロールビューのゲームオブジェクト。
    /// </summary>
    private static GameObject ScrollObject = null;

    /// <summary>
    /// スクロールビューのレイアウトを作成する。
    /// </summary>
    /// <param name="buildDto">シーン遷移時に受け取ったデータ。</param>
    public static IVFPanelBuilder CreatePanelBuilder(StorySnsBuildDto buildDto)
    {
        // ドラッグ効果を無効にしているか。
        bool isGetOffset = false;

        // 現在のヘッダからAreaの高さを算出し、スクロールの位置を確定する。
        float positionY;
        // In search mode the saved offset is subtracted from -12, e.g. an offset of 20 gives -32.
        if (SessionManager.StorySns.IsSearch) {
            positionY = -12f - SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY;
        }else if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0f) {
            // When not in search mode and there is no saved offset, the panel starts at -8.
            positionY = -8;
        }else {
            // When there is a saved offset, it is measured against 35. For example, an offset of
            // 20 gives -8 + 15 = 7.
            positionY = - 8 + (35f - SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
        }

        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Height = DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // The view cannot be dragged when its content fits inside it.
        builder.DisableDragIfFits = true;
        builder.MarginTop = VFSettingManager.Config.BaseHeight / 2;
        builder.MarginBottom = VFSettingManager.Config.BaseHeight / 2;
        // Children are added in a fixed order (timeline, posts, comments, links, profiles), and
        // that order is the sequence in which their builders appear in the view.
        builder.Children.AddRange(CreateChildrenBuilderList(buildDto));
        builder.Position = new VFPosition(0f, positionY, 0f);
        builder.AddSetting += gameObject => {
            // The object is stored for the position properties and for UpdateOffset, which
            // dereferences it directly.
            ScrollObject = gameObject;

            if (SessionManager.StorySns.IsSearch) {
                // In search mode the saved offset is added to a base of 4 for timeline with posts,
                // 8 for link lists, or -10 otherwise.
                if (buildDto.Timeline != null && buildDto.PostList != null) {
                    // 通常のタイムラインの場合、４つしか負荷されないがスクロールの位置としてはTopのままになっているのでオフセットを変更する。
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 4f + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }else if (buildDto.TimelineLinkList != null) {
                    // リンク等は６つ
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 8f + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }else {
                    // 最上部に書きが入る位置を固定。
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -10f + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }
            }else {
                // When not in search mode, a zero saved offset picks a fixed start (45, 40 or 35
                // by content type); otherwise the saved offset is used as is.
                if (buildDto.Timeline != null && buildDto.PostList != null) {
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0f) {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 45f);
                    }else {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }else if (buildDto.TimelineLinkList != null) {
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0f) {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 40f);
                    }else {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }else {
                    // 最上部に書きが入る位置を固定。
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0f) {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 35f);
                    }else {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }
            }
        };

        // このクロージャは何も数値を返してはいけないため、
        // 呼び出し側が下限上限を作るもう一つのクロージャを実行するための前段階。
        builder.UpdateOffset = () => {
            if (IsScroll) {
                // isGetOffset records whether drag was switched off, so the UIScrollView is
                // changed only when IsScroll flips and not on every call.
                if (isGetOffset) {
                    // Momentum and spring are restored once scrolling is allowed again.
                    ScrollObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                    isGetOffset = false;
                }
            }else {
                if (!isGetOffset) {
                    // Turning off the drag effect freezes the view while a profile mask or effect
                    // is running.
                    ScrollObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
                    isGetOffset = true;
                }
            }
            return null;
        };

        return builder;
    }

    /// <summary>
    /// スクロールを停止する。 
    /// </summary>
    public static void Stop()
    {
        // This only sets the flag; the drag change happens on the next UpdateOffset call.
        IsScroll = false;
    }

    /// <summary>
    /// スクロールを実行する。 
    /// </summary>
    public static void Start()
    {
        IsScroll = true;
    }

    /// <summary>
    /// タイムラインの子要素レイアウトを作成するビルドヘルパのリストを作成する。
    /// </summary>
    /// <param name="buildDto">シーン遷移時に受け取ったデータ。</param>
    private static IList<IVFGameObjectBuilder> CreateChildrenBuilderList(StorySnsBuildDto buildDto)
    {
        // Each section is added only when its data is non-null, so a DTO with every list null
        // produces no children.
        var resultList = new List<IVFGameObjectBuilder>();

        // タイムライン
        if (buildDto.Timeline != null) {
            resultList.AddRange(StorySnsTimelineBuildHelper.CreateBuilderList(buildDto.Timeline));
        }

        // ポスト
        if (buildDto.PostList != null) {
            // Post and timeline link helpers are created as instances, while the other helpers are
            // called statically.
            var postHelper = new StorySnsPostBuildHelper();
            resultList.AddRange(postHelper.CreateBuilderList(buildDto.PostList));
        }

        // コメントリスト
        if (buildDto.CommentList != null) {
            resultList.AddRange(StorySnsCommentBuildHelper.CreateBuilderList(buildDto.CommentList));
        }

        // タイムラインリンク（タイムライン一覧接続）
        if (buildDto.TimelineLinkList != null) {
            var timelineLinkHelper = new StorySnsTimelineLinkBuildHelper();
            resultList.AddRange(timelineLinkHelper.CreateBuilderList(buildDto.TimelineLinkList));
        }

        // プロフィールリスト
        if (buildDto.ProfileList != null) {
            // Profile builders depend on static layout state in their helper, so their positions
            // follow whatever StorySnsProfileBuildHelper.Reset last set.
            resultList.AddRange(StorySnsProfileBuildHelper.CreateBuilderList(buildDto.ProfileList));
        }

        return resultList;
    }
}
