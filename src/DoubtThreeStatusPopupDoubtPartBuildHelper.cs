/*
 * Builds the list of doubt parts shown in the status popup, one row per entry of DoubtStatusList.
 * Create resets the row position and the scroll-close flag, then builds a scroll view under the
 * popup parent kept by DoubtThreeStatusPopupBuildHelper. Each row holds a numbered icon with a
 * line and four end lamps, each lit or shaded by its clear flag. The static CurrentPositionFrame
 * is read by the row builder and lowered by MoveNextPosition, so rows stack downward in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ステータスポップアップ
/// </summary>
public static class DoubtThreeStatusPopupDoubtPartBuildHelper
{
    /// <summary>
    /// 入力された疑惑の情報
    /// </summary>
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;

    /// <summary>
    /// スクロールビューマスク削除フラグ
    /// </summary>
    public static bool IsDoubPartScrollDestroy;

    /// <summary>
    /// 疑惑アイコンの立つ位置
    /// </summary>
    static float CurrentPositionFrame = 209.0f;
    
    /// <summary>
    /// 階層
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values 0 to 7, in declared order, feed NameAndDepth. Each lamp keeps its own value
        /// whether it is lit or not.
        /// </summary>
        Base,
        DoubtIcon,
        Line,
        Subject,
        TrueEndLamp,
        SecretEndLamp,
        LoveEndLamp,
        DameoEndLamp
    }

    /// <summary>
    ///     生成
    /// </summary>
    public static void Create()
    {
        //初期化
        DoubtThreeStatusPopupDoubtPartBuildHelper.CurrentPositionFrame = 209.0f;
        // CurrentPositionFrame is static and would otherwise continue from the last list's bottom,
        // so it is put back to 209 before rows are built. Clearing the flag keeps a new scroll
        // view from being destroyed at once.
        IsDoubPartScrollDestroy = false;

        //実行
        CreateEndLampScrollViewPanel().Create(DoubtThreeStatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    /// <summary>
    /// 疑惑スクロールビュー生成
    /// </summary>
    /// <returns></returns>
    private static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        //疑惑番号カウンタ
        int episodeNumber = 1;
        VFScrollViewBuilder panel = new VFScrollViewBuilder();
        panel.NameAndDepth = PanelDepth.StatusPopupScrollView;
        panel.Height = 513;
        panel.Width = 380;
        panel.Movement = UIScrollView.Movement.Vertical;
        panel.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        panel.Position = new VFPosition(0.0f, -60.0f, 0.0f);
        panel.DisableDragIfFits = false;
        panel.Children.Add(CreateSubjectBuilder());//タイトル

        //スクロールを無効化
        panel.AddSetting += gameObject =>
        {
            // Drag settings are configured above, but this hook turns the UIScrollView component
            // off on the created object, so its scrolling behaviour is inactive.
            gameObject.GetComponent<UIScrollView>().enabled = false;
        };

        // DoubtStatusList must already be set: a null list throws here, and an empty list yields
        // only the title. Each row reads the current position, then MoveNextPosition lowers it by
        // 55 and the number rises. With three entries the rows sit at 209, 154 and 99, numbered 1
        // to 3.
        foreach (var oneDoubtDto in DoubtStatusList)
        {
            panel.Children.Add(CreateScrollViewPartsBuilder(oneDoubtDto, episodeNumber));
            MoveNextPosition();
            episodeNumber++;
        }

        // The view closes on its own flag or on the popup's mask flag; afterwards only its own
        // flag is cleared.
        panel.IsDestroy += () => IsDoubPartScrollDestroy || DoubtThreeStatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        panel.AfterDestroy += () =>
        {
            IsDoubPartScrollDestroy = false;
        };
        return panel;
    }

    /// <summary>
    /// タイトル生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        // The title sits at local y 246, above the first row at 209.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Subject,
            Texture = StatusPopupTexture.DoubtThreeSubject,
            LocalPosition = new VFPosition(0.0f, 246.0f, 0.0f)
        };
    }

    /// <summary>
    /// スクロールビューのパーツ生成(外側)
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateScrollViewPartsBuilder(StatusPopupDoubtPartStatusDto dto,int episodeNumber)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Base;
        gameObjectBuilder.Height = 60;
        gameObjectBuilder.Width = 400;
        // Each row is 400 wide and 60 high, taller than the 55 step between rows. It takes its y
        // from CurrentPositionFrame at the moment it is built.
        gameObjectBuilder.LocalPosition = new VFPosition(0.0f, CurrentPositionFrame, 0.0f);
        gameObjectBuilder.Children.AddRange(CreateScrollViewPartsBuilderList(dto, episodeNumber));
        return gameObjectBuilder;
    }

    /// <summary>
    /// フレーム中身
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private static IList<IVFGameObjectBuilder> CreateScrollViewPartsBuilderList(StatusPopupDoubtPartStatusDto dto, int episodeNumber)
    {
        // Child order is the icon first, then the True, Secret, Love and Dameo lamps, each lamp
        // taking its clear flag from the dto.
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateDoubtIConBuilder(episodeNumber));
        builderList.Add(CreateTrueEndLampBuilder(dto.IsTrueEndClear));
        builderList.Add(CreateSecretEndLampBuilder(dto.IsSecretEndClear));
        builderList.Add(CreateLoveEndLampBuilder(dto.IsLoveEndClear));
        builderList.Add(CreateDameoEndLampBuilder(dto.IsDameoEndClear));
        return builderList;
    }

    /// <summary>
    /// 疑惑アイコン生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateDoubtIConBuilder(int episodeNumber)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.DoubtIcon;

        //位置
        VFPosition iconPosition = new VFPosition(-140.0f, 10.0f, 0.0f);
        // The icon sits at (-140, 10) in the row; its line child is offset a further 174 to the
        // right.
        gameObjectBuilder.LocalPosition = iconPosition;
        gameObjectBuilder.HasBoxCollider = false;

        //文字列
        gameObjectBuilder.Children.Add(CreateLineBuilder());

        //話数に合わせて変更
        switch (episodeNumber)
        {
            // Only numbers 1 to 9 have a sprite here. From the tenth row on no case matches and no
            // sprite is assigned.
            case 1:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart1st;
                break;
            case 2:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart2nd;
                break;
            case 3:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart3rd;
                break;
            case 4:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart4th;
                break;
            case 5:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart5th;
                break;
            case 6:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart6th;
                break;
            case 7:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart7th;
                break;
            case 8:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart8th;
                break;
            case 9:
                gameObjectBuilder.Sprite = StatusPopupAtlas.DoubtPart9th;
                break;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// 疑惑アイコンハテナのライン生成(青)
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateLineBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Line,
            Sprite = StatusPopupAtlas.DoubtPartLine,
            LocalPosition = new VFPosition(174.0f, 0.0f, 0.0f)
        };
    }

    /// <summary>
    /// TrueEndランプ
    /// </summary>
    /// <param name="isClear"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateTrueEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        // The four lamps step 87 across, at x -140, -53, 34 and 131. All share y -13, except Dameo
        // at -12.
        gameObjectBuilder.LocalPosition = new VFPosition(-140.0f, -13.0f, 0.0f);
        gameObjectBuilder.HasBoxCollider = false;
        
        // Only the sprite depends on isClear: On when cleared, Off otherwise. Position, collider
        // and depth are the same in both branches.
        if (isClear)
        {
            //ClearしていたらOnランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.TrueEndOn;
            gameObjectBuilder.NameAndDepth = Depth.TrueEndLamp;
        }
        else
        {
            //clear出来ていなければ影付きランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.TrueEndOff;
            gameObjectBuilder.NameAndDepth = Depth.TrueEndLamp;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// SecretEndランプ
    /// </summary>
    /// <param name="isClear"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateSecretEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.HasBoxCollider = false;
        gameObjectBuilder.LocalPosition = new VFPosition(-53.0f, -13.0f, 0.0f);
        if (isClear)
        {
            //ClearしていたらOnランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.SecretEndOn;
            gameObjectBuilder.NameAndDepth = Depth.SecretEndLamp;
        }
        else
        {
            //clear出来ていなければ影付きランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.SecretEndOff;
            gameObjectBuilder.NameAndDepth = Depth.SecretEndLamp;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// LoveEndランプ
    /// </summary>
    /// <param name="isClear"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateLoveEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.HasBoxCollider = false;
        gameObjectBuilder.LocalPosition = new VFPosition(34.0f, -13.0f, 0.0f);
        if (isClear)
        {
            //ClearしていたらOnランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.LoveEndOn;
            gameObjectBuilder.NameAndDepth = Depth.LoveEndLamp;
        }
        else
        {
            //clear出来ていなければ影付きランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.LoveEndOff;
            gameObjectBuilder.NameAndDepth = Depth.LoveEndLamp;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// DameoEndランプ
    /// </summary>
    /// <param name="isClear"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateDameoEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.HasBoxCollider = false;
        gameObjectBuilder.LocalPosition = new VFPosition(131.0f, -12.0f, 0.0f);
        if (isClear)
        {
            //ClearしていたらOnランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.DameoEndOn;
            gameObjectBuilder.NameAndDepth = Depth.DameoEndLamp;
        }
        else
        {
            //clear出来ていなければ影付きランプ
            gameObjectBuilder.Sprite = StatusPopupAtlas.DameoEndOff;
            gameObjectBuilder.NameAndDepth = Depth.DameoEndLamp;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// 次の「次へ行く」フレーム値を更新
    /// </summary>
    private static void MoveNextPosition()
    {
        // Each call moves the next row 55 down, and only Create resets the value, so after n rows
        // it is 209 − 55 × n.
        CurrentPositionFrame -= 55.0f;
    }
}
