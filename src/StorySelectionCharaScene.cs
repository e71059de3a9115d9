/*
 * Builds the story's character-choice screen. The two DAO callbacks store the screen record and
 * its list of choices in static fields. Create then lays out the header, the footer and one panel
 * of builders, and each builder's creation callback stores its GameObject or animation controller
 * in another static field. A coroutine started from Create plays the intro in timed steps using
 * those stored objects. Tapping an icon shows that character's image and suspicion text, moves the
 * highlight, arms the OK button and records the choice id; the OK button then continues the story
 * once per Create.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

// ストーリー共通キャラ選択シーン
public class StorySelectionCharaScene : AbstractVFScene
{
    // OKボタン活性フラグ。今は不正対策用の判別フラグだがアニメーション終了フラグに差し替えの余地あり。
    private static bool IsOKButtonActive = false;
    /// <summary>
    /// Set by the first accepted OK tap, so that StoryManager.ContinueStory runs at most once for
    /// each Create.
    /// </summary>
    private static bool IsOKButtonDecided = false;
    /// <summary>
    /// Filled by DaoCallback2. Its count picks the highlight sprite size and the row of
    /// CharaPositionList that the click handler reads.
    /// </summary>
    private static IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;
    /// <summary>
    /// Highlight positions, indexed by the number of choices minus 2. Row k holds k+2 positions, so
    /// the rows cover 2 to 5 choices.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;
    private static StorySelectionCharaDto CharaDto;
    private static UISprite HiliteIconSprite;
    /// <summary>
    /// Assigned in CreatePrefabBuilder's creation callback, then used by AnimationCoroutine and by
    /// every icon click handler.
    /// </summary>
    private static CharaSelectAnimationController Controller;
    /// <summary>
    /// Assigned in CreateDoubtStartPrefabBuilder's callback; AnimationCoroutine calls PlayStart on
    /// it after its first 0.5 s wait.
    /// </summary>
    private static DoubtStartAnimationController DoubtStartController;
    /// <summary>
    /// Each icon button's GameObject is appended in creation order, and the whole list is handed to
    /// Controller.PlayIcon.
    /// </summary>
    private static List<GameObject> CharaIconList;
    private static GameObject Heroin;
    private static GameObject WhoIsDoubt;
    private static GameObject Target;
    private static GameObject Text;
    private static GameObject Button;

    // 表示順
    // キャラブランチ登場にタイミングがかかるので、ここで記述した順ではなく、Zオーダーを明示的に切って表示順に制御する。
    // 下記にない部品についてもここに追加が必要。
    private enum Depth
    {
        Base = 0,
        EnterBtn,            //決定ボタン
        CharaIconCaptionBase,//キャラアイコンの選択肢テキスト拡張枠
        CharaIconBase,       //キャラアイコンの拡張枠
        QuestionLabel,       //ヒロインボックスの白ボックス部分
        DoubtStartObjectTop, //ヒロインボックスの上線部分
        DoubtStartObjectBottom,//ヒロインボックスの下線部分
        WhoIsDoubtText,      //ヒロインボックスのタイトル文字部分
        CharaIcon,           //キャラアイコン本体
        HiliteIcon,          //キャラアイコンハイライト
        CharaDoubtText,      //疑惑度表示
        HeroineImage,        //ヒロインボックスのヒロイン立ち絵
        CharaImage,          //ヒロインボックスのキャラ立ち絵
    };

    // 内向演出ステータス。キャラブランチが登場する演出はタイミングがかかるので各部品で区切る。
    private enum Status
    {
        Idle,                       //部品なし
        BaseOnly,                   //拡張枠だけ
        HeroineAnimeStart,          //ヒロイン部品の位置調整
        HeroineAnime,               //ヒロイン部品登場
        CharBranchAnimeStart,       //キャラブランチ部品のページに推移する前の位置調整
        CharAnimeStart,             //キャラ部品の各位置調整
        CharAnime,                  //キャラ部品登場
    };

    public StorySelectionCharaScene()
    {
    }

    #region property

    /// <summary>
    /// ダオリストのプロパティ
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Both DAOs read the same SQLite resource. The first callback fills CharaDto and the
            // second fills CharaChoiceDtoList, and Create needs both.
            IList<IVFDao> daoList = new List<IVFDao>();

            daoList.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara, DaoCallback));
            daoList.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara, DaoCallback2));

            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            // Season DoubtThree gets its own track; every other season falls back to BGM07.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
            {
                return ResourceBGM.ADTBGM07;
            }
            return ResourceBGM.BGM07;
        }
    }

    /// <summary>
    /// パネルリストのプロパティ
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Create runs on every read of this property, so each read rebuilds the header and
            // footer and starts another AnimationCoroutine. The list holds null if the choices are
            // not loaded yet.
            return new List<IVFPanelBuilder>()
            {
                Create()
            };
        }
    }

    #endregion // property

    /// <summary>
    /// 画面を描く大元の機能
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        // No panel is built until DaoCallback2 has stored a choice list; the header, footer and
        // coroutine are skipped as well.
        if (CharaChoiceDtoList == null)
        {
            return null;
        }

        // フラグ初期化
        IsOKButtonActive = false;
        // The flags are static and keep their values from an earlier visit, so they are cleared
        // before any icon or button exists.
        IsOKButtonDecided = false;

        // アイコンリスト生成
        CharaIconList = new List<GameObject>();

        // キャラアイコンのモノ置き場所を配置する
        CharaPositionList = new List<List<VFPosition>>();
        // Row for 2 choices. For example, with 3 choices the handler reads row 3-2=1 (the next
        // block): index 0 is at x 0, index 1 at 149.5 and index 2 at -149.5.
        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(-102.5f, 40.5f, 0),
            new VFPosition(102.5f, 40.5f, 0),
        });
        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(0, 40.5f, 0),
            new VFPosition(149.5f, 40.5f, 0),
            new VFPosition(-149.5f, 40.5f, 0),
        });
        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(-172.5f, 40.5f, 0),
            new VFPosition(171, 40.5f, 0),
            new VFPosition(-57, 40.5f, 0),
            new VFPosition(57, 40.5f, 0),
        });
        CharaPositionList.Add(new List<VFPosition>
        {
            new VFPosition(0, 40.5f, 0),
            new VFPosition(184, 40.5f, 0),
            new VFPosition(-184, 40.5f, 0),
            new VFPosition(92.5f, 40.5f, 0),
            new VFPosition(-92.5f, 40.5f, 0),
        });

        // ヘッダー作成
        HeaderBuildHelper.CreateStoryHeaderPanel().Create();

        // フッター作成
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story,
            FooterBuildHelper.DoubtCharaSelectionState).Create();

        // パネルひとつ
        VFPanelBuilder panel = new VFPanelBuilder();
        // CharaDto must already be set here, because the heroine builder and both DoubtStart line
        // builders read file names from it.
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(CreateHeroineImageBuilder(CharaDto.HeroineImageFileName));
        panel.Children.Add(CreateBackgroundBuilder());
        panel.Children.Add(CreateEnterButtonBuilder());
        panel.Children.Add(CreateWhoIsDoubtImageBuilder());
        panel.Children.Add(CreateCharaImageBuilder());
        panel.Children.Add(CreateCharaHiliteIconBuilder());
        panel.Children.Add(CreateCharaSuspicionImageBuilder());
        // The animation-root prefab is added before the icons. Its callback assigns Controller,
        // which the coroutine and the click handlers use.
        panel.Children.Add(CreatePrefabBuilder());

        // キャラ選択肢ビルダー作成
        IEnumerable<IVFGameObjectBuilder> charaList = CreateCharaIconBuilderList(CharaChoiceDtoList);
        foreach (var chara in charaList)
        {
            panel.Children.Add(chara);
        }

        // Added after the icons; its callback builds the top and bottom line objects as children
        // of the prefab's object.
        panel.Children.Add(CreateDoubtStartPrefabBuilder());

        // AnimationCoroutine reads only static fields that the builder callbacks fill in, so it
        // must not touch them before the panel objects are created. Its first 0.5 s wait gives
        // that time.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

        return panel;
    }

    /// <summary>
    /// SQLiteからデータの取り出しに使用される
    /// </summary>
    /// <param name="dto"></param>
    private void DaoCallback(StorySelectionCharaDto dto)
    {
        CharaDto = dto;
    }

    /// <summary>
    /// SQLiteからデータの取り出しに使用される
    /// </summary>
    /// <param name="dtoList"></param>
    private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        CharaChoiceDtoList = dtoList;
    }

    //  演出用コルーチン
    private static IEnumerator AnimationCoroutine()
    {
        // Timeline from the start: DoubtStart at 0.5 s, heroine and title at 5.5 s, icons at 6 s,
        // target and text at 6.5 s, and the tutorial popup at 8 s.
        yield return new WaitForSeconds(0.5f);

        DoubtStartController.PlayStart();

        yield return new WaitForSeconds(5f);

        Controller.PlayHeroin(Heroin, WhoIsDoubt);

        yield return new WaitForSeconds(0.5f);

        Controller.PlayIcon(CharaIconList);

        yield return new WaitForSeconds(0.5f);

        // Target and Text still have alpha 0 at this point; they only become visible when an icon
        // is tapped.
        Controller.PlayTarget(Target, Text);

        // チュートリアル判定、及びチュートリアル処理
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD13)
        {
            yield return new WaitForSeconds(1.5f);
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
        }
    }

    /// <summary>
    /// アニメーション用プレハブ生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            Controller = gameObject.GetComponent<CharaSelectAnimationController>();
        });

        var prefab = new CharaSelectPrefab();

        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;

        return builder;
    }

    //ヒロインボックス登場アニメーション用
    private static IVFGameObjectBuilder CreateDoubtStartPrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController>();
            // Each line object is built under the prefab's object and handed to
            // DoubtStartController as ObjectUp or ObjectLow for its animation.
            CreateDoubtStartObjectTopBuilder().Create(
                gameObject, (objUp) =>
                {
                    DoubtStartController.ObjectUp = objUp;
                });
            CreateDoubtStartObjectBottomBuilder().Create(
                gameObject, (objLow) =>
                {
                    DoubtStartController.ObjectLow = objLow;
                });
        });

        var prefab = new DoubtStartPrefab();

        builder.Name = "DoubtStartAnimRoot";
        builder.Prefab = prefab;
        // The whole DoubtStart group is tilted 10 degrees about the Z axis.
        builder.LocalEulerAngles = new Vector3(0, 0, 10);

        return builder;
    }

    //ヒロインボックス背景上線プレハブ
    private static IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            DoubtStartController.ObjectUp = gameObject;
        });

        builder.NameAndDepth = Depth.DoubtStartObjectTop;
        // The top line sits 800 units right of the group origin, and the bottom line mirrors it at
        // -800. The textures come from CharaDto.
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameTop, ResourceDirectory.DoubtStartTexture, null);
        builder.LocalPosition = new VFPosition(800, 0, 0);
        builder.Width = 800;
        builder.Height = 80;

        return builder;
    }

    //ヒロインボックス背景下線プレハブ
    private static IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.DoubtStartObjectBottom;
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameBottom, ResourceDirectory.DoubtStartTexture, null);
        builder.LocalPosition = new VFPosition(-800, 0, 0);
        builder.Width = 800;
        builder.Height = 80;

        return builder;
    }

    /// <summary>
    /// 選択肢背景描画ビルダー
    /// </summary>
    /// <returns>選択肢背景描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Base;
        builder.Texture = StorySelectionTexture.Background;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        return builder;
    }

    /// <summary>
    /// Enterボタン描画ビルダー
    /// </summary>
    /// <returns>Enterボタン描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        var builder = new VFButtonBuilder((gameObject) =>
        {
            // Kept so that an icon tap can fade the button in and play its animation.
            Button = gameObject;
        })
        {
            NameAndDepth = Depth.EnterBtn,
            LocalPosition = new VFPosition(-89, -296, 0),
            Sprite = StorySelectionAtlas.PinkSelectButton,
        };

        builder.AddSetting += (gameObject) =>
        {
            var sprite = gameObject.GetComponent<UISprite>();
            // The button stays invisible until the first icon tap sets its alpha to 1.
            sprite.alpha = 0;
        };

        builder.OnClick += () =>
        {
            // Active is set only by an icon tap, and Decided blocks repeat taps. A tap before any
            // choice, or a second tap, does nothing.
            if (IsOKButtonActive && !IsOKButtonDecided)
            {
                IsOKButtonDecided = true;
                // The indicator is turned off for the ContinueStory call and switched back on
                // right after it.
                SessionManager.Story.IsShowIndicator = false;
                StoryManager.ContinueStory();
                SessionManager.Story.IsShowIndicator = true;
            }
        };
        return builder;
    }

    /// <summary>
    /// ヒロイン立ち絵描画ビルダー作成
    /// </summary>
    /// <param name="heroineImage">ヒロイン立ち絵</param>
    /// <returns>ヒロイン立ち絵描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage)
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            // Kept for Controller.PlayHeroin in the coroutine.
            Heroin = gameObject;
        });
        builder.NameAndDepth = Depth.HeroineImage;
        builder.Texture = heroineImage;
        builder.Position = new VFPosition(-370, 271, 0);

        return builder;
    }

    /// <summary>
    /// 赤ボックスの「誰が件」のテキスト描画ビルダーを作成する
    /// </summary>
    /// <returns>赤ボックスの「誰が件」のテキスト描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            // Kept for Controller.PlayHeroin, which receives it together with the heroine image.
            WhoIsDoubt = gameObject;
        });

        builder.NameAndDepth = Depth.WhoIsDoubtText;
        builder.Sprite = StorySelectionAtlas.WhoIsDoubtAnimeText;
        builder.LocalPosition = new VFPosition(370, 271, 0);

        return builder;
    }

    /// <summary>
    /// キャラ立ち絵表示描画ビルダー作成
    /// </summary>
    /// <returns>キャラ立ち絵表示描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Target = gameObject;
        });

        builder.NameAndDepth = Depth.CharaImage;
        // A white placeholder kept off screen at alpha 0; the click handler swaps in the chosen
        // character's image.
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 280;
        builder.Height = 266;

        builder.AddSetting += (gameObject) =>
        {
            var texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0;
        };

        return builder;
    }

    /// <summary>
    /// 疑惑度表示画像描画ビルダー作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaSuspicionImageBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Text = gameObject;
        });

        builder.NameAndDepth = Depth.CharaDoubtText;
        // A placeholder for the suspicion image that the click handler swaps in; it is hidden
        // until then.
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(-90, -166, 0);
        builder.Width = 300;
        builder.Height = 185;

        builder.AddSetting += (gameObject) =>
        {
            var texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0;
        };

        return builder;
    }

    /// <summary>
    /// キャラアイコンハイライト描画ビルダー作成
    /// </summary>
    /// <returns>キャラアイコンハイライト描画ビルダー</returns>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.HiliteIcon;

        // 2 or 3 choices use the large highlight frame, and 4 or more use the small one.
        int num = CharaChoiceDtoList.Count;

        if (num <= 3)
        {
            builder.Sprite = StorySelectionAtlas.LargeHiliteSelectIcon;
        }
        else
        {
            builder.Sprite = StorySelectionAtlas.SmallHiliteSelectIcon;
        }

        // The highlight starts off screen and only moves onto an icon when that icon is tapped.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;

        builder.AddSetting += (gameObject) =>
        {
            HiliteIconSprite = gameObject.GetComponent<UISprite>();
            HiliteIconSprite.type = UIBasicSprite.Type.Sliced;
            // The sprite is stored here so that the click handlers can move it.
            HiliteIconSprite.alpha = 1;
        };

        return builder;
    }

    /// <summary>
    /// 選択肢ビルダーリスト生成
    /// </summary>
    /// <param name="dtoList">Dtoリスト</param>
    /// <returns>キャラ選択肢ビルダーリスト</returns>
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

        int num = dtoList.Count;

        for (int i = 0; i < num; i++)
        {
            // The total count and the index are passed so that each click handler can look up its
            // own highlight position.
            builderList.Add(CreateCharaIconBuilder(dtoList[i], num, i));
        }
        return builderList;
    }

    /// <summary>
    /// 選択肢ビルダー生成
    /// </summary>
    /// <param name="dto">キャラボタンDto</param>
    /// <param name="charaNum">そのページのキャラ選択肢数</param>
    /// <param name="charaIndex">キャラ選択肢の番号</param>
    /// <returns>選択肢ビルダー</returns>
    private static IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto, int charaNum, int charaIndex)
    {
        var builder = new VFButtonBuilder((gameObject) =>
        {
            CharaIconList.Add(gameObject);
        });
        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = dto.IconFileName;
        // Every icon is given the same starting position, whatever its index.
        builder.Position = new VFPosition(-370, 0, 0);
        builder.OnClick += () =>
        {
            // Each tap, including a change of choice, swaps in this character's image and
            // suspicion text, replays the target animation and shows the OK button.
            var texture = Target.GetComponent<UITexture>();
            texture.mainTexture = dto.ImageFileName.GetTexture();
            texture.alpha = 1;

            var textTexture = Text.GetComponent<UITexture>();
            textTexture.mainTexture = dto.SuspicionImageFileName.GetTexture();
            textTexture.alpha = 1;

            Controller.PlayTarget(Target, Text);

            var buttonTexture = Button.GetComponent<UISprite>();
            buttonTexture.alpha = 1;
            Controller.Play(Button);

            // ハイライト枠の移動
            HiliteIconSprite.transform.localPosition = new Vector3(CharaPositionList[charaNum - 2][charaIndex].X, CharaPositionList[charaNum - 2][charaIndex].Y, 0);
            // SelectionCharaChoiceIdにてタップ前フラグをタップ後に
            IsOKButtonActive = true;
            // The last tapped choice id is what the story continues with when OK is pressed.
            SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId;
        };
        return builder;
    }
}
