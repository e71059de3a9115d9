/*
 * Builds the scrollable list of challenge entries inside the popup base owned by
 * ChallengePopupBaseBuildHelper. When there are no entries it builds an empty-notice sprite
 * instead. It also builds a "receive all" button at the bottom, which is enabled only when at
 * least one cleared entry is still waiting for its reward. CreateListView creates the scroll view,
 * and the scroll view's setup callback builds one row per entry; each cleared row appends its
 * status id to ClearedMissionIdList, which the all-receive button later sends. Teardown is
 * cooperative: DestroyListView only raises flags that the builders read through their IsDestroy
 * delegates. A single receive sends one id, plays the returned result popups one at a time and
 * then reloads the challenge popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ChallengeListの作成、破壊を一括で行う
/// </summary>
public static class ChallengeListBuildHelper
{
    /// <summary>
    /// Entries of the current build; set by CreateListView and read when the scroll view's setup
    /// callback builds the rows.
    /// </summary>
    private static List<ChallengeContentDto> ChallengeContentList;
    /// <summary>
    /// Index in ReceivePopupList of the next result popup to show; reset to 0 on each single
    /// receive.
    /// </summary>
    private static int PopupIndex;
    private static List<IMyPagePopup> ReceivePopupList;

    /// <summary>
    /// Set in the scroll view's setup callback. The scrollbar setup reads it, so the scroll view
    /// has to be created before the scrollbar.
    /// </summary>
    private static GameObject ScrollObject = null;
    private static GameObject ScrollbarPrefabObject = null;
    private static GameObject challengeEmptySprite = null;

    /// <summary>
    /// Size of the list view in pixels. Each row is as wide as the view, and the scrollbar
    /// background is derived from the height as 500 - 5 = 495.
    /// </summary>
    private static int ScrollViewHeight = 500;
    private static int ScrollViewWidth = 380;
    /// <summary>
    /// Vertical step between rows, also used as each row's height.
    /// </summary>
    private static int ItemHeight = 156;
    /// <summary>
    /// Returned by the IsDestroy delegates of the scroll view, scrollbar, clear marks and
    /// all-receive button. CreateListView clears it and DestroyListView sets it.
    /// </summary>
    private static bool IsDestroy = false;
    /// <summary>
    /// Separate flag for the empty-notice sprite; it is raised only when a notice was built and is
    /// cleared again in the notice's AfterDestroy.
    /// </summary>
    private static bool IsEmptySpriteDestroy = false;

    // Challenge全受け取りボタンを保存
    private static GameObject AllReceiveButtonGameObject = null;

    // クリア後かつ未獲得のMissionIdのリスト
    private static List<int> ClearedMissionIdList = new List<int>();

    /// <summary>
    /// ChallengePopupBaseBuildHelper.BaseGameObject is used as the parent for everything built
    /// here. challengeData must not be null, because its Count is read.
    /// </summary>
    public static void CreateListView(List<ChallengeContentDto> challengeData)
    {
        // Cleared first so that objects of the new build are not removed by a flag left set by an
        // earlier DestroyListView.
        IsDestroy = false;
        ChallengeContentList = challengeData;

        // 未獲得のMissionIdのリストを初期化
        ClearedMissionIdList = new List<int>();

        // An empty list takes the else branch: the notice plus a disabled all-receive button.
        if (ChallengeContentList.Count > 0)
        {
            // Creating the scroll view builds every row in its setup callback, and that is the
            // only place ClearedMissionIdList gets filled before the count check below. The
            // scrollbar comes second because its setup reads ScrollObject.
            CreateScrollViewBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);
            CreateScrollBarPrefabBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);

            // クリア後かつ未獲得のMissionIdのリストが1以上の時、全受け取りボタンを描画する
            if (ClearedMissionIdList.Count > 0)
            {
                CreateRewardItemAllReceiveButtonBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);
            }
            else
            {
                // Nothing is left to receive, so a disabled button is placed in the same slot to
                // keep the layout unchanged.
                UnCreateRewardItemAllReceiveButtonBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);
            }            
        }
        else
        {
            // Both the empty notice and the disabled all-receive button hang off the popup base.
            CreateChallengeEmptySpriteBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);
            UnCreateRewardItemAllReceiveButtonBuilder().Create(ChallengePopupBaseBuildHelper.BaseGameObject, null);
        }
    }

    /// <summary>
    /// Only flags are set here; no object is removed directly. The list parts read IsDestroy, and
    /// the notice reads its own flag.
    /// </summary>
    public static void DestroyListView()
    {
        IsDestroy = true;
        // Raised only if an empty notice has been built, since the notice has its own flag.
        if (challengeEmptySprite != null)
        {
            IsEmptySpriteDestroy = true;
        }
    }
    
    /// <summary>
    /// 380×500 list at depth 73, one above the base panel at 72. It uses momentum dragging, and
    /// dragging is switched off when the content fits inside the view.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder();

        builder.Depth = 73;
        builder.Name = "ChallengeListView";
        builder.Height = ScrollViewHeight;
        builder.Width = ScrollViewWidth;
        builder.MarginTop = 10000;
        builder.MarginBottom = 10000;
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.LocalPosition = new VFPosition(0, 12.5f, 0);

        builder.IsDestroy += () => IsDestroy;

        // Stores the view and builds every row as its child; this is where ClearedMissionIdList is
        // filled.
        builder.AddSetting += (GameObject gameObject) =>
        {
            ScrollObject = gameObject;
            CreateChallengeContentListBuilder(ScrollObject);
        };

        return builder;
    }

    /// <summary>
    /// Places the vertical scrollbar at x=190, half of the 380-pixel view width, so it sits on the
    /// view's right edge.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        LoadVerticalScrollbarPrefab verticalScrollbarPrefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = verticalScrollbarPrefab;
        builder.LocalPosition = new VFPosition(190, 13, 0);
        builder.NameAndDepth = ChallengeDepth.ScrollBar;

        builder.IsDestroy += () => IsDestroy;

        builder.AddSetting += (GameObject gameObject) =>
        {
            ScrollbarPrefabObject = gameObject;
            // ScrollObject comes from the scroll view's setup callback; it would be null here if
            // the scrollbar were built first.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();

            UISprite background = ScrollbarPrefabObject.GetComponent<UISprite>();
            background.height = ScrollViewHeight - 5;

            UIScrollBar verticalUiScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();

            UIWidget uiWidget = ScrollbarPrefabObject.GetComponentInChildren<UIWidget>();
            // The first UIWidget found (GetComponentInChildren also searches the object itself)
            // gets depth 73, and the Foreground child gets 74, so the thumb draws above the track.
            uiWidget.depth = 73;
            
            uiWidget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            uiWidget.depth = 74;

            // Links the bar to the view, then resets the view so scrolling starts at the first
            // row.
            scrollView.verticalScrollBar = verticalUiScrollBar;
            scrollView.ResetPosition();
        };
        
        return builder;
    }

    /// <summary>
    /// Rows are stacked downwards from y=190 in steps of ItemHeight; for example, three entries
    /// land at 190, 34 and -122.
    /// </summary>
    private static void CreateChallengeContentListBuilder(GameObject parent)
    {
        float positionY = 190f;

        foreach (ChallengeContentDto dto in ChallengeContentList)
        {
            var viewBuilder = CreateChallengeContentBuilder(dto, positionY);
            viewBuilder.Create(parent, null);

            positionY -= ItemHeight;
        }
    }

    /// <summary>
    /// Builds one row in this order: background texture with a collider, then the title. An
    /// uncleared row gets progress and an optional time limit; a cleared row gets a clear mark and
    /// a receive button. Then come the optional detail button, the reward icon and the item name.
    /// </summary>
    private static VFGameObjectBuilder CreateChallengeContentBuilder(ChallengeContentDto dto, float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        // Contentの背景
        builder.Position = new VFPosition(-5, positionY, 0);
        builder.NameAndDepth = ChallengeDepth.Contents;
        builder.HasBoxCollider = true;
        builder.Width = ScrollViewWidth;
        builder.Height = ItemHeight;

        builder.Texture = new DlTexture(dto.bg_image_file_name.ToString());
        builder.AddSetting += (GameObject gameObject) =>
        {
            // Each row part gets UIDragScrollView so that drags started on it still scroll the
            // list.
            gameObject.AddComponent<UIDragScrollView>();
        };

        // Challengeタイトル表示ラベル
        builder.Children.Add(CreateChallengeTitleLabelBuilder(dto.title));

        // クリアしているかそうでないかで達成状況表示文言、クリア表示、受け取りボタンの表示を切り替える
        if (!dto.is_clear)
        {
            // 未クリア時、追加で達成状態、期日の表示を行う
            string text = "Progress：" + dto.current_point + "/" + dto.clear_point;
            // For example, current_point 3 and clear_point 10 give "Progress：3/10".
            builder.Children.Add(CreateAchieveStatusBuilder(text));

            // The gold time-limit frame is added only when time_limit is non-empty.
            if (!String.IsNullOrEmpty(dto.time_limit))
            {
                string timeLimit = "Time Limit：\n" + dto.time_limit + " left";
                builder.Children.Add(CreateTimeLimitBuilder(timeLimit));
            }

        }
        else
        {
            // 未獲得かつクリア済みのMissionのIDをAllReceiveButton用のリストに追加する
            ClearedMissionIdList.Add(dto.m_challenge_status_id);

            // クリア済みの表示
            builder.Children.Add(CreateChallengeClearSpriteBuilder());
            // クリア済みの時だけ、受け取りボタンを表示
            builder.Children.Add(CreateRewardItemReceiveButton(dto.m_challenge_status_id));

        }

        // 詳細ボタンURLが付いているときに、詳細ボタンを追加
        if (!String.IsNullOrEmpty(dto.information_url))
        {
            // webview_popup_size is passed as the web view size for this entry's information_url.
            builder.Children.Add(CreateDetailButton(dto.information_url, dto.webview_popup_size));
        }

        // リターナブル報酬アイテム用アイコン表示（m_chara_file_idが0ならicon_image_file_name、それ以外ならキャラカードのアイコンを表示する）
        int id = dto.m_chara_file_id;
        string charaFileId = id.ToString();
        // m_chara_file_id 0 uses the downloadable icon_image_file_name. Any other id loads the
        // character thumbnail for that id; for example, 370 leads to thum_charafile_370.png.
        if (id == 0)
        {
            builder.Children.Add(CreateRewardItemIconBuilder(dto.icon_image_file_name));
        }
        else if (id == 370)
        {
            builder.Children.Add(CreateRewardCharaFileIconBuilder("370"));
        }
        else
        {
            builder.Children.Add(CreateRewardCharaFileIconBuilder(charaFileId));
        }

        // リターナブル報酬アイテム用のアイテム名表示ラベル
        builder.Children.Add(CreateRewardItemNameLabelBuilder(dto.item_name));

        // The caller creates the returned builder with the scroll view as parent.
        return builder;
    }

    private static IVFGameObjectBuilder CreateChallengeTitleLabelBuilder(string title)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ChallengeDepth.ChallengeTitle,
            Height = 50,
            Width = 300,
            Message = new VFMessage(title),
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Left,
            LocalPosition = new VFPosition(-25, 51, 0)
        };
    }

    /// <summary>
    /// 40×40 reward icon at x=-98 on the row's left side, loaded as a downloadable texture by name.
    /// </summary>
    private static VFGameObjectBuilder CreateRewardItemIconBuilder(string iconName)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-98, 2, 0);
        builder.NameAndDepth = ChallengeDepth.RewardItemIcon;
        builder.Texture = new DlTexture(iconName);
        builder.Width = 40;
        builder.Height = 40;
        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    /// <summary>
    /// Shows a transparent placeholder, then in setup starts a coroutine on the scene controller
    /// that downloads the thumbnail into the same UITexture. For example, id 12 gives
    /// SrcServer.OtokoFile + "/thum_charafile_12.png".
    /// </summary>
    private static VFGameObjectBuilder CreateRewardCharaFileIconBuilder(string iconName)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-98, 2, 0);
        builder.NameAndDepth = ChallengeDepth.RewardItemIcon;
        builder.Texture = new VFTexture("TransparencyBG.png");
        builder.AddSetting += (GameObject gameObject) =>
        {
            string url = SrcServer.OtokoFile + "/thum_charafile_" + iconName + ".png";
            var uiTexture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, uiTexture));
        };
        builder.Width = 40;
        builder.Height = 40;
        // This second setup handler is combined with += too, so both handlers run: the download
        // and the drag component.
        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    /// <summary>
    /// Built only for cleared rows; the row's status id is captured in the click closure.
    /// </summary>
    private static IVFGameObjectBuilder CreateRewardItemReceiveButton(int challengeStatusId)
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ChallengeDepth.RewardItemReceiveButton;
        builder.Sprite = ChallengeAtlas.ChallengeReceiveButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 39;
        builder.Width = 120;
        builder.LocalPosition = new VFPosition(117, -44, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
            gameObject.AddComponent<UIDragScrollView>();
        };

        builder.OnClick += () =>
        {
            // This row's id is passed through the session list, which replaces whatever list was
            // stored there before.
            SessionManager.Challenge.MChallengeStatusIdList = new List<int>() { challengeStatusId };
            ChallengeRewardReceiveDao receiveDao = new ChallengeRewardReceiveDao(
                (ChallengeListDto dto) =>
                {
                    // When result popups come back, they are shown in sequence from index 0;
                    // otherwise the plain receive popup is shown.
                    if (dto.challenge_result_popup != null)
                    {
                        ReceivePopupList = dto.challenge_result_popup;
                        PopupIndex = 0;
                        ShowPopupInOrder();
                    }
                    else
                    {
                        ChallengeRewardReceivePopupBuilder.CreatePopup();
                    }
                });
            receiveDao.Execute();
        };

        return builder;
    }

    /// <summary>
    /// challenge_result_popupの配列（ReceivePopupList）に順番に値を保存し、1つずつ順に表示する
    /// </summary>
    private static void ShowPopupInOrder()
    {
        // リストの値を消費したところでChallenge画面の更新を行う
        if ( ReceivePopupList.Count < PopupIndex + 1 )
        {
            // Reached once PopupIndex passes the last entry; for example, Count 2 and index 2 give
            // 2 < 3. The whole challenge popup is then reloaded.
            ChallengePopupBuildHelper.ReloadChallengePopup();
            return;
        }
        // nullの時は処理を飛ばして次の値
        if ( ReceivePopupList[PopupIndex] == null)
        {
            // null entries are skipped by advancing the index and recursing at once.
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        // 今回表示したポップアップが戻ったときにメソッドを呼び出す
        ReceivePopupList[PopupIndex].Create(() => ShowPopupInOrder());
        // The index advances after Create, and each popup's close callback calls this method again
        // for the next entry. For [A, null, B]: A is shown (index 1); when A closes, the null is
        // skipped (index 2) and B is shown (index 3); when B closes, 3 < 4, so the popup reloads.
        PopupIndex++;

    }

    /// <summary>
    /// The row's url is appended as is, as the tf parameter of the banner-to-web URL. popupSize
    /// (default 1) goes to WebViewBuilder.
    /// </summary>
    private static IVFGameObjectBuilder CreateDetailButton(string url, int popupSize = 1)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = ChallengeDepth.RewardItemReceiveButton;
        builder.Sprite = ChallengeAtlas.ChallengeDetailButton;
        builder.Height = 38;
        builder.Width = 79;
        builder.LocalPosition = new VFPosition(138, 0, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
            gameObject.AddComponent<UIDragScrollView>();
        };

        builder.OnClick += () =>
        {
            WebViewBuilder webViewBuilder = new WebViewBuilder(popupSize);
            webViewBuilder.Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + url;
            Debug.Log(webViewBuilder.Url);
            webViewBuilder.Create(null);
        };

        return builder;
    }

    /// <summary>
    /// 150-wide black label at x=5, to the right of the reward icon.
    /// </summary>
    private static IVFGameObjectBuilder CreateRewardItemNameLabelBuilder(string itemName)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ChallengeDepth.RewardItemName,
            Height = 50,
            Width = 150,
            Message = new VFMessage(itemName),
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Left,
            LocalPosition = new VFPosition(5, 0, 0)
        };
    }

    /// <summary>
    /// Gray 200×35 frame at x=-68, y=-40, holding the progress label.
    /// </summary>
    private static IVFGameObjectBuilder CreateAchieveStatusBuilder(string achieveStatus)
    {
        return new VFGameObjectBuilder()
        {
            Sprite = ChallengeAtlas.TextFrameGray,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 35,
            Width = 200,
            NameAndDepth = ChallengeDepth.AchieveStatus,
            LocalPosition = new VFPosition(-68, -40, 0),
            Children =
            {
                CreateAchieveStatusLabelBuilder(achieveStatus)
            },
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// Gold 130×35 frame at x=105, y=-40, next to the progress frame, holding the centered
    /// time-limit label.
    /// </summary>
    private static IVFGameObjectBuilder CreateTimeLimitBuilder(string timeLimit)
    {
        return new VFGameObjectBuilder()
        {
            Sprite = ChallengeAtlas.TextFrameGold,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 35,
            Width = 130,
            NameAndDepth = ChallengeDepth.TimeLimit,
            LocalPosition = new VFPosition(105, -40, 0),
            Children =
            {
                CreateTimeLimitLabelBuilder(timeLimit)
            },
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// Notice shown when the list is empty. It reads IsEmptySpriteDestroy rather than the list's
    /// IsDestroy.
    /// </summary>
    private static IVFGameObjectBuilder CreateChallengeEmptySpriteBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = ChallengeDepth.ChallengeEmptySprite;
        builder.Sprite = ChallengeAtlas.ChallengeEmptyNotice;
        builder.LocalPosition = new VFPosition(-15, -45, 0);
        builder.Height = 210;
        builder.Width = 298;

        // After the notice is removed, AfterDestroy clears the flag again, so the next notice
        // built is not removed straight away.
        builder.IsDestroy = () => IsEmptySpriteDestroy;
        builder.AfterDestroy += () =>
        {
            IsEmptySpriteDestroy = false;
        };
        
        builder.AddSetting = (GameObject obj) =>
        { 
            // Stored so DestroyListView can tell that a notice exists.
            challengeEmptySprite = obj;
        };

        builder.Children.Add(CreateChallengeEmptyLabelBuilder());
    
        return builder;
    }

    /// <summary>
    /// Black NoMission message, placed inside the notice sprite.
    /// </summary>
    private static IVFGameObjectBuilder CreateChallengeEmptyLabelBuilder()
    {
        return new VFLabelBuilder
        {
            Message = Message.NoMission,
            NameAndDepth = ChallengeDepth.MissionEmptyLabel,
            FontColor = Color.black,
            FontSize = 18,
            LocalPosition = new VFPosition(15, 120, 0),
            Height = 100,
            Width = 300
        };
    }

    /// <summary>
    /// Clear mark that takes the slot the progress frame uses on uncleared rows (x=-60 instead of
    /// -68, same y=-40).
    /// </summary>
    private static IVFGameObjectBuilder CreateChallengeClearSpriteBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChallengeDepth.AchieveStatus,
            Sprite = ChallengeAtlas.ChallengeClear,
            Height = 32,
            Width = 140,
            LocalPosition = new VFPosition(-60, -40, 0),
            IsDestroy = () => IsDestroy,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// Left-aligned label inside the 200-wide progress frame, inset by 10.
    /// </summary>
    private static IVFGameObjectBuilder CreateAchieveStatusLabelBuilder(string text)
    {
        return new VFLabelBuilder()
        {
            Message = new VFMessage(text),
            NameAndDepth = ChallengeDepth.MissionEmptyLabel,
            Font = ResourceFont.MainFont,
            FontSize = 15,
            Width = 175,
            Height = 35,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.black,
            LocalPosition = new VFPosition(10, 0, 0)
        };
    }

    /// <summary>
    /// Centered label that fills the 130-wide time-limit frame, in the site's main color.
    /// </summary>
    private static IVFGameObjectBuilder CreateTimeLimitLabelBuilder(string text)
    {
        return new VFLabelBuilder()
        {
            Message = new VFMessage(text),
            NameAndDepth = ChallengeDepth.MissionEmptyLabel,
            Font = ResourceFont.MainFont,
            FontSize = 15,
            Width = 130,
            Height = 35,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(0, 0, 0)
        };
    }

    /// <summary>
    /// Enabled button below the list at y=-286, built only when ClearedMissionIdList is non-empty.
    /// </summary>
    private static IVFGameObjectBuilder CreateRewardItemAllReceiveButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ChallengeDepth.RewardItemAllReceiveButton;
        builder.Sprite = ChallengeAtlas.ChallengeAllReceiveButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 39;
        builder.Width = 120;
        builder.LocalPosition = new VFPosition(-2, -286, 0);
        builder.SE = ResourceSE.SE_01;

        builder.IsDestroy += () => IsDestroy;
        builder.AddSetting += (GameObject gameObject) =>
        {
            AllReceiveButtonGameObject = gameObject;
            AllReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = true;
            ButtonUtility.PressedScaleUpEffect(gameObject);
            gameObject.AddComponent<UIDragScrollView>();
        };

        builder.OnClick += () =>
        {
            // 全受け取りメソッドを叩くためにリターナブルのmChallengeStatusId格納リストを退避した配列を格納する
            SessionManager.Challenge.MChallengeStatusIdList = new List<int>();
            // The session now holds the same ClearedMissionIdList instance. A later CreateListView
            // assigns a new list to the field, so the session keeps the old one.
            SessionManager.Challenge.MChallengeStatusIdList = ClearedMissionIdList;
            ChallengeRewardReceiveDao receiveDao = new ChallengeRewardReceiveDao(
                (ChallengeListDto dto) =>
                {
                    // The count shown equals the number of ids sent.
                    ChallengeRewardReceivePopupBuilder.CreateAllReceivePopup(ClearedMissionIdList.Count);
                });
            receiveDao.Execute();
        };

        return builder;
    }
    /// <summary>
    /// Same size, sprite and position as the enabled button, but disabled and without a click
    /// handler or sound, so the bottom layout is the same when nothing can be received.
    /// </summary>
    private static IVFGameObjectBuilder UnCreateRewardItemAllReceiveButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ChallengeDepth.RewardItemAllReceiveButton;
        builder.Sprite = ChallengeAtlas.ChallengeAllReceiveButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 39;
        builder.Width = 120;
        builder.LocalPosition = new VFPosition(-2, -286, 0);

        builder.IsDestroy += () => IsDestroy;
        builder.AddSetting += (GameObject gameObject) =>
        {
            AllReceiveButtonGameObject = gameObject;
            AllReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = false;
            ButtonUtility.PressedScaleUpEffect(gameObject);
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }
}
