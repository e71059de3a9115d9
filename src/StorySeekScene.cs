/*
 * Builds the story-seek scene: it picks the music, loads event room data when the session names an
 * event database, and lays out a header panel plus a background panel that hosts
 * StorySeekController. Setting up the background panel also plays a start animation covered by a
 * full-screen mask. The animation's end callback removes the mask, may start a tutorial, and opens
 * either the first-time guide or the swipe guide. Both guide panels close through a full-screen
 * button and one static flag they share, and the first-time guide hands over to the swipe guide
 * when there is more than one view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class StorySeekScene : AbstractVFScene
{
    private enum Depth
    {
        StorySeekController = 0,                    // 部屋
        StorySeekGuideMask = 1,                     // ガイドマスク
        StorySeekGuideSwipe = 2,                    // スワイプガイド
        StorySeekGuideTap = 3,                      // タップガイド
        StorySeekGuideWipe = 4,                     // ワイプガイド
        StartAnimation = 5,                         // 開始演出
        StorySeekGuideDisplayMaskButton = 6,        // 全画面ボタン
    }

    /// <summary>
    /// Story id matched in BGM, alongside the DoubtThree season.
    /// </summary>
    private const int DoubtThreePromotionStoryId = 40320;

    public override IVFResourceBGM BGM
    {
        // Checks run in order: the plain story type wins over the season and story id tests, and
        // everything else falls back to D2BGM01.
        get
        {
            // 通常の女将暗号
            if (SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString())
            {
                return ResourceBGM.BGM01;
            }
            // 三大推理または記念イベント
            else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree || SessionManager.Story.StoryId == DoubtThreePromotionStoryId)
            {
                return ResourceBGM.BGM07;
            }
            // 復刻
            return ResourceBGM.D2BGM01;
        }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Without an event database name no DAOs are returned, and the session room dto is
            // left as it is.
            if (string.IsNullOrEmpty(SessionManager.StorySeek.EventObjectInfoSqliteFileName))
            {
                return null;
            }

            // イベント配布コンテンツのため汎用リソースではなく別途用意する
            IVFResource eventResource = ResourceSqlite.EventStorySeek;

            IList<IVFDao> daos = new List<IVFDao>();

            StorySeekEventRoomInfoDto infoDto = null;
            // The info DAO only records its row in infoDto; the room dto is built later from
            // whatever infoDto holds then, and this DAO is listed ahead of homeDao.
            IVFDao infoDao = new EventStorySeekRoomInfoDao(eventResource, delegate(StorySeekEventRoomInfoDto roomInfoDto)
            {
                infoDto = roomInfoDto;
            });

            // home object
            IVFDao homeDao = new EventStorySeekHomeObjectDao(eventResource, delegate(List<StorySeekEventHomeObjectDto> homeDtoList)
            {
                // When no home object has a positive ForwardGroupId, no forward data is fetched
                // and the room dto is built as soon as the home messages arrive. Otherwise
                // building waits for the forward objects and their messages, with each stage
                // adding the next DAO from its callback.
                int forwardObjectCount = homeDtoList.FindAll(elem => elem.ForwardGroupId > 0).Count;
                AddDaoList(new EventStorySeekHomeObjectMessageDao(eventResource, delegate(List<StorySeekEventMessageDto> homeMessageDtoList)
                {
                    foreach (StorySeekEventHomeObjectDto homeDto in homeDtoList)
                    {
                        // Messages are matched to objects by mObjectId; an object with no messages
                        // gets an empty list rather than null.
                        List<StorySeekEventMessageDto> filterdMessageDtoList = homeMessageDtoList.FindAll(
                            elem => elem.mObjectId == homeDto.mHomeObjectId);
                        SortMessage(filterdMessageDtoList);
                        homeDto.MessageDtoList = filterdMessageDtoList;
                    }

                    if (forwardObjectCount == 0)
                    {
                        SessionManager.StorySeek.CurrentRoomDto = StorySeekEvent.Create(infoDto, homeDtoList, null);
                    }
                }));

                if (forwardObjectCount > 0)
                {
                    // forward object
                    AddDaoList(new EventStorySeekForwardObjectDao(eventResource, delegate(List<StorySeekEventForwardObjectDto> forwardDtoList)
                    {
                        AddDaoList(new EventStorySeekForwardObjectMessageDao(eventResource, delegate(List<StorySeekEventMessageDto> forwardMessageDtoList)
                        {
                            foreach (StorySeekEventForwardObjectDto forwardDto in forwardDtoList)
                            {
                                List<StorySeekEventMessageDto> filterdMessageDtoList = forwardMessageDtoList.FindAll(
                                    elem => elem.mObjectId == forwardDto.mForwardObjectId);
                                SortMessage(filterdMessageDtoList);
                                forwardDto.MessageDtoList = filterdMessageDtoList;
                            }

                            // Assigned through CurrentRoomDto, which keeps the value only while
                            // EventObjectInfoSqliteFileName is set.
                            SessionManager.StorySeek.CurrentRoomDto = StorySeekEvent.Create(infoDto, homeDtoList, forwardDtoList);
                        }));
                    }));
                }
            });

            daos.Add(infoDao);
            daos.Add(homeDao);

            return daos;
        }
    }

    private void SortMessage(List<StorySeekEventMessageDto> filterdMessageDtoList)
    {
        if (filterdMessageDtoList == null)
        {
            return;
        }

        // Sorts in place by ascending SortNumber, so 3, 1, 2 becomes 1, 2, 3; a null list is left
        // untouched.
        filterdMessageDtoList.Sort(delegate(StorySeekEventMessageDto a, StorySeekEventMessageDto b)
        {
            return a.SortNumber - b.SortNumber;
        });
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateStoryHeaderPanel(),
                CreateControllerPanel()
            };
        }
    }

    private IVFPanelBuilder CreateControllerPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        // Runs when the panel is set up: the controller builder joins the panel's children with
        // the panel's object as the parent for room views, and the start animation and the
        // evidence bar are created.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            builder.Children.Add(CreateControllerBuilder(gameObject));
            CreteStartAnimationBuilder().Create();
            // 「ストーリー証拠バー表示」を行いたい場所に処理を記載してください
            EvidenceBarBuildHelper.CreateStorySeekBar();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateControllerBuilder(GameObject parent)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekController;
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate (GameObject gameObject)
        {
            // Unity calls the new component's Start later, not inside AddComponent, so ViewParent
            // is set before StorySeekController builds its first views under the panel.
            gameObject.AddComponent<StorySeekController>();
            SessionManager.StorySeek.ViewParent = parent;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreteStartAnimationBuilder()
    {
        VFLwfBuilder builder = new VFLwfBuilder();
        builder.NameAndDepth = PanelDepth.AnimationPanel;

        // 通常の女将暗号のStoryタイプ名
        if (SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString())
        {
            // Plain story-seek stories get this animation; every other story type gets the survey
            // one below.
            builder.Lwf = new VFResourceLwf("doubt_effmov_00_problem_room_start.bytes");
        }
        // それ以外
        else
        {
            builder.Lwf = new VFResourceLwf("doubt_effmov_00_survey_start.bytes");
        }

        // アニメーションを再生して吸い込むなどのタップイベントを無くす
        // 演出開始の後に女将暗号開始演出を入れる
        builder.IsRepeat = false;
        // The display mask covers the screen while the animation plays and stays until the
        // callback sets IsAnimationMaskDestroy.
        builder.Children.Add(CreateDisplayMaskBuilder());
        // Runs when the non-repeating animation ends. On a first visit it shows the guide, which
        // opens the swipe guide itself when closed; on later visits it goes straight to the swipe
        // guide, and only when there is more than one view to flick between.
        builder.Callback += delegate
        {
            // 全画面ボタン破棄
            IsAnimationMaskDestroy = true;

            // 「女将暗号テキスト3」チュートリアル処理
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD03)
            {
                // チュートリアル開始
                StorySeekTutorialHelper.Create();
                // 「女将暗号テキスト3」ウィンドウ表示
                StorySeekTutorialHelper.SetTutorialNumber(StorySeekTutorialHelper.TutorialSeek.TD03Popup1);
            }

            // 女将暗号導入演出再生
            if (!UserPrefs.StorySeekGuideFlag) // 未表示かどうか
            {
                CreateGuidePanel().Create();
            }
            // スワイプ操作ガイド再生
            else if (RoomDto.HomeDtoList.Count > 1)
            {
                CreateGuideSwipePanel().Create();
            }
        };

        return builder;
    }

    // 演出マスク破棄フラグ
    private static bool IsAnimationMaskDestroy;
    /// <summary>
    /// Reads the session room dto on each access, so it reflects a dto assigned later by the DAO
    /// callbacks.
    /// </summary>
    private static StorySeekRoomDto RoomDto
    {
        get
        {
            return SessionManager.StorySeek.CurrentRoomDto;
        }
    }

    private static IVFGameObjectBuilder CreateDisplayMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideDisplayMaskButton;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Position = new VFPosition(0, 0, 0);

        // Polls the static flag set by the animation callback; AfterDestroy clears it so a later
        // mask is not removed at once.
        builder.IsDestroy += delegate
        {
            return IsAnimationMaskDestroy;
        };
        builder.AfterDestroy += delegate
        {
            IsAnimationMaskDestroy = false;
        };

        return builder;
    }

    // ガイド破棄フラグ
    private static bool IsGuideDestroy;

    public static IVFPanelBuilder CreateGuidePanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.PopupMask;
        panel.Children.Add(CreateStorySeekGuideMaskBuilder());

        panel.Children.Add(CreateDisplayMaskButtonBuilder());

        // IsGuideDestroy is shared by both guide panels: a click on their full-screen button sets
        // it, and AfterDestroy clears it.
        panel.IsDestroy += delegate
        {
            return IsGuideDestroy;
        };
        panel.AfterDestroy += delegate
        {
            // The flag is cleared before the swipe guide is created, so the new panel, which polls
            // the same flag, is not destroyed at once; the guide is also marked as seen.
            IsGuideDestroy = false;
            UserPrefs.StorySeekGuideFlag = true;

            if (RoomDto.HomeDtoList.Count > 1)
            {
                CreateGuideSwipePanel().Create();
            }
        };

        return panel;
    }

    private static IVFGameObjectBuilder CreateStorySeekGuideMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideMask;
        builder.Sprite = StorySeekGuideAtlas.Mask;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.Children.Add(CreateStorySeekGuideTapBuilder());
        builder.Children.Add(CreateStorySeekGuideWipeBuilder());
        return builder;
    }
    private static IVFGameObjectBuilder CreateStorySeekGuideTapBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideTap;
        builder.Sprite = StorySeekGuideAtlas.Tap;
        builder.Position = new VFPosition(-5, 118, 0);
        return builder;
    }
    private static IVFGameObjectBuilder CreateStorySeekGuideWipeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideWipe;
        builder.Sprite = StorySeekGuideAtlas.Wipe;
        builder.Position = new VFPosition(-5, -117, 0);
        return builder;
    }

    public static IVFPanelBuilder CreateGuideSwipePanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.PopupMask;
        panel.Children.Add(CreateStorySeekGuideSwipeMaskBuilder());

        panel.Children.Add(CreateDisplayMaskButtonBuilder());

        panel.IsDestroy += delegate
        {
            return IsGuideDestroy;
        };
        panel.AfterDestroy += delegate
        {
            IsGuideDestroy = false;
        };

        return panel;
    }

    private static IVFGameObjectBuilder CreateStorySeekGuideSwipeMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideMask;
        builder.Sprite = StorySeekGuideAtlas.Mask;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.Children.Add(CreateStorySeekGuideSwipeBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateStorySeekGuideSwipeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideSwipe;
        builder.Sprite = StorySeekGuideAtlas.Swipe;
        builder.Position = new VFPosition(-20, 4, 0);
        return builder;
    }

    private static IVFGameObjectBuilder CreateDisplayMaskButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.StorySeekGuideDisplayMaskButton;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Position = new VFPosition(0, 0, 0);

        // The button spans the whole display, so a tap anywhere closes the guide panel that holds
        // it.
        builder.OnClick += delegate
        {
            IsGuideDestroy = true;
        };

        return builder;
    }
}
