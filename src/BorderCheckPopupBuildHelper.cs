/*
 * Shows a popup listing ranking border values. Create runs BorderCheckDao and, in its callback,
 * builds and shows the panel from the returned dictionary of rank to value. The panel holds a
 * full-screen mask and a background. The background picks a compact or tall layout by whether the
 * dictionary has at most three entries, and loads its image from the event server path. It adds a
 * close button, a character sprite and one frame per entry, sorted by key. The close button clears
 * a flag captured in CreatePanel, and the panel's IsDestroy reports that flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LANNEZO.Core;

public static class BorderCheckPopupBuildHelper
{
    /// <summary>
    /// Layering names passed as NameAndDepth to the parts built in this class; the character sprite
    /// uses PopupDepth.Charm instead.
    /// </summary>
    private enum Depth
    {
        Mask,
        Base,
        Background,
        MotedoFrame,
        RankLabel,
        MotedoLabel,
        CloseButton
    }

    public static void Create()
    {
        // ボーダーのモテ道Dao
        new BorderCheckDao(dic =>
        {
            // パネル生成
            CreatePanel(dic).Create(null);
        }).Execute(null);
    }

    // パネル生成
    private static IVFGameObjectBuilder CreatePanel(IDictionary<int, int> dic)
    {
        // 削除フラグ作成
        var isExist = true;

        // The close button runs this through CreateBackground; clearing isExist makes the
        // IsDestroy check added below return true, so the panel gets removed.
        Action onExit = () =>
        {
            isExist = false;
        };

        // パネル格納用ビルダー
        var builder = new VFPanelBuilder();

        // 名前&深度設定
        builder.NameAndDepth = PanelDepth.CommonPopup;

        // 子要素に格納
        // マスク生成・格納
        // bg生成・格納
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(onExit, dic));

        // 削除フラグ追加
        builder.IsDestroy += () => !isExist;

        return builder;
    }

    /// <summary>
    /// The mask is 100 units wider and taller than the configured base size, so it reaches past the
    /// screen edges at position 0,0.
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100,
        };
    }

    // モテ道のボーダー背景
    private static VFGameObjectBuilder CreateBackground(Action close, IDictionary<int, int> dic)
    { 
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
            Texture = new VFTexture("TransparencyBG.png", null, null),
        };
        // Three or fewer entries use the middle-sized background image with closer offsets; more
        // entries use the taller image with wider spacing.
        if(dic.Count <= 3)
        {
            // サーバーから背景のテクスチャ画像用URLを取得して適切な画像にする
            builder.AddSetting += gameObject =>
            {
                // 読み込むファイル名を指定
                var fileName = string.Format("{0}/bg_event_ranking_check_bonus_border_popup_middle.png", SrcServer.EventInfo);
                // DrawWWWImageメソッドで画像を読み込む
                var uiTexture = gameObject.GetComponent<UITexture>();
                // The image is loaded by a coroutine on the scene controller, so the texture
                // appears after the object is already set up.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(fileName, uiTexture));
            };

            builder.Children.Add(CreateCloseButton(close, -287));

            builder.Children.Add(CreateCharmKnigtRightBuilder(223));
        }
        else
        {
            // サーバーから背景のテクスチャ画像用URLを取得して適切な画像にする
            builder.AddSetting += gameObject =>
            {
                // 読み込むファイル名を指定
                var fileName = string.Format("{0}/bg_event_ranking_check_bonus_border_popup.png", SrcServer.EventInfo);
                // DrawWWWImageメソッドで画像を読み込む
                var uiTexture = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(fileName, uiTexture));
            };

            builder.Children.Add(CreateCloseButton(close, -318));

            builder.Children.Add(CreateCharmKnigtRightBuilder(258));
        }


        if (dic == null)
            return builder;

        var index = 0;
        if (dic.Count <= 3)
        {
            // dicの数で位置計算を算出して表示する
            var distance = 245f / dic.Count;
            // Sorting by key places the smallest rank first, at the highest Y. With 3 entries the
            // distance is 245/3 ≈ 81.67 and the Y values are about 68.2, -13.5 and -95.2, centred
            // on -13.5. With no entries nothing is added.
            foreach (var elem in new SortedDictionary<int, int>(dic))
            {
                builder.Children.Add(CreateMotedoFrameBuilder(-13.5f + distance / 2 * (dic.Count - 1) - index * distance, elem.Key, elem.Value));
                index++;
            }
        }
        else
        {
            // dicの数で位置計算を算出して表示する
            var distance = 372f / dic.Count;
            foreach (var elem in new SortedDictionary<int, int>(dic))
            {
                // With 4 entries the distance is 372/4 = 93 and the Y values are 122, 29, -64 and
                // -157, centred on -17.5.
                builder.Children.Add(CreateMotedoFrameBuilder(-17.5f + distance / 2 * (dic.Count - 1) - index * distance, elem.Key, elem.Value));
                index++;
            }
        }

        
        return builder;
    }

    // 閉じるボタン
    private static VFButtonBuilder CreateCloseButton(Action action, float positionY)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5, positionY, 0),
            SE = ResourceSE.SE_02
        };

        // Adds the scale-up effect shown while the button is pressed.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // Clicking runs the close action from CreatePanel.
        builder.OnClick += action;

        return builder;
    }

    // キャラ
    private static VFGameObjectBuilder CreateCharmKnigtRightBuilder(float positionY)
    {
        // Setting the pivot to Top makes positionY the sprite's top edge rather than its centre.
        return new VFGameObjectBuilder(x => {
            var widget = x.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        }
        )
        {
            NameAndDepth = PopupDepth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmBishopRight,
            Position = new VFPosition(146.5f, positionY, 0),
            Animation = new CharmRightAnimation(),
        };
    }

    // モテ道オブジェフレーム
    private static VFGameObjectBuilder CreateMotedoFrameBuilder(float positionY,int rank,int motedo)
    {
        // Each frame holds the value label at x 70 and the rank label with its unit.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MotedoFrame,
            Sprite = EventRankingAtlas.ObjectEventRankingCheckBonusBorderBase,
            LocalPosition = new VFPosition(-1, positionY, 0),
            Children =
            {
                CreateMotedoLabelBuilder(motedo),
                CreateRankLabelBuilder(rank)
            }
        };
    }

    // ランクラベル
    private static VFLabelBuilder CreateRankLabelBuilder(int rank)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.RankLabel,
            Message = new VFMessage("[b]" + rank),
            FontSize = 28,
            Height = 28,
            Width = 10,
            SpacingX = 1,
            FontColor = StringUtil.HexToColor("#845C13"),
            Effect = UILabel.Effect.Shadow,
            EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.1f),
            LocalPosition = new VFPosition(-9.5f, 31),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ResizeFreely
        };

        // The unit label is created as a child of the rank label once that label exists. Its X
        // comes from builder.Width, which is set to 10 above, giving 10 * 0.5 + 28 = 33.
        builder.AddSetting += (x) =>
        {
            CreateRankUnitLabelBuilder(builder.Width * 0.5f + 28f).Create(x, null);
            var label = x.GetComponent<UILabel>();
            // Sets a shadow offset of 2,2 on the rank label.
            label.effectDistance = new Vector2(2, 2);
        };

        return builder;
    }

    // ランク単位ラベル
    private static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
    {
        // Shares the RankLabel depth with the rank number. It is drawn at double scale with a
        // stronger shadow alpha of 0.3.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.RankLabel,
            Message = Message.RankUnit,
            FontSize = 20,
            Height = 20,
            Width = 20,
            Effect = UILabel.Effect.Shadow,
            EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.3f),
            LocalPosition = new VFPosition(positionX, -2),
            Alignment = NGUIText.Alignment.Center,
            LocalScale = new Vector3(2, 2)
        };

        builder.AddSetting += (x) =>
        {
            var label = x.GetComponent<UILabel>();
            label.effectDistance = new Vector2(2, 2);
        };

        return builder;
    }

    // モテ道ラベル
    private static VFLabelBuilder CreateMotedoLabelBuilder(int motedo)
    {
        // ShrinkContent scales large values down to fit the 100-unit width.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.MotedoLabel,
            Message = new VFMessage(motedo.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 100,
            LocalPosition = new VFPosition(70, -2),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }
}
