/*
 * Builds the challenge popup and keeps it in step with the selected tab. CreatePopup writes the
 * selected type into the session, fetches the challenge list, creates the base popup once, then
 * builds the list and the tab row. Clicking the unselected tab changes _ChallengeType and calls
 * ReloadChallengePopup. That method rebuilds the list and raises IsTabDestroy instead of building
 * tabs, so the tab builder's AfterDestroy clears the flag and calls CreateTabs again.
 * ChallengeListData is shared static state that the badge callbacks and their IsDestroy checks
 * read after each fetch.
 */
using UnityEngine;
using LANNEZO.Core;

public static class ChallengePopupBuildHelper
{
    /// <summary>
    /// Last list result, replaced at the start of each fetch callback. It is null until the first
    /// fetch completes. The badge lambdas read it when they run, not when they are built.
    /// </summary>
    private static ChallengeListDto ChallengeListData;
    /// <summary>
    /// Set true only by ReloadChallengePopup and cleared only by the tab builder's AfterDestroy.
    /// This is how the tab row is torn down and rebuilt.
    /// </summary>
    private static bool IsTabDestroy;

    /// <summary>
    /// The numeric values are cast to int and stored as challenge_type_id, so NORMAL sends 1 and
    /// LIMITED sends 2.
    /// </summary>
    public enum ChallengeType
    {
        NORMAL = 1,
        LIMITED = 2,
        OTHER = 3,
    }
    /// <summary>
    /// Static, so the last chosen tab is kept when the popup is opened again.
    /// </summary>
    public static ChallengeType _ChallengeType = ChallengeType.NORMAL;

    public static void CreatePopup()
    {
        // The type is written before the request is executed, so the fetch matches the tab about
        // to be shown.
        SessionManager.Challenge.challenge_type_id = (int)_ChallengeType;

        // Everything below runs in the completion callback. The data is stored first because the
        // tab badges read ChallengeListData while the tabs are built.
        new ChallengeListDao((dto) =>
        {
            ChallengeListData = dto;

            //ベースPOPUP作成
            if (ChallengePopupBaseBuildHelper.BaseGameObject == null)
            {
                // The base object is created at most once and later calls reuse it. CreateTabs
                // parents to it, so it must exist before the tabs are built.
                ChallengePopupBaseBuildHelper.Create();
            }

            //リスト
            ChallengeListBuildHelper.CreateListView(dto.challenge_list);

            //タブ
            CreateTabs();

        }).Execute();
    }

    /// <summary>
    /// タイマー報酬回収後の再描画専用の作成メソッド
    /// </summary>
    public static void ReloadChallengePopup()
    {
        // Same session write as CreatePopup, now carrying the type that the clicked tab just set.
        SessionManager.Challenge.challenge_type_id = (int)_ChallengeType;

        //リストだけ作成
        ChallengeListBuildHelper.DestroyListView();

        // By this point the old list view has already been destroyed, so the new list is built
        // from an empty state.
        new ChallengeListDao((dto) =>
        {
            // Raising IsTabDestroy here lets the existing tab row be destroyed and recreated by
            // its own AfterDestroy, with the new on/off state read from _ChallengeType.
            ChallengeListData = dto;

            //タブだけDestroy
            IsTabDestroy = true;

            //ベースPOPUP作成
            if (ChallengePopupBaseBuildHelper.BaseGameObject == null)
            {
                ChallengePopupBaseBuildHelper.Create();
            }

            //リスト
            ChallengeListBuildHelper.CreateListView(dto.challenge_list);

            //タブは作らない。

        }).Execute();
    }

    /// <summary>
    /// Builds a container with the two tab buttons. The tab whose type is selected gets isTabOn
    /// true.
    /// </summary>
    private static void CreateTabs()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = ChallengeDepth.Tab;
        gameObjectBuilder.LocalPosition = new VFPosition(0, -150, 0);
        // The flag is read lazily on each check, so setting it later from ReloadChallengePopup
        // affects this already-created row.
        gameObjectBuilder.IsDestroy = () => { return IsTabDestroy; };
        // The flag is cleared before rebuilding. Otherwise the new row would immediately report
        // itself destroyable and loop.
        gameObjectBuilder.AfterDestroy = () => { IsTabDestroy = false; CreateTabs(); };

        // Example: after the Limited tab is clicked, _ChallengeType is LIMITED, so Regular is
        // built off (clickable) and Limited is built on.
        switch (_ChallengeType)
        {

            case ChallengeType.NORMAL:
                gameObjectBuilder.Children.Add(CreateNormalChallengeTabBuilder(true));
                gameObjectBuilder.Children.Add(CreateLimitedChallengeTabBuilder(false));
                break;
            case ChallengeType.LIMITED:
                gameObjectBuilder.Children.Add(CreateNormalChallengeTabBuilder(false));
                gameObjectBuilder.Children.Add(CreateLimitedChallengeTabBuilder(true));
                break;
            // OTHER adds no children, so only the empty container is created.
            case ChallengeType.OTHER:
                break;
            // Any value outside the enum is drawn like NORMAL.
            default:
                gameObjectBuilder.Children.Add(CreateNormalChallengeTabBuilder(true));
                gameObjectBuilder.Children.Add(CreateLimitedChallengeTabBuilder(false));
                break;
        }

        gameObjectBuilder.Create(ChallengePopupBaseBuildHelper.BaseGameObject);
    }

    /// <summary>
    /// The on tab is larger (218x44 at x -85) and has no click handler. The off tab is 178x36 at x
    /// -107, plays a sound and switches the type. Both show the count badge only when
    /// normal_challenge_clear_count is above zero.
    /// </summary>
    private static IVFGameObjectBuilder CreateNormalChallengeTabBuilder(bool isTabOn)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = ChallengeDepth.NormalTab;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        if (isTabOn)
        {
            builder.Sprite = ChallengeAtlas.ButtonTabOn;
            builder.Height = 44;
            builder.Width = 218;
            builder.LocalPosition = new VFPosition(-85, 437.5f, 0);

            //再受け取りできるやりのボタンを表示する
            builder.AddSetting += (gameObject) =>
            {
                // The count is checked when the button object is set up. With a count of 0, no
                // badge object is created at all.
                if (ChallengeListData.normal_challenge_clear_count > 0)
                {
                    CreateNormalChallengeBadgeBuilder(new VFPosition(60, 18, 0)).Create(gameObject);
                }
            };
        }
        else
        {
            builder.Sprite = ChallengeAtlas.ButtonTabOff;
            builder.Height = 36;
            builder.Width = 178;
            builder.LocalPosition = new VFPosition(-107, 433f, 0);
            builder.SE = ResourceSE.SE_01;

            builder.OnClick += () =>
            {
                // The type must change before the reload, because ReloadChallengePopup writes it
                // to the session and the rebuilt tabs read it.
                _ChallengeType = ChallengeType.NORMAL;

                ReloadChallengePopup();
            };

            //再受け取りできるやりのボタンを表示する
            builder.AddSetting += (gameObject) =>
            {
                if (ChallengeListData.normal_challenge_clear_count > 0)
                {
                    CreateNormalChallengeBadgeBuilder(new VFPosition(50, 18, 0)).Create(gameObject);
                }
            };
        }

        // The label's font size also follows isTabOn.
        builder.Children.Add(CreateTabLabelBuilder("Regular", isTabOn));

        return builder;
    }

    /// <summary>
    /// Mirror of the normal tab, placed at positive x and keyed to limited_challenge_clear_count.
    /// </summary>
    private static IVFGameObjectBuilder CreateLimitedChallengeTabBuilder(bool isTabOn)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = ChallengeDepth.LimitedTab;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        if (isTabOn)
        {
            builder.Sprite = ChallengeAtlas.ButtonTabOn;
            builder.Height = 44;
            builder.Width = 218;
            builder.LocalPosition = new VFPosition(85, 437.5f, 0);

            //再受け取りできるやりのボタンを表示する
            builder.AddSetting += (gameObject) =>
            {
                if (ChallengeListData.limited_challenge_clear_count > 0)
                {
                    CreateLimitedChallengeBadgeBuilder(new VFPosition(60, 18, 0)).Create(gameObject);
                }
            };
        }
        else
        {
            builder.Sprite = ChallengeAtlas.ButtonTabOff;
            builder.Height = 36;
            builder.Width = 178;
            builder.LocalPosition = new VFPosition(107, 433f, 0);
            builder.SE = ResourceSE.SE_01;

            //押下後は選択中のタブが暗くなりリストも更新する。リストのスクロール位置は一番上にリセットする
            builder.OnClick += () =>
            {
                // Same ordering rule as the normal tab: set the type, then reload.
                _ChallengeType = ChallengeType.LIMITED;

                ReloadChallengePopup();
            };

            //再受け取りできるやりのボタンを表示する
            builder.AddSetting += (gameObject) =>
            {
                if (ChallengeListData.limited_challenge_clear_count > 0)
                {
                    CreateLimitedChallengeBadgeBuilder(new VFPosition(50, 18, 0)).Create(gameObject);
                }
            };
        }

        builder.Children.Add(CreateTabLabelBuilder("Limited Time", isTabOn));

        return builder;
    }

    /// <summary>
    /// Shared label for both tabs. The on state uses size 22 and the off state size 17, both in
    /// white.
    /// </summary>
    private static IVFGameObjectBuilder CreateTabLabelBuilder(string text, bool isTabOn)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = ChallengeDepth.TabLabel;
        builder.Message = new VFMessage(text);

        if (isTabOn) builder.FontSize = 22;
        else builder.FontSize = 17;

        builder.LocalPosition = new VFPosition(-5, -1, 0);
        builder.FontColor = Color.white;

        return builder;
    }

    /// <summary>
    /// Badge drawn over the tab. Its child label text is fixed from the count at build time, while
    /// IsDestroy rechecks the current ChallengeListData and reports true once the count is 0 or
    /// less.
    /// </summary>
    private static IVFGameObjectBuilder CreateNormalChallengeBadgeBuilder(VFPosition position)
    {
        return new VFGameObjectBuilder()
        {
            Name = "NormalReceivableCountBadge",
            Depth = 7,//タブより前に表示させたいので。
            Sprite = ChallengeAtlas.BadgeBaseIcon,
            LocalPosition = position,
            Height = 30,
            Width = 30,
            HasBoxCollider = false,
            Children = { CreateReceivableRewardCountBadge(ChallengeListData.normal_challenge_clear_count) },
            IsDestroy = () => { return ChallengeListData.normal_challenge_clear_count <= 0; },
        };
    }

    /// <summary>
    /// Limited counterpart of the normal badge, reading limited_challenge_clear_count for both the
    /// text and the destroy check.
    /// </summary>
    private static IVFGameObjectBuilder CreateLimitedChallengeBadgeBuilder(VFPosition position)
    {
        return new VFGameObjectBuilder()
        {
            Name = "LimitedReceivableCountBadge",
            Depth = 7,//タブより前に表示させたいので。
            Sprite = ChallengeAtlas.BadgeBaseIcon,
            Height = 30,
            Width = 30,
            LocalPosition = position,
            Children = { CreateReceivableRewardCountBadge(ChallengeListData.limited_challenge_clear_count) },
            IsDestroy = () => { return ChallengeListData.limited_challenge_clear_count <= 0; },
        };
    }

    /// <summary>
    /// キラキラ丸にかける、受け取り可能数を示すラベルを作成する
    /// </summary>
    /// <returns>The reward count badge.</returns>
    /// <param name="receivableCount">受け取り可能数</param>
    private static IVFGameObjectBuilder CreateReceivableRewardCountBadge(int receivableCount)
    {
        // The number is formatted with ToString(), so a count of 5 shows "5" in black size-12
        // text.
        return new VFLabelBuilder()
        {
            Name = "LimitedReceivableCountLabelS",
            NameAndDepth = ChallengeDepth.ReceivableCountLabel,
            Message = new VFMessage(receivableCount.ToString()),
            Font = ResourceFont.MainFont,
            FontSize = 12,
            LocalPosition = new VFPosition(-1, 1, 0),
            FontColor = Color.black,
        };
    }
}
